/*
 * Skill that erases every active, unflagged ball within range of the world origin. The balls form
 * one removal group queued on BallManager, and the skill timer is then reset to zero.
 */
using UnityEngine;

public class Neko1Skill : NekoSkill
{
    [SerializeField]
    private float range;

    public override void Use()
    {
        BallManager manager = BallManager.instance;

        RemovableBall removable = new RemovableBall();
        removable.Init(null, 0.1f, 0, RemovableBall.KIND.SKILL);
        for (int i = 0; i < manager.ballManagerList.Count; i++)
        {
            //条件を満たしていなければ次へ
            GameObject ball = manager.ballManagerList[i];

            //球が指定範囲内か
            float distance = Vector2.Distance(Vector2.zero, ball.transform.position);
            // Only distances strictly above range are skipped, so with range 2 a ball at (1.2,
            // 1.6), exactly 2.0 away, is taken.
            if (distance > range) { continue; }
            //すでに選ばれていないか
            if (ball.GetComponent<Ball>().removableFlag) { continue; }
            //出現しているか
            if (!ball.activeSelf) { continue; }
            //選ぶ
            removable.removableList.Add(i);
            //消えたことを知らせる
            ball.GetComponent<Ball>().SetRemovable();
        }
        // No group is queued when no ball qualified.
        if (removable.removableList.Count > 0)
        {
            manager.removableBallList.Add(removable);
        }
        LeaderSkillManager.instance.SetSkillTimer(0f);
    }

}
