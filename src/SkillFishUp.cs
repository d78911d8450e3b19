/*
 * Switches BallManager into the fish-up skill state and runs the skill timer for the tier's
 * tapTime entry. GetMagnification exposes the configured magnification to other code, and
 * GetSkillClass shows the duration.
 */
using UnityEngine;

/// <summary>
/// ホワイトネコスキル
/// </summary>
public class SkillFishUp : NekoSkill
{
    [SerializeField]
    private float[] tapTime;
    [SerializeField]
    private float magnification;

    public override void Use()
    {
        int level = GetLevelClass();
        BallManager.instance.skillState = BallManager.SkillState.SKILLFISHUP;
        LeaderSkillManager.instance.SetSkillTimer(tapTime[level]);

        return;
    }
    public float GetMagnification()
    {
        return magnification;
    }
    public override string GetSkillClass()
    {
        string ret = string.Empty;
        int level = GetLevelClass();                //ネコのレベルから段階を取得
        // For example, a tapTime entry of 5 for the current tier gives "時間:5秒".
        ret = "時間:" + tapTime[level] + "秒";

        return ret;
    }
}
