/*
 * Runs the leader neko's skill button for both the tutorial puzzle and the normal puzzle, choosing
 * TutorialBallManager and TutorialPuzzleManager or BallManager and PuzzleManager by GameManager's
 * tutorial state. CheckSkill is polled while play continues: it redraws the gauge and, once the
 * skill count reaches the leader's erase number, latches skillOn and enables the button. A press
 * during PLAY spends the skill. It zeroes the count, stops the puzzle, shows the curtain and
 * effect, and records PLAY as the state to return to. OnLastSkill does the same but records
 * LASTSKILL. GetNextState hands that recorded state back when the skill effect ends.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Leader neko and its skill buttons
/// </summary>
public class LeaderNekoButton : MonoBehaviour
{
    /// <summary>
    /// Set from the inspector, but Awake always replaces it with the player's current leader.
    /// </summary>
    [SerializeField]
    NekoData neko;
    [SerializeField]
    GameObject nekoImage;
    [SerializeField]
    GameObject guage;
    /// <summary>
    /// Track the transition destination when the skill animation is over
    /// </summary>
    PuzzleManager.STATE next;
    /// <summary>
    /// Latched true by CheckSkill when the gauge fills and cleared when the skill is spent;
    /// OnEffect shows nothing while it is false.
    /// </summary>
    private bool skillOn = false;
    [SerializeField]
    private GameObject effect;
    private void Awake()
    {
        // The leader id stored in PlayerDataManager picks the neko, so its image and erase number
        // follow the player's choice.
        neko = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader);
        nekoImage.GetComponent<Image>().sprite = neko.GetNekoImage();
        skillOn = false;
    }
    /// <summary>
    /// Call when switching between leader skill production and normal mode
    /// </summary>
    public void PushLeaderNekoButton()
    {
        // Presses outside the PLAY state fall through both branches and do nothing.
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            if (TutorialPuzzleManager.instance.state == PuzzleManager.STATE.PLAY)
            {
                next = PuzzleManager.STATE.PLAY;
                skillOn = false;
                // The button stays disabled until CheckSkill sees a full gauge again and
                // re-enables it.
                gameObject.GetComponent<Button>().interactable = false;
                //! Zero skill gaze
                TutorialBallManager.instance.skill = 0;
                //! Curtain change
                TutorialPuzzleManager.instance.ChangeStateStop();
                //! Cover for leader skill button
                TutorialPuzzleManager.instance.EnableCurtain();

                //! Leader skill effect
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADEREFFECT, Vector2.zero);
                //! Leader skill SE
                AudioManager.instance.PlaySE("11_スキル使用01");

                // The skill count was zeroed just above, so the gauge redraws as empty with the
                // charge sprite.
                guage.GetComponent<SpecialGuage>().SetBarLength();

                PuzzleDataManager.instance.AddSkillCount();

                this.OffEffect();

                // The use counts toward an active order mission only when that mission tracks
                // skill uses.
                if (MissionOrderManager.instance.order)
                {
                    if (MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.SKILLUSECOUNT))
                    {
                        MissionOrderManager.instance.orderMission.AddNormaSkillUse(this.neko, 1);
                    }
                }
            }
        }
        else
        {
            if (PuzzleManager.instance.state == PuzzleManager.STATE.PLAY)
            {
                // Same sequence as the tutorial branch, applied to the main puzzle managers.
                next = PuzzleManager.STATE.PLAY;
                skillOn = false;
                gameObject.GetComponent<Button>().interactable = false;
                //! Zero skill gaze
                BallManager.instance.skill = 0;
                //! Curtain change
                PuzzleManager.instance.ChangeStateStop();
                //! Cover for leader skill button
                PuzzleManager.instance.EnableCurtain();

                //! Leader skill effect
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADEREFFECT, Vector2.zero);
                //! Leader skill SE
                AudioManager.instance.PlaySE("11_スキル使用01");

                guage.GetComponent<SpecialGuage>().SetBarLength();

                PuzzleDataManager.instance.AddSkillCount();

                this.OffEffect();

                if (MissionOrderManager.instance.order)
                {
                    if (MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.SKILLUSECOUNT))
                    {
                        MissionOrderManager.instance.orderMission.AddNormaSkillUse(this.neko, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fires the skill with no PLAY check and no use count, mission update or OffEffect call, and
    /// returns to LASTSKILL afterwards.
    /// </summary>
    public void OnLastSkill()
    {
        next = PuzzleManager.STATE.LASTSKILL;
        gameObject.GetComponent<Button>().interactable = false;
        skillOn = false;

        //! Zero skill gaze
        BallManager.instance.skill = 0;
        //! Curtain change
        PuzzleManager.instance.ChangeStateStop();
        //! Cover for leader skill button
        PuzzleManager.instance.EnableCurtain();

        //! Leader skill effect
        FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADEREFFECT, Vector2.zero);
        //! Leader skill SE
        AudioManager.instance.PlaySE("11_スキル使用01");

        guage.GetComponent<SpecialGuage>().SetBarLength();
    }

    /// <summary>
    /// Holds the state the puzzle should enter once the skill effect finishes; it is PLAY after a
    /// button press and LASTSKILL after OnLastSkill.
    /// </summary>
    public PuzzleManager.STATE GetNextState()
    {
        return this.next;
    }

    /// <summary>
    /// Check button presses to increase gauge level
    /// </summary>
    public bool CheckSkill()
    {
        // The gauge is redrawn on every call, even when the skill is already latched.
        guage.GetComponent<SpecialGuage>().SetBarLength();
        // Once latched, the method returns early, so the MAX sound and effect play only once per
        // fill.
        if (skillOn)
        {
            return true;
        }

        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            // For example, with an erase number of 30, a skill count of 29 returns false and a
            // count of 30 or more turns the skill on.
            if (TutorialBallManager.instance.skill >= this.neko.GetComponent<NekoSkill>().GetEraseNum())
            {
                this.skillOn = true;
                gameObject.GetComponent<Button>().interactable = true;
                //! Max SE
                AudioManager.instance.PlaySE("10_スキルMAX");
                //! Max effect
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.SKILLGAUGEMAX);
                return true;
            }
        }
        else
        {
            if (BallManager.instance.skill >= this.neko.GetComponent<NekoSkill>().GetEraseNum())
            {
                this.skillOn = true;
                gameObject.GetComponent<Button>().interactable = true;
                //! Max SE
                AudioManager.instance.PlaySE("10_スキルMAX");
                //! Max effect
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.SKILLGAUGEMAX);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Activates the effect only while the skill is ready, and only if the effect is not already
    /// active.
    /// </summary>
    public void OnEffect()
    {
        if (!skillOn) { return; }
        if (this.effect.activeSelf == false)
        {
            this.effect.SetActive(true);
        }
    }

    public void OffEffect()
    {
        this.effect.SetActive(false);
    }
}
