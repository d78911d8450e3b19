/*
 * Keeps the running combo count and its on-screen digits as a scene singleton. AddCombo raises the
 * count, feeds combo missions and the recorded maximum, and restarts a 3-second window.
 * ComboUpdate, called from outside once per frame, redraws the digits with a fading alpha and then
 * counts the window down. The count drops to zero once the window runs out.
 */
using UnityEngine;
using UnityEngine.UI;
public class ComboManager : MonoBehaviour
{
    /// <summary>
    /// Not cleared by Init or GameOver, so the maximum carries across resets within this object's
    /// life.
    /// </summary>
    private int comboMax;
    private int comboCount;
    public float intervalTime;
    private float time;
    [SerializeField]
    private GameObject[] comboNumber;
    [SerializeField]
    private GameObject comboImage;

    ///////////
    //シングルトン/
    ///////////
    private static ComboManager _instance = null;
    public static ComboManager instance
    {
        get { return _instance; }
    }
    /// <summary>
    /// The first instance becomes the singleton. Any later one destroys its whole GameObject.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    public void Init()
    {
        comboCount = 0;
        time = 0;
    }
    void Start()
    {
        Init();
    }
    public int GetComboCount()
    {
        return comboCount;
    }
    /// <summary>
    /// Draws first, then ticks the timer. On the frame the window expires, the old count is still
    /// drawn once before it is reset.
    /// </summary>
    public void ComboUpdate()
    {
        ImageNumUpdate();
        TimeUpdate();
    }

    private void ImageNumUpdate()
    {
        ImageManager manager = GetComponent<ImageManager>();
        int place = 1;

        float a;
        // The digits stay invisible for a single combo or in the last 0.3 s. Otherwise alpha falls
        // linearly toward 0.3 s. Example: if intervalTime were 3, then time 1.65 gives 1.35 / 2.7
        // = 0.5.
        if (time < 0.3f || comboCount <= 1)
            a = 0.0f;
        else
            a = (time - 0.3f) / (intervalTime - 0.3f);

        // Element i shows the digit at place 1, 10, 100 and so on, so the array length sets how
        // many digits can be shown.
        for (int i = 0; i < comboNumber.Length; i++)
        {
            comboNumber[i].GetComponent<NumberImage>().NumberImageUpdate(comboCount, place, comboNumber[i], false);
            place *= 10;

            if (time < 0.3f)
            {
                //マージン部分の挙動
                manager.ChangeAlpha(comboNumber[i], a, false);
            }
            else
            {
                manager.ChangeAlpha(comboNumber[i], a, false);
            }
        }
        manager.ChangeAlpha(comboImage, a, false);
    }
    private void TimeUpdate()
    {
        // time can dip below zero by up to one frame's delta. The count is reset on the next call
        // after that.
        if (time <= 0)
        {
            comboCount = 0;
        }
        else
        {
            time -= Time.deltaTime;
        }
    }


    /// <summary>
    /// The mission receives the new running count, not an increment. A new maximum is pushed to
    /// PuzzleDataManager each time it is beaten.
    /// </summary>
    public void AddCombo()
    {
        comboCount++;
        if (MissionOrderManager.instance.order
            && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.COMBO))
        {
            //コンボ回数を加算
            MissionOrderManager.instance.orderMission.AddNormaComboNum(comboCount);
        }

        if (comboCount > comboMax)
        {
            comboMax = comboCount;
            PuzzleDataManager.instance.SetComboMax(comboMax);
        }
        time = 3f;
    }
    public void GameOver()
    {
        comboCount = 0;
        time = 0;
    }
    public bool CheckComboCountOngoing()
    {
        if (comboCount == 0)
            return false;
        else
            return true;
    }
    public int GetComboMax()
    {
        return comboMax;
    }
}
