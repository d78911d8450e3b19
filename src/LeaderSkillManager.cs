/*
 * Runs a leader cat's skill in stages linked through shared fields. SetUp stores the leader and
 * arms a frame countdown. SkillEffectWaitUpdate ticks that countdown while the puzzle is in STOP,
 * then plays the sound and spawns the effect. OnEffectFinish applies the skill and hands the
 * puzzle its next state. Two cats keep skillFlag set afterwards, and SkillUpdate then counts the
 * seconds given to SetSkillTimer down until EndSkill clears the skill state. When the leader
 * button's next state is LASTSKILL, the effect step instead clears balls near the board centre.
 * Until the tutorial ends, each step goes to the tutorial managers instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderSkillManager : MonoBehaviour {

    /// <summary>
    /// Singleton reference set by the first Awake. The instance property returns it, and it stays
    /// null until that Awake has run.
    /// </summary>
    private static LeaderSkillManager _instance = null;
    /// <summary>
    /// Set by SetUp. OnEffectFinish clears it for an instant skill, the LASTSKILL branch clears it,
    /// and EndSkill clears it for a timed skill. While it is true, SkillUpdate keeps counting time.
    /// </summary>
    private bool skillFlag = false;
    /// <summary>
    /// Arms the countdown in SkillEffectWaitUpdate. It is cleared just before the effect plays, so
    /// each SetUp plays the effect once.
    /// </summary>
    private bool effectFlag = false;
    /// <summary>
    /// Cat whose skill is running, written only by SetUp. SetEffect, AddLeaderSkillEffect and
    /// OnEffectFinish all read its id, so SetUp must come before them.
    /// </summary>
    NekoData leader;

    /// <summary>
    /// Seconds left on a timed skill, written by SetSkillTimer and reduced by Time.deltaTime in
    /// SkillUpdate.
    /// </summary>
    float time = 0;

    /// <summary>
    /// Frames, not seconds, left before the effect plays.
    /// </summary>
    int effectFrame = 0;

    /// <summary>
    /// Display shown by the two timed skills in OnEffectFinish and hidden again by EndSkill.
    /// </summary>
    [SerializeField] GameObject effectTime;

    public static LeaderSkillManager instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Keeps the first instance. A later duplicate destroys its whole GameObject, which Unity
    /// carries out at the end of the frame.
    /// </summary>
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
    }

    private void Init()
    {

    }

    /// <summary>
    /// Called each PLAY frame by PuzzleManager, and does nothing unless skillFlag is set.
    /// </summary>
    public void SkillUpdate()
    {
        if (skillFlag)
        {
            // The test comes before the subtraction, so EndSkill fires one frame after time has
            // reached zero or below. Take time 0.02 and frames of 0.0167 s: the first frame leaves
            // 0.0033, the second leaves about -0.013, and the third calls EndSkill. If skillFlag
            // is set while time is still 0, EndSkill runs on the first call.
            if (time <= 0)
            {
                EndSkill();
            }
            else
            {
                time -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Called every frame in STOP. SetUp sets effectFrame through SetEffect.
    /// </summary>
    public void SkillEffectWaitUpdate()
    {
        // The countdown does not advance in any state but STOP, and effectFlag stays armed until
        // it reaches zero.
        if (effectFlag)
        {
            // Decrementing before the test makes a count of 30 fire on the 30th STOP frame, about
            // half a second at 60 frames per second. Because it counts frames, the wait in seconds
            // shrinks as the frame rate rises.
            effectFrame--;

            if(effectFrame <= 0)
            {
                // Cleared before the effect plays, so later STOP frames do not replay it.
                effectFlag = false;
                AddLeaderSkillEffect(leader);
            }
        }
    }

    /// <summary>
    /// Arms both flags, stores the leader and sets its frame count. The effect plays only later,
    /// from SkillEffectWaitUpdate, so PuzzleManager must be in STOP for it to advance.
    /// </summary>
    public void SetUp(NekoData neko)
    {
        skillFlag = true;
        effectFlag = true;
        leader = neko;
        // Must follow the assignment of leader, because SetEffect switches on leader.id.
        SetEffect();
    }

    /// <summary>
    /// Every listed id gets the same 30-frame wait. An unlisted id leaves effectFrame as it was,
    /// which is zero or below at start and after any earlier countdown, so the effect plays on the
    /// first STOP frame.
    /// </summary>
    private void SetEffect()
    {
        switch(leader.id)
        {
            case NekoData.NekoID.ID_NEKO1:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO2:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO3:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO4:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO5:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO6:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO7:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO8:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO9:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO10:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO11:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO12:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO13:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO14:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO15:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO16:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO17:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO18:
                effectFrame = 30;
                break;
        }
    }

    private void AddLeaderSkillEffect(NekoData neko)
    {
        // Until the tutorial ends, the tutorial puzzle and ball managers own the board, so the
        // whole step is handed over.
        if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            AddLeaderSkillEffectTutorial(neko);
            return;
        }
        // When the leader button's next state is LASTSKILL, no cat effect is spawned. The final
        // clear runs at once, the puzzle takes LASTSKILL as its state through FinishLeaderSkill,
        // and the skill curtain is shown.
        if (PuzzleManager.instance.leaderNekoButton.GetComponent<LeaderNekoButton>().GetNextState() == PuzzleManager.STATE.LASTSKILL)
        {
            AudioManager.instance.PlaySE("11_スキル使用02");
            // Clearing skillFlag here stops SkillUpdate from calling EndSkill later for this
            // activation.
            skillFlag = false;
            LastSkill();
            PuzzleManager.instance.FinishLeaderSkill();
            PuzzleManager.instance.EnableCurtain();
            return;
        }
        // Each NEKOn plays the same sound and spawns LEADERSKILLn through an EffectMaker found in
        // the scene at call time. An id not listed here plays and spawns nothing.
        switch (neko.id)
        {
            case NekoData.NekoID.ID_NEKO1:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL1);
                break;
            case NekoData.NekoID.ID_NEKO2:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL2);
                break;
            case NekoData.NekoID.ID_NEKO3:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL3);
                break;
            case NekoData.NekoID.ID_NEKO4:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL4);
                break;
            case NekoData.NekoID.ID_NEKO5:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL5);
                break;
            case NekoData.NekoID.ID_NEKO6:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL6);
                break;
            case NekoData.NekoID.ID_NEKO7:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL7);
                break;
            case NekoData.NekoID.ID_NEKO8:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL8);
                break;
            case NekoData.NekoID.ID_NEKO9:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL9);
                break;
            case NekoData.NekoID.ID_NEKO10:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL10);
                break;
            case NekoData.NekoID.ID_NEKO11:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL11);
                break;
            case NekoData.NekoID.ID_NEKO12:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL12);
                break;
            case NekoData.NekoID.ID_NEKO13:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL13);
                break;
            case NekoData.NekoID.ID_NEKO14:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL14);
                break;
            case NekoData.NekoID.ID_NEKO15:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL15);
                break;
            case NekoData.NekoID.ID_NEKO16:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL16);
                break;
            case NekoData.NekoID.ID_NEKO17:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL17);
                break;
            case NekoData.NekoID.ID_NEKO18:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL18);
                break;
        }
    }

    /// <summary>
    /// Mirrors AddLeaderSkillEffect using TutorialPuzzleManager. The clear it reaches goes through
    /// LastSkillTutorial, because LastSkill checks the tutorial state again.
    /// </summary>
    private void AddLeaderSkillEffectTutorial(NekoData neko)
    {
        if (TutorialPuzzleManager.instance.leaderNekoButton.GetComponent<LeaderNekoButton>().GetNextState() == PuzzleManager.STATE.LASTSKILL)
        {
            AudioManager.instance.PlaySE("11_スキル使用02");
            // Cleared for the same reason as on the normal path, so a later EndSkill call finds
            // nothing to end for this activation.
            skillFlag = false;
            LastSkill();
            TutorialPuzzleManager.instance.FinishLeaderSkill();
            TutorialPuzzleManager.instance.EnableCurtain();
            return;
        }
        switch (neko.id)
        {
            case NekoData.NekoID.ID_NEKO1:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL1);
                break;
            case NekoData.NekoID.ID_NEKO2:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL2);
                break;
            case NekoData.NekoID.ID_NEKO3:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL3);
                break;
            case NekoData.NekoID.ID_NEKO4:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL4);
                break;
            case NekoData.NekoID.ID_NEKO5:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL5);
                break;
            case NekoData.NekoID.ID_NEKO6:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL6);
                break;
            case NekoData.NekoID.ID_NEKO7:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL7);
                break;
            case NekoData.NekoID.ID_NEKO8:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL8);
                break;
            case NekoData.NekoID.ID_NEKO9:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL9);
                break;
            case NekoData.NekoID.ID_NEKO10:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL10);
                break;
            case NekoData.NekoID.ID_NEKO11:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL11);
                break;
            case NekoData.NekoID.ID_NEKO12:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL12);
                break;
            case NekoData.NekoID.ID_NEKO13:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL13);
                break;
            case NekoData.NekoID.ID_NEKO14:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL14);
                break;
            case NekoData.NekoID.ID_NEKO15:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL15);
                break;
            case NekoData.NekoID.ID_NEKO16:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL16);
                break;
            case NekoData.NekoID.ID_NEKO17:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL17);
                break;
            case NekoData.NekoID.ID_NEKO18:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADERSKILL18);
                break;
        }
    }

    /// <summary>
    /// Called when the skill effect ends; it applies the skill and returns control to the puzzle.
    /// NEKO5 and NEKO18 leave skillFlag set, start the looping sound, and show the time display
    /// and skill-limit object, so EndSkill later stops all three. Every other cat clears skillFlag
    /// right away.
    /// </summary>
    public void OnEffectFinish()
    {
        // Tutorial runs go to the tutorial counterpart, which makes the same per-cat calls on
        // TutorialPuzzleManager.
        if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            OnEffectFinishTutorial();
            return;
        }
        // In every branch UseSkill runs before FinishLeaderSkill. The skill has therefore taken
        // effect before the puzzle takes its next state and releases the ball pause.
        switch (leader.id)
        {
            case NekoData.NekoID.ID_NEKO1:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO2:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO3:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO4:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO5:
                // skillFlag stays set here, so SkillUpdate ends this skill on the first PLAY frame
                // in which time is zero or below. SetSkillTimer therefore needs a positive value
                // by then.
                UseSkill();
                AudioManager.instance.PlaySELoop("14_スキル（持続時間系）");
                PuzzleManager.instance.SetSkillLimitActive(true);
                effectTime.SetActive(true);
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO6:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO7:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO8:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO9:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO10:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO11:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO12:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO13:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO14:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO15:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO16:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO17:
                skillFlag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO18:
                UseSkill();
                AudioManager.instance.PlaySELoop("14_スキル（持続時間系）");
                PuzzleManager.instance.FinishLeaderSkill();
                effectTime.SetActive(true);
                PuzzleManager.instance.SetSkillLimitActive(true);
                break;
        }
    }
    /// <summary>
    /// Tutorial counterpart of OnEffectFinish, with the same split between instant skills and the
    /// two timed ones. It is public, so a caller can reach it without the tutorial check.
    /// </summary>
    public void OnEffectFinishTutorial()
    {
        switch (leader.id)
        {
            case NekoData.NekoID.ID_NEKO1:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO2:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO3:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO4:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO5:
                UseSkill();
                AudioManager.instance.PlaySELoop("14_スキル（持続時間系）");
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                TutorialPuzzleManager.instance.SetSkillLimitActive(true);
                effectTime.SetActive(true);
                break;
            case NekoData.NekoID.ID_NEKO6:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO7:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO8:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO9:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO10:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO11:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO12:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO13:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO14:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO15:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO16:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO17:
                skillFlag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO18:
                UseSkill();
                AudioManager.instance.PlaySELoop("14_スキル（持続時間系）");
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                effectTime.SetActive(true);
                TutorialPuzzleManager.instance.SetSkillLimitActive(true);
                break;
}
    }

    /// <summary>
    /// Applies the stored leader's skill object, so SetUp must have stored a leader first. What the
    /// skill changes is decided by that skill.
    /// </summary>
    public void UseSkill()
    {
        leader.skill.Use();
    }

    /// <summary>
    /// Takes seconds, since SkillUpdate subtracts Time.deltaTime each frame. A value of 5 lasts
    /// about 300 frames at 60 frames per second.
    /// </summary>
    public void SetSkillTimer(float timer)
    {
        time = timer;
    }

    /// <summary>
    /// Gathers every active ball near the origin that is not already marked removable into one
    /// RemovableBall group of kind SKILL. It marks each ball it takes and queues the group on
    /// BallManager.
    /// </summary>
    private void LastSkill()
    {
        if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            LastSkillTutorial();
            return;
        }
        // Radius around the world origin. A ball at (1.2, 1.2) is about 1.70 away and is taken;
        // one at (1.0, 1.5) is about 1.803 away and is just outside.
        float length = 1.8f;
        BallManager b_manager = BallManager.instance;

        RemovableBall rb = new RemovableBall();
        rb.Init(null, 0.1f, 0, RemovableBall.KIND.SKILL);
        for (int i = 0; i < b_manager.ballManagerList.Count; i++)
        {
            GameObject ball = b_manager.ballManagerList[i];
            // Converting to Vector2 drops the z coordinate, so depth does not count toward the
            // distance.
            float distance = Vector2.Distance(Vector2.zero, ball.transform.position);
            if(distance > length)
            {
                continue;
            }
            // Skipping flagged balls keeps a ball already marked removable, for example by another
            // group, out of this one.
            if(ball.GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            if(!ball.activeSelf)
            {
                continue;
            }

            // Stores the index into ballManagerList, not the object, so the group refers to balls
            // by their list position.
            rb.removableList.Add(i);
            ball.GetComponent<Ball>().SetRemovable();
        }

        // Queues the group only when it holds at least one ball, so an empty centre adds nothing.
        if(rb.removableList.Count > 0)
        {
            b_manager.removableBallList.Add(rb);
        }
    }

    /// <summary>
    /// Same selection and queueing as LastSkill, run on TutorialBallManager's lists.
    /// </summary>
    private void LastSkillTutorial()
    {
        float length = 1.8f;
        TutorialBallManager b_manager = TutorialBallManager.instance;

        RemovableBall rb = new RemovableBall();
        rb.Init(null, 0.1f, 0, RemovableBall.KIND.SKILL);
        for (int i = 0; i < b_manager.ballManagerList.Count; i++)
        {
            GameObject ball = b_manager.ballManagerList[i];
            float distance = Vector2.Distance(Vector2.zero, ball.transform.position);
            if (distance > length)
            {
                continue;
            }
            if (ball.GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            if (!ball.activeSelf)
            {
                continue;
            }

            rb.removableList.Add(i);
            ball.GetComponent<Ball>().SetRemovable();
        }

        if (rb.removableList.Count > 0)
        {
            b_manager.removableBallList.Add(rb);
        }
    }

    /// <summary>
    /// The guard makes repeat calls do nothing. Only the first call after an activation resets
    /// skillState, stops the looping sound and hides effectTime. PuzzleManager.ChangeStateFinish
    /// calls this whether or not a skill is running.
    /// </summary>
    public void EndSkill()
    {
        if(!skillFlag)
        {
            return;
        }
        skillFlag = false;
        // Resets whichever ball manager is in use, following the same tutorial check as the other
        // steps.
        if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            TutorialBallManager.instance.skillState = TutorialBallManager.SkillState.SKILLNONE;
        }
        else
        {
            BallManager.instance.skillState = BallManager.SkillState.SKILLNONE;
        }
        AudioManager.instance.StopSE("14_スキル（持続時間系）");
        effectTime.SetActive(false);
    }
}
