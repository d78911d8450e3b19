/*
 * A BallManager for the tutorial puzzle. Init lays out a fixed board from layout, and CanMove
 * limits dragging to the ball indexes the current PuzzleTutorialManager step allows. While
 * deleteFlag is true, chained balls only count down and are not erased; once it is cleared,
 * EraseUpdate counts erased nekos per ID, and DropUpdate refills one queued drop at a time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアル用のBallManager
/// 動かせる玉はステップが決め(CheckChangeObject)、入れ替えた回数を数える
/// 消してよいと言われるまで玉は消さない
/// </summary>
public class TutorialBallManager : BallManager
{
    /// <summary>
    /// Casts the base instance, so this is null when the base instance is not a tutorial manager.
    /// </summary>
    public static new TutorialBallManager instance { get { return BallManager.instance as TutorialBallManager; } }

    //trueの間は繋がった玉を消さない
    private bool deleteFlag = true;

    //チュートリアルの盤面(下の段から1段6個、ネコの番号、10以上はボム(10+種類))
    [SerializeField]
    private int[] layout;

    public void ChangeColorAlpha(GameObject obj, float transparency)
    {
        ChangeColor(obj, transparency);
    }

    public void SetDeleteFlage(bool flag)
    {
        deleteFlag = flag;
    }

    /// <summary>
    /// 玉を用意して、最初のネコから順番に使い、決まった盤面に並べる
    /// </summary>
    public new void Init()
    {
        base.Init();
        dropBallManager.TutorialInit();
        removableBallNum.Clear();
        //GetId(null)は使うネコの数を返す
        for (int i = 0; i < dropBallManager.GetId(null); i++)
        {
            // Every neko in use starts at zero, so each one has an entry even if none are erased.
            removableBallNum[dropBallManager.GetDropNekoData(i).id] = 0;
        }
        for (int i = 0; i < layout.Length; i++)
        {
            GameObject ball = ballManagerList[i];
            ball.SetActive(true);
            // Six balls per row from bottom to top. Example: i 7 goes to x -1.5, y -3.5, the
            // second ball of the second row.
            ball.transform.position = new Vector2(-2.5f + i % 6, -4.5f + i / 6);
            ball.transform.rotation = Quaternion.identity;
            if (layout[i] >= 10)
            {
                // Values of 10 and above are bombs of kind value - 10; for example, 12 becomes
                // bomb kind 2.
                SetBumb(ball, layout[i] - 10);
            }
            else
            {
                ChangeNyanko(ball, dropBallManager.GetDropNekoData(layout[i]));
            }
        }
        //玉は消えたときだけ落とす
        coroutine = DropBall(0);
    }

    /// <summary>
    /// ステップが動かせる玉を決めているときはその玉だけ、決めていないときはどれでも動かせる
    /// </summary>
    protected override bool CanMove(GameObject obj)
    {
        // With no step object in the scene, every ball can be moved.
        PuzzleTutorialManager step = FindObjectOfType<PuzzleTutorialManager>();
        if (step == null) return true;
        bool limited = false;
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            if (step.CheckChangeObject(i)) { limited = true; break; }
        }
        // If the step allows any index at all, only balls with an allowed index move; if it allows
        // none, every ball moves.
        return !limited || step.CheckChangeObject(obj.GetComponent<Ball>().index);
    }

    protected override void OnSwap()
    {
        PuzzleDataManager.instance.AddReplacementCount();
    }

    public new void PlayUpdate()
    {
        // Press starts a drag only when no ball is held, release ends it, and otherwise a held
        // ball keeps dragging.
        if (Input.GetMouseButtonDown(0) && firstBall == null) OnDragStart();
        else if (Input.GetMouseButtonUp(0)) OnDragEnd();
        else if (firstBall != null) OnDragging();

        ChainBall();
        ChainBallRemovableListForList();
        BallAction();
        if (deleteFlag)
        {
            // With deletion held back, removable chains only run their countdown and stay on the
            // board.
            foreach (RemovableBall removableBall in removableBallList) removableBall.CountDown(true);
        }
        else
        {
            EraseUpdate();
        }
        BoundUpdate();
        DropUpdate();
        // The per-neko erase counts are handed to PuzzleDataManager every frame.
        PuzzleDataManager.instance.SetRemovableBall(removableBallNum);
    }

    public new void LastSkillUpdate()
    {
        // Ends any drag and then erases regardless of deleteFlag.
        OnDragEnd();
        EraseUpdate();
        BoundUpdate();
        DropUpdate();
    }

    public new void LastUpdate()
    {
        LastSkillUpdate();
    }

    /// <summary>
    /// 消えた猫の数を数えてから消す
    /// プレイ中はBallManagerと同じく、消えたリーダーのネコ1匹ごとにスキルを1増やす
    /// </summary>
    void EraseUpdate()
    {
        // The list is copied before DestroyBallReady so the loop reads the list as it was before
        // that call.
        List<RemovableBall> before = new List<RemovableBall>(removableBallList);
        DestroyBallReady();
        foreach (RemovableBall removableBall in before)
        {
            if (!removableBall.flag) continue;
            // Skill is added only in the PLAY state, and it is added for bomb entries too, before
            // the neko-only check.
            if (TutorialPuzzleManager.instance.state == PuzzleManager.STATE.PLAY) skill += LeaderNekoNum(removableBall);
            if (removableBall.listKind != RemovableBall.KIND.NEKO) continue;
            NekoData.NekoID id = dropBallManager.GetDropNekoData(removableBall.ballID).id;
            int num;
            // A missing ID leaves num at 0, so the first count simply starts the entry.
            removableBallNum.TryGetValue(id, out num);
            removableBallNum[id] = num + removableBall.removableList.Count;
        }
    }

    //消えた分の玉を落とす
    void DropUpdate()
    {
        // Only one drop runs at a time; the next queued drop waits until ballDropFlag is cleared.
        if (ballDropFlag || ballDropQueue.Count == 0) return;
        ballDropFlag = true;
        coroutine = DropBall(ballDropQueue.Dequeue());
        StartCoroutine(coroutine);
    }
}
