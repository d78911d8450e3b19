using UnityEngine;

public class TimerCount : MonoBehaviour
{
    /// <summary>
    /// Time
    /// </summary>
    [SerializeField] float time;
    /// <summary>
    /// Counter at the end of the fever time
    /// </summary>
    float lastBonusTimeCount;
    /// <summary>
    /// Stop count timer
    /// </summary>
    float stopCount;
    /// <summary>
    /// Stop count flag
    /// </summary>
    bool stopFlag;
    /// <summary>
    /// Timer display two / three digits or four digits (sexagesimal scale display)
    /// </summary>
    [SerializeField] GameObject[] timeCounter;
    /// <summary>
    /// Number of timer digits
    /// </summary>
    [SerializeField] int[] digitNum;
    /// <summary>
    /// Timer score type setting
    /// </summary>
    [SerializeField] NumberImage.KIND[] digitKind;

    /// <summary>
    /// Timer initialization display counter (UI)
    /// </summary>
    [SerializeField]
    GameObject countDown;
    /// <summary>
    /// Initialization display counter (number value only)
    /// </summary>
    int countDownNum = 0;
    /// <summary>
    /// 5-second countdown SE
    /// </summary>
    [SerializeField] string se = string.Empty;


    /// <summary>
    /// Singleton instance
    /// </summary>
    static TimerCount _instance = null;
    public static TimerCount instance
    {
        get
        {
            return _instance;
        }
    }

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

        // The add-time item is used once: its flag is cleared here and 5 seconds are added before
        // the first display.
        if (ItemDataManager.instance.use[ItemDataManager.KIND.ITEMADDTIME])
        {
            ItemDataManager.instance.use[ItemDataManager.KIND.ITEMADDTIME] = false;
            time += 5;
        }
        TimerImageUpdate();
    }

    /// <summary>
    /// TimerCount base
    /// </summary>
    public void TimerCountUpdate()
    {
        // While stopped, the display, countdown and game clock all freeze until stopCount runs
        // out.
        if (stopFlag)
        {
            if (stopCount <= 0)
            {
                stopFlag = false;
            }
            else
            {
                stopCount -= Time.deltaTime;
            }
        }
        else
        {
            TimerImageUpdate();
            CountDownUpdate();
            TimerCountDown();
        }
    }

    /// <summary>
    /// Update image
    /// </summary>
    void TimerImageUpdate()
    {
        int remainder = (int)time;
        float restTime = time - remainder;

        for (int i = 0; i < this.timeCounter.Length; i++)
        {

            // A fractional part rounds the shown seconds up, so 2.3 seconds reads as 3 and the
            // display shows 0 only at exactly 0.
            if (restTime > 0)
            {
                this.timeCounter[i].GetComponent<NumberImage>().NumberImageUpdateSexagesimalScale((int)time + 1, this.digitNum[i],
                                                                                                   this.timeCounter[i],this.digitKind[i], true);
            }
            else
            {
                this.timeCounter[i].GetComponent<NumberImage>().NumberImageUpdateSexagesimalScale((int)time, this.digitNum[i],
                                                                                                   this.timeCounter[i], this.digitKind[i], true);
            }
        }
    }

    /// <summary>
    /// Count down of time
    /// </summary>
    void TimerCountDown()
    {
        // Reaching zero clamps time and finishes the game; this runs each frame only until the
        // state leaves PLAY.
        if (time <= 0)
        {
            time = 0;
            PuzzleManager.instance.ChangeStateFinish();
            AudioManager.instance.PlaySE("se_finish");
            SoundChangeManager.instance.StopBGM();
        }
        else
        {
            time -= Time.deltaTime;
        }
    }

    /// <summary>
    /// TimerCount at the end of fever time
    /// </summary>
    public bool LastBonusTimerCountUpdate(ComboManager comboManager)
    {
        // Any ongoing combo resets the grace to 5 seconds; this returns true only after 5 seconds
        // with no combo.
        if (comboManager.CheckComboCountOngoing())
        {
            stopCount = 5f;
        }
        else
        {
            stopCount -= Time.deltaTime;
            if (stopCount <= 0)
            {
                stopCount = 0;
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Stop the timer
    /// </summary>
    public void SetStop()
    {
        // Each call adds 3 seconds to whatever pause remains, so stacked stops add up; the extra
        // deltaTime makes up for the frame the stop begins.
        stopCount = stopCount + 3f + Time.deltaTime;
        stopFlag = true;
    }

    void CountDownUpdate()
    {
        if (time > 3f)
        {
            this.countDown.SetActive(false);
        }

        // Whole-number values such as exactly 3 fall outside both checks and leave the countdown
        // as it was.
        if (time > 0f && time < 3f)
        {
            this.countDown.SetActive(true);
            NumberImage number = this.countDown.GetComponent<NumberImage>();
            ImageManager image = this.countDown.GetComponent<ImageManager>();

            int restTimeRemainder = (int)time;
            float restTime = time - restTimeRemainder;

            // Update image
            if (restTime > 0)
            {
                number.NumberImageUpdate((int)time + 1, 1, this.countDown, false);
            }
            else
            {
                number.NumberImageUpdate((int)time, 1, this.countDown, false);
            }

            int remainder = (int)time % 10;
            // time - remainder is the fraction below one second, so alpha runs from 1.0 down
            // toward 0.5 each second: 2.6 gives 0.8.
            float fixRestTime = 0.5f + (time - remainder) / 2f;


            image.ChangeAlpha(this.countDown, fixRestTime, false);


            // The SE plays once each time the whole-second value changes, not every frame.
            if(this.countDownNum != remainder)
            {
                this.countDownNum = remainder;

                AudioManager.instance.PlaySE(this.se);
            }
        }
        else
        {
            this.countDown.GetComponent<ImageManager>().ChangeAlpha(this.countDown, 0f, false);
        }
    }
    /// <summary>
    /// Add time
    /// </summary>
    /// <param name="add">Additional time</param>
    public void AddTime(float add)
    {
        time += add;
        TimerImageUpdate();
    }
}
