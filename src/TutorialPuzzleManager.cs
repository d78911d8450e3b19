using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPuzzleManager : MonoBehaviour
{
    TutorialBallManager ballManager;
    LeaderSkillManager leaderSkillManager;
    [SerializeField] public GameObject leaderNekoButton;
    /// <summary>
    /// Curtain object displayed under leader skill button
    /// </summary>
    [SerializeField] GameObject leaderSkillCurtain;
    /// <summary>
    /// Game status
    /// </summary>
    public PuzzleManager.STATE state = PuzzleManager.STATE.INIT;

    [SerializeField]
    private GameObject skillLimit;

    /// <summary>
    /// This is for making it a singleton
    /// </summary>
    static TutorialPuzzleManager _instance = null;
    public static TutorialPuzzleManager instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// Processing when a game object is loaded.
    ///
    /// Processing to delete the game object when the instance is already generated.
    /// </summary>
    private void Awake()
    {
        // A second copy destroys its GameObject but still runs Init below.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        Init();
    }

    private void Init()
    {
        // The ball manager is looked up in the scene and set up here in Awake, before any Update
        // runs.
        ballManager = FindObjectOfType<TutorialBallManager>();
        leaderSkillManager = FindObjectOfType<LeaderSkillManager>();

        ballManager.Init();
    }

    /// <summary>
    /// Game base update
    /// </summary>
    void Update()
    {
        // Each state runs only its own updates; INIT has no case and so does nothing.
        switch (state)
        {
            // Movable
            case PuzzleManager.STATE.PLAY:
                ballManager.PlayUpdate();
                // If the level of the leader skill gauge increases while the game scene is running
                CheckSkill();
                // When the leader skill is on while the game scene is running
                leaderSkillManager.SkillUpdate();
                break;

            // While stopped only the skill effect wait advances, so balls and the gauge stay
            // frozen.
            case PuzzleManager.STATE.STOP:
                leaderSkillManager.SkillEffectWaitUpdate();
                break;

            // The gauge is still checked after finish, so the leader skill can become ready for
            // the last skill.
            case PuzzleManager.STATE.FINISH:
                // If the level of the leader skill gauge increases while the game scene is running
                CheckSkill();
                break;

            case PuzzleManager.STATE.LASTSKILL:
                ballManager.LastSkillUpdate();
                break;

            case PuzzleManager.STATE.LASTBONUS:
                ballManager.LastUpdate();
                break;
        }
    }

    /// <summary>
    /// Change game state
    /// </summary>
    /// <param name="newState">New game status to be changed</param>
    public void ChangeState(PuzzleManager.STATE newState)
    {
        state = newState;
    }
    /// <summary>
    /// Change state suspension
    /// </summary>
    public void ChangeStateStop()
    {
        ChangeState(PuzzleManager.STATE.STOP);
        ballManager.OnPause();
    }

    /// <summary>
    /// Release suspension
    /// </summary>
    public void ReleaseStop()
    {
        ChangeState(PuzzleManager.STATE.PLAY);
        ballManager.ReleasePause();
    }

    /// <summary>
    /// State change when leader skill ends
    /// </summary>
    public void FinishLeaderSkill()
    {
        // The state after the skill comes from the button: PLAY after a normal use, LASTSKILL
        // after the final one.
        ChangeState(leaderNekoButton.GetComponent<LeaderNekoButton>().GetNextState());
        ballManager.ReleasePause();
    }

    /// <summary>
    /// The button is disabled and any active skill ended, so the skill cannot fire after time is
    /// up.
    /// </summary>
    public void ChangeStateFinish()
    {
        ChangeState(PuzzleManager.STATE.FINISH);
        leaderNekoButton.GetComponent<Button>().interactable = false;
        ballManager.Finish();
        leaderSkillManager.EndSkill();

    }
    
    /// <summary>
    /// Change state for final skill
    /// </summary>
    public void ChangeStateLastSkill()
    {
        ChangeState(PuzzleManager.STATE.LASTSKILL);
        leaderNekoButton.GetComponent<LeaderNekoButton>().OnLastSkill();
    }

    public bool CheckSkill()
    {
        return leaderNekoButton.GetComponent<LeaderNekoButton>().CheckSkill();
    }

    /// <summary>
    /// Show / hide leader skill button curtain
    /// When it is shown, the leader skill cannot be used
    /// </summary>
    public void EnableCurtain()
    {
        this.leaderSkillCurtain.SetActive(true);
    }

    public void DisableCurtain()
    {
        this.leaderSkillCurtain.SetActive(false);
    }

    /// <summary>
    /// Returns the ball manager's own list, not a copy, so changes reach the live groups.
    /// </summary>
    public List<RemovableBall> GetRemovableList()
    {
        return ballManager.removableBallList;
    }

    public void SetSkillLimitActive(bool flag)
    {
        skillLimit.SetActive(flag);
    }
}
