/*
 * Drives the puzzle scene as a state machine. Update hands per-frame work to the ball, score,
 * combo, timer, fish and leader-skill managers according to state. The public methods switch state
 * and pause or release the balls along with it. Init finds each manager in the scene during Awake,
 * and Start tells the ball manager to get ready, so those managers must exist when the scene
 * loads. The leader button decides where a finished leader skill returns to, and PuzzleFinish
 * records the daily mission score and loads the Result scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleManager : MonoBehaviour {

    private static PuzzleManager _instance = null;
    BallManager ballManager;
    ScoreManager scoreManager;
    ComboManager comboManager;
    TimerCount timerCount;
    FishManager fishManager;
    LeaderSkillManager leaderSkillManager;

    [SerializeField] public GameObject leaderNekoButton;
    [SerializeField] GameObject tapStart;
    [SerializeField] GameObject finishObj;
    [SerializeField] GameObject stopButton;
    [SerializeField] GameObject fishMakerParent;
    [SerializeField] GameObject leaderSkillCurtain;
    [SerializeField] GameObject skillLimit;

    public enum STATE
    {
        READY,
        PLAY,
        STOP,
        FINISH,
        LASTSKILL,
        LASTBONUS,
        SCENECHANGE,
        /// <summary>
        /// INIT and FOCUS share READY's value, so Update's READY case handles them, and they cannot
        /// have case labels of their own.
        /// </summary>
        INIT = READY,
        FOCUS = READY,
    }

    public STATE state;


    public static PuzzleManager instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        Init();
    }

    /// <summary>
    /// Runs from Awake, before any Start, so BallManager.Init always comes before
    /// BallManager.Ready.
    /// </summary>
    private void Init()
    {
        ballManager = FindObjectOfType<BallManager>();
        ballManager.Init();
        scoreManager = FindObjectOfType<ScoreManager>();
        comboManager = FindObjectOfType<ComboManager>();
        timerCount = FindObjectOfType<TimerCount>();
        fishManager = FindObjectOfType<FishManager>();
        leaderSkillManager = FindObjectOfType<LeaderSkillManager>();
        state = STATE.READY;
    }

    // Use this for initialization
    void Start ()
    {
        ballManager.Ready();
    }
	
	// Update is called once per frame
	void Update () {
        switch (state)
        {
            case STATE.READY:
                // A press of the primary mouse button starts play. ReadyUpdate still runs in that
                // same frame, after the switch.
                if(Input.GetMouseButtonDown(0))
                {
                    TapStart();
                }
                ballManager.ReadyUpdate();
                break;
            case STATE.PLAY:
                ballManager.PlayUpdate();
                // The returned bool is discarded here; only the work the leader button does inside
                // the call matters.
                CheckSkill();
                timerCount.TimerCountUpdate();
                comboManager.ComboUpdate();
                scoreManager.ScoreManagerUpdate();
                FishUpdate();
                leaderSkillManager.SkillUpdate();
                break;
            // Only the skill wait advances, so timer, combo, score and fish updates are all held
            // while stopped.
            case STATE.STOP:
                leaderSkillManager.SkillEffectWaitUpdate();
                break;
            case STATE.FINISH:
                CheckSkill();
                FishUpdate();
                break;
            case STATE.LASTSKILL:
                ballManager.LastSkillUpdate();
                scoreManager.ScoreManagerUpdate();
                comboManager.ComboUpdate();
                FishUpdate();
                break;
            case STATE.LASTBONUS:
                ballManager.LastUpdate();
                scoreManager.ScoreManagerUpdate();
                comboManager.ComboUpdate();
                FishUpdate();
                break;
            case STATE.SCENECHANGE:
                scoreManager.ScoreManagerUpdate();
                comboManager.ComboUpdate();
                break;
        }
	}

    /// <summary>
    /// Resets the score manager at the moment play begins.
    /// </summary>
    public void TapStart()
    {
        tapStart.SetActive(false);
        state = STATE.PLAY;
        AudioManager.instance.PlaySE("19_ゲームスタート");
        ScoreManager.instance.Init();
    }

    public void ChangeState(STATE newState)
    {
        state = newState;
    }

    public void ChangeStateStop()
    {
        ChangeState(STATE.STOP);
        ballManager.OnPause();
    }

    public void ReleaseStop()
    {
        ChangeState(STATE.PLAY);
        ballManager.ReleasePause();
    }

    /// <summary>
    /// Takes the next state from the leader button instead of always returning to PLAY. This is how
    /// a leader skill leads into LASTSKILL.
    /// </summary>
    public void FinishLeaderSkill()
    {
        ChangeState(leaderNekoButton.GetComponent<LeaderNekoButton>().GetNextState());
        ballManager.ReleasePause();
    }

    /// <summary>
    /// Locks the leader and stop buttons, ends any running timed skill and hides the skill limit,
    /// so nothing from a skill carries into the finish.
    /// </summary>
    public void ChangeStateFinish()
    {
        ChangeState(STATE.FINISH);
        leaderNekoButton.GetComponent<Button>().interactable = false;
        leaderNekoButton.GetComponent<LeaderNekoButton>().OffEffect();
        finishObj.SetActive(true);
        ballManager.Finish();
        stopButton.GetComponent<Button>().interactable = false;
        leaderSkillManager.EndSkill();
        SetSkillLimitActive(false);
    }

    public void ChangeStateLastSkill()
    {
        ChangeState(STATE.LASTSKILL);
        leaderNekoButton.GetComponent<LeaderNekoButton>().OnLastSkill();
    }

    public bool CheckSkill()
    {
        return leaderNekoButton.GetComponent<LeaderNekoButton>().CheckSkill();
    }

    private void FishUpdate()
    {
        fishManager.FishUpdate();

        // Each child of fishMakerParent must carry a FishMaker, or GetComponent returns null and
        // the call throws.
        foreach(Transform child in fishMakerParent.transform)
        {
            child.GetComponent<FishMaker>().FishMakerUpdate();
        }
    }

    public void EnableCurtain()
    {
        leaderSkillCurtain.SetActive(true);
    }

    public void DisableCurtain()
    {
        leaderSkillCurtain.SetActive(false);
    }

    /// <summary>
    /// Returns the ball manager's list itself, so additions by the caller go straight into that
    /// list.
    /// </summary>
    public List<RemovableBall> GetRemovableList()
    {
        return ballManager.removableBallList;
    }

    public void SetSkillLimitActive(bool flag)
    {
        skillLimit.SetActive(flag);
    }

    /// <summary>
    /// Saves the daily mission score before asking for the Result scene to load.
    /// </summary>
    public void PuzzleFinish()
    {
        DailyMissionManager.instance.SetDailyMissionScore();
        GameManager.instance.LoadScene("Result", 0.3f);
    }
}
