/*
 * Turns random balls into sphere bombs. Candidates are active, unflagged balls that are not
 * already bombs. The tier's createNum entry sets how many convert, each with an effect, and the
 * skill timer then resets to zero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ミントネコスキル
/// </summary>
public class SkillCreateBomb1 : NekoSkill
{ 
    [SerializeField]
    private int[] createNum;    //レベル段階ごとの数値を選択式
    
    public override void Use()
    {
        BallManager manager = BallManager.instance;
        //出現できるネコブロックを入れる
        List<int> removable = new List<int>();

        //全球を走査
        for (int i = 0;i < manager.ballManagerList.Count; i++)
        {
            //条件を満たしていなければ次へ
            GameObject ball = manager.ballManagerList[i];
            //消えていないか
            if (ball.GetComponent<Ball>().removableFlag) { continue; }
            //バクチかどうか
            if (ball.GetComponent<Ball>().ballKind == Ball.KIND.BUMB) { continue; }
            //出現しているか
            if (!ball.activeSelf) { continue; }
            //選ぶ
            removable.Add(i);
        }
        int level = GetLevelClass();
        // For example, an entry of 3 converts 3 random candidates, or all of them when there are 3
        // or fewer.
        int bomb = createNum[level];
        // All candidates become bombs when there are too few.
        if (bomb >= removable.Count)
        {
            for(int i=0;i < removable.Count; i++)
            {
                manager.SetBumb(manager.ballManagerList[removable[i]],(int)Bumb.Kind.SPHERE);
                //エフェクトを出す
                GameObject.FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.NEKOTOBUMB, manager.ballManagerList[removable[i]].transform.position);
            }
            LeaderSkillManager.instance.SetSkillTimer(0f);
            return;
        }
        else
        {
            // Picks without replacement, removing each chosen index so no ball becomes a bomb
            // twice. For example, 2 bombs from 8 candidates leave 6 unchanged.
            int count = 0;
            while (true)
            {
                // The int overload of Random.Range excludes the maximum, so rdm always indexes an
                // element still in the list.
                int rdm = Random.Range(0, removable.Count);
                manager.SetBumb(manager.ballManagerList[removable[rdm]], (int)Bumb.Kind.SPHERE);
                //エフェクトを出す
                GameObject.FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.NEKOTOBUMB, manager.ballManagerList[removable[rdm]].transform.position);
                //消したボールの番号を除く
                removable.RemoveAt(rdm);
                count++;
                if (count == createNum[level]) { break; } //ボール数を作っていたら
            }
        }
        LeaderSkillManager.instance.SetSkillTimer(0f);
    }

    /// <summary>
    /// Describes the tier's bomb count. For example, an entry of 2 gives "個数:2コ".
    /// </summary>
    public override string GetSkillClass()
    {
        string ret = string.Empty;
        int level = GetLevelClass();                //ネコのレベルから段階を取得
        int eraseBall = createNum[level];
        if( ( createNum[level] - eraseBall ) > 0 )
        {
            ret = "個数:" + eraseBall + "～" + (eraseBall + 1) + "コ";
        }
        else
        {
            ret = "個数:" + createNum[level] + "コ";
        }

        return ret;
    }
}
