/*
 * Switches BallManager into the tap-erase skill state and starts the skill timer at the tier's
 * tapTime entry. GetSkillClass shows that duration; for example, an entry of 5 gives "時間:5秒".
 */
using UnityEngine;

/// <summary>
/// 黒ネコスキル
/// </summary>
public class SkillTapErase : NekoSkill
{
    [SerializeField]
    private float[] tapTime;

    public override void Use()
    {
        int level = GetLevelClass();
        //モードの変更
        BallManager.instance.skillState = BallManager.SkillState.SKILLTAPERASE;
        //タイマースタート
        LeaderSkillManager.instance.SetSkillTimer(tapTime[level]);

        return;
    }
    public override string GetSkillClass()
    {
        string ret = string.Empty;
        int level = GetLevelClass();                //ネコのレベルから段階を取得
        ret = "時間:" + tapTime[level] + "秒";

        return ret;
    }
}
