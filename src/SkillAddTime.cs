/*
 * Adds the current tier's AddTime entry, in seconds, to TimerCount and then resets the skill
 * timer. GetSkillClass shows that same entry as text.
 */
using UnityEngine;

/// <summary>
/// ショコラスキル
/// </summary>
public class SkillAddTime : NekoSkill
{
    [SerializeField]
    private float[] AddTime;    //レベル段階ごとの数値を選択式

    public override void Use()
    {
        int level = GetLevelClass(); //ネコのレベルから段階を取得
        TimerCount.instance.AddTime(AddTime[level]);
        LeaderSkillManager.instance.SetSkillTimer(0f);
    }
    public override string GetSkillClass()
    {
        string ret = string.Empty;
        int level = GetLevelClass();                //ネコのレベルから段階を取得
        ret = "時間:" + AddTime[level] + "秒";

        return ret;
    }
}
