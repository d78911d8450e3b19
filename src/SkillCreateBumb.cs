/*
 * Converts random candidate balls into bombs of the configured kind. The tier's createNum entry
 * may carry a fraction, in which case the count is rolled between its whole part and one more.
 * Candidates are active, unflagged balls that are not bombs. With ALL, each ball gets its own
 * random bomb type, and the skill timer resets at the end.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バクチネコスキル
/// </summary>
public class SkillCreateBumb : NekoSkill
{
    [SerializeField]
    private float[] createNum;    //レベル段階ごとの数値を選択式
    [SerializeField]
    private Bumb.Kind kind;  //注目するテーブルの種類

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
            //出現しているか
            if (!ball.activeSelf) { continue; }
            //選ぶ
            removable.Add(i);
        }
        int level = GetLevelClass();
        // Rolled once per use. For example, an entry of 2.5 converts 2 or 3 balls, and the roll
        // also decides whether every candidate is taken.
        int bomb = CreateBumbNum(level);
        // When the rolled count covers every candidate, all of them are converted.
        if (bomb >= removable.Count)
        {
            for(int i=0;i < removable.Count; i++)
            {
                // SetBumbKind is called per ball, so with ALL each converted ball can receive a
                // different type.
                manager.SetBumb(manager.ballManagerList[removable[i]], SetBumbKind());
                GameObject.FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.NEKOTOBUMB, manager.ballManagerList[removable[i]].transform.position);
            }
            LeaderSkillManager.instance.SetSkillTimer(0f);
            return;
        }
        else
        {
            int count = 0;
            // Picks without replacement, removing each chosen index so no ball is converted twice.
            // The loop stops once the rolled count is reached.
            while (true)
            {
                int rdm = Random.Range(0, removable.Count);
                manager.SetBumb(manager.ballManagerList[removable[rdm]], SetBumbKind());
                GameObject.FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.NEKOTOBUMB, manager.ballManagerList[removable[rdm]].transform.position);
                //消したボールの番号を除く
                removable.RemoveAt(rdm);
                count++;
                if (count == bomb) { break; } //ボール数を作っていたら
            }
        }
        LeaderSkillManager.instance.SetSkillTimer(0f);
    }

    private int CreateBumbNum(int levelClass)
    {
        // A whole number such as 3.0 gives 30 % 10 = 0 and returns 3. An entry of 2.5 gives 25 %
        // 10 = 5, so Random.Range(2, 4) returns 2 or 3, because its upper bound is exclusive.
        int num = (int)createNum[levelClass];
        if((createNum[levelClass] * 10 % 10) == 0)
        {
            return num;
        }
        return Random.Range(num, num + 2);
    }

    /// <summary>
    /// Maps kind to the integer SetBumb receives, from SPHERE as 0 through RAINBOW as 4. ALL draws
    /// 0 to 4 on each call, and a kind not listed leaves 0.
    /// </summary>
    private int SetBumbKind()
    {
        int num = 0;
        switch (kind)
        {
            case Bumb.Kind.SPHERE:
                num = 0;
                break;
            case Bumb.Kind.HORIZONTAL:
                num = 1;
                break;
            case Bumb.Kind.VIRTICAL:
                num = 2;
                break;
            case Bumb.Kind.TIME:
                num = 3;
                break;
            case Bumb.Kind.RAINBOW:
                num = 4;
                break;
            case Bumb.Kind.ALL:
                num = UnityEngine.Random.Range(0, 5);
                break;
        }
        return num;
    }

    public override string GetSkillClass()
    {
        string ret = string.Empty;
        int level = GetLevelClass();                //ネコのレベルから段階を取得
        int eraseBall = (int)createNum[level];
        // For 2.5 the whole part 2 leaves 0.5, giving "個数:2～3コ" to match the roll in
        // CreateBumbNum. An entry of 3.0 gives "個数:3コ".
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
