/*
 * Shows the player's record figures on a board that starts already open. These are the high-score
 * cat's image and the high score, plus vestConnect, vestCombo, vestFish and playCount from
 * PlayerDataManager. Values are read once in Awake, so the board shows them as they were when it
 * was created.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemMenuPlayInfoBoard : Board
{
    private bool boardOn;
    [SerializeField]
    private Image neko;

    [SerializeField]
    private Text highScore;
    [SerializeField]
    private Text connect;
    [SerializeField]
    private Text combo;
    [SerializeField]
    private Text fish;
    [SerializeField]
    private Text play;

    private void Awake()
    {
        boardOn = true;
        mode = MODE.NORMAL;

        Init();
    }


    private void Init()
    {
        var nekodata = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.highScoreNeko);
        neko.sprite = nekodata.GetNekoImage();
        // Prefixing an empty string turns each number into its text.
        highScore.text = "" + PlayerDataManager.instance.highScore;
        connect.text = "" + PlayerDataManager.instance.vestConnect;
        combo.text = "" + PlayerDataManager.instance.vestCombo;
        fish.text = "" + PlayerDataManager.instance.vestFish;
        play.text = "" + PlayerDataManager.instance.playCount;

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

    public override void ChangeMode(MODE next)
    {
        mode = next;
    }

    /// <summary>
    /// Plays the cancel sound, then removes the whole board object.
    /// </summary>
    public void Destroy()
    {
        AudioManager.instance.PlaySE("02_キャンセル");
        Object.Destroy(gameObject);
    }
}
