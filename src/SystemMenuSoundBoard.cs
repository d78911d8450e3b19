/*
 * Lets the player step the BGM and sound-effect volumes and shows each as a marker position. Awake
 * copies both volumes from AudioManager and places the markers. Each button press changes one
 * volume by a step and clamps it to 0 through volumeMax. It then moves the markers, passes the
 * value to AudioManager and plays the confirm sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemMenuSoundBoard : Board
{
    private bool boardOn;

    /// <summary>
    /// Local copies of the volumes, kept in step with AudioManager by each button handler.
    /// </summary>
    private int bgmVolume;
    private int seVolume;

    [SerializeField]
    private int offsetX;
    [SerializeField]
    private int betweenX;

    [SerializeField]
    private GameObject bgmImage;
    [SerializeField]
    private GameObject seImage;

    // Use this for initialization
    void Awake()
    {
        boardOn = true;
        mode = MODE.NORMAL;

        bgmVolume = AudioManager.instance.BGMVolume;
        seVolume = AudioManager.instance.SEVolume;
        VolumeUpdate();
    }

    public override void ModeUpdate()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        switch (mode)
        {
            case MODE.START:
                StartUpdate();
                break;
            case MODE.NORMAL:
                NormalUpdate();
                break;
            case MODE.DESTROY:
                DestroyUpdate();
                break;
        }
    }

    private void VolumeUpdate()
    {
        // Marker x is offsetX plus volume times betweenX; with offsetX -100, betweenX 20 and
        // volume 5, it sits at 0.
        bgmImage.transform.localPosition = new Vector2(offsetX + bgmVolume * betweenX, 0);
        seImage.transform.localPosition = new Vector2(offsetX + seVolume * betweenX, 0);
    }

    public void BGMVolumeDown()
    {
        bgmVolume--;
        // Clamping happens before SetBGMVolume, so a press at 0 still resends 0 and plays the
        // confirm sound.
        if (bgmVolume < 0)
        {
            bgmVolume = 0;
        }
        VolumeUpdate();

        AudioManager.instance.SetBGMVolume(bgmVolume);
        AudioManager.instance.PlaySE("01_決定");

    }

    public void BGMVolumeUp()
    {
        bgmVolume++;
        if (bgmVolume > AudioManager.instance.volumeMax)
        {
            bgmVolume = AudioManager.instance.volumeMax;
        }
        VolumeUpdate();

        AudioManager.instance.SetBGMVolume(bgmVolume);
        AudioManager.instance.PlaySE("01_決定");
    }

    public void SEVolumeDown()
    {
        seVolume--;
        if (seVolume < 0)
        {
            seVolume = 0;
        }
        VolumeUpdate();

        AudioManager.instance.SetSEVolume(seVolume);
        AudioManager.instance.PlaySE("01_決定");

    }

    public void SEVolumeUp()
    {
        seVolume++;
        if (seVolume > AudioManager.instance.volumeMax)
        {
            seVolume = AudioManager.instance.volumeMax;
        }
        VolumeUpdate();

        AudioManager.instance.SetSEVolume(seVolume);
        AudioManager.instance.PlaySE("01_決定");
    }

    public override void ChangeMode(MODE next)
    {
        mode = next;
    }

    /// <summary>
    /// Plays the cancel sound before the board removes its own object.
    /// </summary>
    public void Destroy()
    {
        AudioManager.instance.PlaySE("02_キャンセル");
        Object.Destroy(gameObject);
    }
}
