/*
 * Keeps the running score and fish count as a singleton and draws both with digit images. AddScore
 * works out the points gained, adds them to the total, sends the total to PuzzleDataManager and to
 * any score mission, and restarts a fading display of that gain. ScoreManagerUpdate redraws every
 * digit and runs the fade timer, so it must be called each frame for the display to change.
 * FishCountUp counts fish in the same way.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public int score = 0;
    /// <summary>
    /// Index 0 holds the ones digit, and each later slot holds the next power of ten.
    /// </summary>
    public GameObject[] scoreNumber;
    public static ScoreManager instance
    {
        get
        {
            return _instance;
        }
    }
    static ScoreManager _instance = null;
    /// <summary>
    /// The first instance becomes the singleton and any later one destroys its own GameObject.
    /// </summary>
    void Awake()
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
    /// <summary>
    /// Resets the total, the fish count and the fade timer; addScore is left as it was.
    /// </summary>
    public void Init()
    {
        score = 0;
        fish = 0;
        time = 0;
    }
    // Start is called before the first frame update
    void Start()
    {
        Init();
    }
    /// <summary>
    /// Score UI update
    /// </summary>
    public void ScoreManagerUpdate()
    {
        // The gain is drawn with the current time before addScoreTimeUpdate lowers it.
        ScoreNumUpdate();
        AddScoreNumUpdate();
        addScoreTimeUpdate();
        FishNumUpdate();
    }
    /// <summary>
    /// Number value image update
    /// </summary>
    void ScoreNumUpdate()
    {
        // place is the place value for each digit slot: 1, 10, 100, and so on, so scoreNumber[0]
        // shows the ones digit.
        int place = 1;
        for (int i = 0; i < this.scoreNumber.Length; i++)
        {
            this.scoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(score, place, this.scoreNumber[i], true);

            place = place * 10;
        }
    }

    /// <summary>
    /// Cascade display update
    /// </summary>
    void AddScoreNumUpdate()
    {
        ImageManager imageManager = GetComponent<ImageManager>();

        int place = 1;
        for (int i = 0; i < this.addScoreNumber.Length; i++)
        {
            // The last slot gets no digit and only fades; the other slots show addScore place by
            // place.
            if (i != (this.addScoreNumber.Length - 1))
            {
                this.addScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(addScore, place, this.addScoreNumber[i], false);

                place *= 10;
            }
            // Alpha is the fraction of the fade left, so it is 1 just after AddScore and, for
            // example, 0.25 when time is 0.25 with intervalTime 1.
            imageManager.ChangeAlpha(this.addScoreNumber[i], time / intervalTime, false);
        }
    }

    int addScore;

    [SerializeField] public GameObject[] addScoreNumber;

    [SerializeField] public float intervalTime;

    float time;

    /// <summary>
    /// Cascade display time update
    /// </summary>
    void addScoreTimeUpdate()
    {
        // Once the fade runs out, the gain is cleared to 0; time may end slightly below zero.
        if (time <= 0)
        {
            addScore = 0;
        }
        else
        {
            time -= Time.deltaTime;
        }
    }

    /// <summary>
    /// When throwing a neko, pass the number of addition or deletion and addition flag
    /// </summary>
    /// <param name="num">Number of numbers</param>
    /// <param name="flag">Addition flag</param>
    public void AddScore(int num, bool flag, NekoData neko)
    {
        int comboCount = ComboManager.instance.GetComboCount();

        int nekoScore = 0;

        if (neko != null)
        {
            nekoScore = neko.GetPoint();
        }
        else
        {
            // With no neko, each ball counts as 100 points.
            nekoScore = 100;
        }
        // Example: nekoScore 200, num 3, combo 5 gives (600 + 300) × 1.5 = 1350 when flag is true,
        // or 900 without the combo bonus; the cast drops any fraction.
        if (flag)
        {
            float f = (0.1f * comboCount) + 1;

            addScore = (int)(((nekoScore * num) + (100 * num)) * f);
        }
        else
        {
            addScore = (nekoScore * num) + (100 * num);
        }

        // Restarts the fade at full opacity.
        time = intervalTime;

        this.score += addScore;

        PuzzleDataManager.instance.SetScore(score);

        if (MissionOrderManager.instance.order && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.SCORE))
        {
            MissionOrderManager.instance.orderMission.AddNormaScore(score);
        }
    }

    /// <summary>
    /// Clears the gain and the fade timer so that no gain is left showing.
    /// </summary>
    public void GameOver()
    {
        addScore = 0;
        time = 0;
    }

    public int fish;

    public GameObject[] fishNumber;

    /// <summary>
    /// Fish counter
    /// </summary>
    public void FishCountUp()
    {
        // Under the fish-up skill, each count adds the magnification cut down to an int, so 2.5
        // adds 2.
        if (BallManager.instance.skillState == BallManager.SkillState.SKILLFISHUP)
        {
            this.fish += (int)BallManager.instance.leader.skill.GetComponent<SkillFishUp>().GetMagnification();
        }
        else
        {
            this.fish++;
        }
        {
            // The mission receives the running total, not the amount just added.
            if(MissionOrderManager.instance.order && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.FISHNUM))
            {
                MissionOrderManager.instance.orderMission.AddNormaFishNum(fish);
            }
        }
        PuzzleDataManager.instance.SetFishNum(fish);
    }
    /// <summary>
    /// Fish image update
    /// </summary>
    void FishNumUpdate()
    {
        int place = 1;
        for (int i = 0; i < fishNumber.Length; i++)
        {
            this.fishNumber[i].GetComponent<NumberImage>().NumberImageUpdate(fish, place, this.fishNumber[i], true);

            place = place * 10;
        }
    }
}
