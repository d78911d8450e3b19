/*
 * Erases every active, unflagged ball within range of the world origin as one removal group.
 * During the tutorial the same selection runs against TutorialBallManager instead of BallManager.
 * Either path resets the skill timer to zero.
 */
using UnityEngine;

/// <summary>
/// ハチワレスキル
/// </summary>
public class SkillCenterErase : NekoSkill
{
    [SerializeField]
    private float range;

    public override void Use()
    {
        // Any tutorial state other than TUTORIAL_END routes to the tutorial ball set.
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            TutorialSkill();
            return;
        }

        BallManager manager = BallManager.instance;

        RemovableBall removable = new RemovableBall();
        removable.Init(null, 0.1f, 0, RemovableBall.KIND.SKILL);
        for (int i = 0; i < manager.ballManagerList.Count; i++)
        {
            
            //条件を満たしていなければ次へ
            GameObject ball = manager.ballManagerList[i];

            //球が指定範囲内か
            float distance = Vector2.Distance(Vector2.zero, ball.transform.position);
            // A ball at exactly distance range is still taken. For example, range 1.5 keeps a ball
            // at (0.9, 1.2), whose distance is 1.5.
            if(distance > range) { continue; }
            //すでに選ばれていないか
            if(ball.GetComponent<Ball>().removableFlag) { continue; }
            //出現しているか
            if(!ball.activeSelf) { continue; }
            //選ぶ
            removable.removableList.Add(i);
            //消えたことを知らせる
            ball.GetComponent<Ball>().SetRemovable();
        }
        // Nothing is queued when no ball qualified.
        if (removable.removableList.Count > 0)
        {
            manager.removableBallList.Add(removable);
        }
        LeaderSkillManager.instance.SetSkillTimer(0f);
    }

    /// <summary>
    /// Mirrors Use against TutorialBallManager's lists, so any change to the selection rules must
    /// be made in both places.
    /// </summary>
    void TutorialSkill()
    {
        TutorialBallManager manager = TutorialBallManager.instance;

        RemovableBall removable = new RemovableBall();
        removable.Init(null, 0.1f, 0, RemovableBall.KIND.SKILL);
        for (int i = 0; i < manager.ballManagerList.Count; i++)
        {

            //条件を満たしていなければ次へ
            GameObject ball = manager.ballManagerList[i];

            //球が指定範囲内か
            float distance = Vector2.Distance(Vector2.zero, ball.transform.position);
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
        if (removable.removableList.Count > 0)
        {
            manager.removableBallList.Add(removable);
        }
        LeaderSkillManager.instance.SetSkillTimer(0f);
    }
}
