/*
 * Turns random balls into the cat given by nekoData. Candidates are active, unflagged, non-bomb
 * balls whose current cat, looked up from ballID through dropBallManager, is not already nekoData.
 * The tier's createNum entry sets how many balls convert, each with an effect. The skill timer is
 * reset afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// チャトラネコが伊良湖スキル
/// </summary>
public class SkillChangeNyanko : NekoSkill
{
    [SerializeField]
    private NekoData nekoData;  //出現させるネコのデータ
    [SerializeField]
    private int[] createNum;    //レベル段階ごとの数値を選択式

    public override void Use()
    {
        BallManager manager = BallManager.instance;
        //出現できるネコブロックを入れる
        List<int> removable = new List<int>();

        //全球を走査
        for (int i = 0; i < manager.ballManagerList.Count; i++)
        {
            //条件を満たしていなければ次へ
            GameObject ball = manager.ballManagerList[i];
            //消えていないか
            if (ball.GetComponent<Ball>().removableFlag) { continue; }
            //バクチかどうか
            if (ball.GetComponent<Ball>().ballKind == Ball.KIND.BUMB) { continue; }
            //同じ球か
            if (nekoData == manager.dropBallManager.GetDropNekoData(ball.GetComponent<Ball>().ballID)) { continue; }

            //出現しているか
            if (!ball.activeSelf) { continue; }
            //選ぶ
            removable.Add(i);
        }
        int level = GetLevelClass();
        // For example, an entry of 3 converts 3 random candidates, or every candidate when there
        // are 3 or fewer.
        int createNekoNum = createNum[level];
        // If there are no more candidates than the tier count, every candidate is converted.
        if (createNekoNum >= removable.Count)
        {
            for (int i=0;i < removable.Count; i++)
            {
                manager.ChangeNyanko(manager.ballManagerList[removable[i]], nekoData);
                //エフェクトを出す
                GameObject.FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.NEKOTOBUMB, manager.ballManagerList[removable[i]].transform.position);
            }
            LeaderSkillManager.instance.SetSkillTimer(0f);
            return;
        }
        else
        {
            // Picks without replacement, removing each chosen index from the list so no ball
            // converts twice. For example, 3 conversions from 10 candidates leave 7 untouched.
            int count = 0;
            while (true)
            {
                // Random.Range with int bounds excludes the maximum, so rdm is always a valid
                // index into the shrinking list.
                int rdm = Random.Range(0, removable.Count);
                manager.ChangeNyanko(manager.ballManagerList[removable[rdm]], nekoData);
                //エフェクトを出す
                GameObject.FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.NEKOTOBUMB, manager.ballManagerList[removable[rdm]].transform.position);
                //消したボールの番号を除く
                removable.RemoveAt(rdm);
                count++;
                if (count == createNum[level]) { break; } //ボール数を作っていたら終了処理
            }
        }
        LeaderSkillManager.instance.SetSkillTimer(0f);
    }

    /// <summary>
    /// Describes the tier's conversion count. For example, an entry of 4 gives "個数:4コ".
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
