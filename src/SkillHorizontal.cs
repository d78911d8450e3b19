/*
 * Erases every active, unflagged ball lying on any of the configured horizontal lines. The balls
 * form one removal group queued on BallManager, and the skill timer then resets to zero.
 */
using UnityEngine;

/// <summary>
/// カオハチネコスキル
/// </summary>
public class SkillHorizontal : NekoSkill
{
    /// <summary>
    /// ラインの位置
    /// </summary>
    [SerializeField]
    private float[] line;

    public override void Use()
    {
        BallManager manager = BallManager.instance;

        RemovableBall removable = new RemovableBall();
        removable.Init(null, 0.1f, 0, RemovableBall.KIND.SKILL);
        for (int i = 0; i < manager.ballManagerList.Count; i++)
        {
            //条件を満たしていなければ次へ
            bool onLine = false;
            GameObject ball = manager.ballManagerList[i];
            for (int l = 0; l < line.Length; l++)
            {
                //ラインと重なっていないだったら次へ
                float offset = line[l] - ball.transform.position.y;
                if (offset < -Param() || offset > Param()) { continue; }
                onLine = true;
                break;
            }
            if (!onLine) { continue; }
            //すでに選ばれていないか
            if (ball.GetComponent<Ball>().removableFlag) { continue; }
            //出現しているか
            if (!ball.activeSelf) { continue; }
            //選ぶ
            removable.removableList.Add(i);
            //消えたことを知らせる
            ball.GetComponent<Ball>().SetRemovable();
        }
        // No group is queued when no ball sat on a line.
        if (removable.removableList.Count > 0)
        {
            manager.removableBallList.Add(removable);
        }
        LeaderSkillManager.instance.SetSkillTimer(0f);


    }
}
