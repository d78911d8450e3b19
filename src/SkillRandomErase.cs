/*
 * Erases a tier-dependent number of randomly chosen balls as one removal group. Candidates are
 * active, unflagged balls that are not bombs. Each chosen ball is flagged at once so later
 * selections skip it, and the skill timer resets at the end.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 三毛猫スキル
/// </summary>
public class SkillRandomErase : NekoSkill
{
    [SerializeField]
    private int[] eraseBallNum;

    public override void Use()
    {
        BallManager manager = BallManager.instance;

        RemovableBall removable = new RemovableBall();
        removable.Init(null, 0.1f, 0, RemovableBall.KIND.SKILL);
        List<int> removableNum = new List<int>();
        //出現できるネコブロックを入れる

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
            removableNum.Add(i);
        }
        // For example, an eraseBallNum entry of 5 with 12 candidates flags 5 random balls, while
        // with 4 candidates all 4 are flagged.
        int level = GetLevelClass();
        // When every candidate is taken, all are flagged and queued, even as an empty group.
        if (eraseBallNum[level] >= removableNum.Count)
        {
            for(int i=0;i < removableNum.Count; i++)
            {
                removable.removableList.Add(removableNum[i]);
                //消えたことを知らせる
                manager.ballManagerList[removableNum[i]].GetComponent<Ball>().SetRemovable();
            }
            manager.removableBallList.Add(removable);
            LeaderSkillManager.instance.SetSkillTimer(0f);
            return;
        }
        else
        {
            // Picks without replacement, removing each chosen index from removableNum. The loop
            // stops once the group holds the tier's count.
            while (true)
            {
                // The int overload of Random.Range excludes the maximum, so rdm always indexes a
                // remaining candidate.
                int rdm = Random.Range(0, removableNum.Count);
                GameObject ball = manager.ballManagerList[removableNum[rdm]];
                removable.removableList.Add(removableNum[rdm]);
                //消えたことを知らせる
                ball.GetComponent<Ball>().SetRemovable();

                //消したリストから選ばない
                removableNum.RemoveAt(rdm);

                if (removable.removableList.Count == eraseBallNum[level]) { break; }
            }
            manager.removableBallList.Add(removable);
        }
        LeaderSkillManager.instance.SetSkillTimer(0f);
    }

    /// <summary>
    /// Describes the tier's erase count. For example, an entry of 6 gives "個数:6コ".
    /// </summary>
    public override string GetSkillClass()
    {
        string ret = string.Empty;
        int level = GetLevelClass();                //ネコのレベルから段階を取得
        int eraseBall = eraseBallNum[level];
        if (eraseBallNum[level] - eraseBall > 0)
        {
            ret = "個数:" + eraseBall + "～" + (eraseBall + 1) + "コ";
        }
        else
        {
            ret = "個数:" + eraseBallNum[level] + "コ";
        }

        return ret;
    }
}
