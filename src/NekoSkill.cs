/*
 * Base class for cat skills. It tracks a level capped at limitLevel and maps it to a tier from 0
 * to 5, which subclasses use to index their per-tier tables. Use and the description text are left
 * to overrides.
 */
using UnityEngine;

public class NekoSkill : MonoBehaviour {

    [SerializeField]
    public float param;

    [SerializeField]
    public float upGrade;
    
    [SerializeField]
    public int eraseMaxNum;

    [SerializeField]
    public int eraseNum;

    [SerializeField]
    public int[] eraseNumTable;

    [SerializeField]
    public int level = 1; //現在のレベル
    [SerializeField]
    public int limitLevel = 32; //上限レベル

    /// <summary>
    /// スキル使用（アビリティ発動）
    /// </summary>
    public virtual void Use()
    {

    }
    /// <summary>
    /// レベル（進化）段階を返す
    /// </summary>
    public virtual int GetLevelClass()
    {
        // Levels 1, 2–3, 4–7, 8–15, 16–31 and 32 give tiers 0 to 5. Values below 1 or above 32
        // return 1.
        int ret = 1;
        if(level == 1) { ret = 0; }
        else if(level < 4) { ret = 1; }
        else if(level < 8) { ret = 2; }
        else if(level < 16) { ret = 3; }
        else if(level < 32) { ret = 4; }
        else if(level == 32) { ret = 5; }
        return ret;
    }

    /// <summary>
    /// 消去数を返す
    /// </summary>
    public virtual int GetEraseNum()
    {
        int levelClass = GetLevelClass();
        // eraseNumTable needs six entries to cover tiers 0 to 5. The result is also kept in
        // eraseNum.
        eraseNum = eraseNumTable[levelClass];
        return eraseNum;
    }
    /// <summary>
    /// レベルの確認
    /// </summary>
    public bool CheckLevelMax()
    {
        if (this.level >= limitLevel) 
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// レベルアップさせる関数
    /// </summary>
    public bool SkillLvUp(int num)
    {
        // Returns false only when the level is already at the cap. Otherwise it raises the level,
        // clamping at limitLevel; for example, level 30 plus 5 with a cap of 32 ends at 32.
        if(this.level == limitLevel)
        {
            return false;
        }
        else if (this.level + num <= limitLevel)
        {
            this.level += num;
        }
        else 
        {
            level = limitLevel;
        }
        return true;
    }
    /// <summary>
    /// スキル数値(預けてない時に使用)
    /// </summary>
    public virtual float Param()
    {
        return param;
    }
    /// <summary>
    /// スキルの組成文字
    /// </summary>
    public virtual string GetSkillClass()
    {
        return string.Empty;
    }

}
