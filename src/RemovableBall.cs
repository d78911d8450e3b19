/*
 * Describes one group of balls to be removed: indices into a ball manager's ballManagerList, their
 * shared ballID and kind, and a delay before removal. CountDown runs each frame; once the delay
 * has run out it sets flag, and it makes every ball in the group flash. CheckChain decides whether
 * another NEKO group of the same ballID lies close enough to merge. Copy duplicates a group and
 * resets its checked mark.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemovableBall : MonoBehaviour
{
    /// <summary>
    /// Seconds left before flag is set; Init forces it to 0 outside the tutorial while
    /// PuzzleManager is still in INIT.
    /// </summary>
    public float delay = 0f;
    public bool flag = false;
    public int ballID = 0;
    public enum KIND
    {
        NEKO = 0,
        BUMB,
        SKILL,
        SKILLADDBUMB
    }
    public KIND listKind = 0;

    /// <summary>
    /// Marks a group that has already been examined; CheckChain rejects such targets, and Copy
    /// always clears the mark.
    /// </summary>
    public bool checkFlag = false;

    /// <summary>
    /// Each entry is an index into the owning ball manager's ballManagerList.
    /// </summary>
    public List<int> removableList = new List<int>();

    public void Init(List<int> list, float deray, int ballID, KIND kind)
    {
        // A null list gives an empty group, so CountDown and CheckChain simply loop zero times.
        if (list == null)
        {
            removableList = new List<int>();
        }
        else
        {
            removableList = new List<int>(list);
        }

        this.delay = deray;

        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            if(PuzzleManager.instance.state == PuzzleManager.STATE.INIT)
            {
                this.delay = 0f;
            }
        }

        this.flag = false;
        this.ballID = ballID;
        this.listKind = kind;
    }

    public void CountDown(bool noDelete)
    {
        // With noDelete the delay is frozen, but the balls still flash.
        if (!noDelete)
        {
            // The test comes before the decrement, so flag is set one call after the delay drops
            // to zero or below; for example 0.05 with frames of 0.02 goes 0.03, 0.01, -0.01, and
            // flag is set on the fourth call.
            if (this.delay <= 0)
            {
                this.flag = true;
            }
            else
            {
                this.delay -= Time.deltaTime;
            }
        }

        for (int i = 0; i < removableList.Count; i++)
        {
            if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
            {
                TutorialBallManager.instance.ballManagerList[removableList[i]].GetComponent<Ball>().Frashing();
            }
            else
            {
                // During INIT the main game stops the loop, so no ball flashes.
                if (PuzzleManager.instance.state == PuzzleManager.STATE.INIT) { break; }
                BallManager.instance.ballManagerList[removableList[i]].GetComponent<Ball>().Frashing();
            }
        }
    }

    public void Copy(RemovableBall removablBall)
    {
        this.removableList = new List<int>(removablBall.removableList);
        this.delay = removablBall.delay;
        this.flag = removablBall.flag;
        this.ballID = removablBall.ballID;
        this.listKind = removablBall.listKind;
        this.checkFlag = false;
    }
    /// <summary>
    /// Check if the object can be combined with a list
    /// </summary>
    /// <param name="list">Object being compared</param>
    public bool CheckChain(RemovableBall list, BallManager instance)
    {
        // Is the target a neko list?
        if (list.listKind != KIND.NEKO) { return false; }

        // Same type?
        if (this.ballID != list.ballID) { return false; }
        if (list.checkFlag) { return false; }

        // Every pair of balls from the two groups is compared, and the first pair within
        // maxDistance returns true; if either group is empty the method returns false.
        for (int myIndex = 0; myIndex < this.removableList.Count; myIndex++)
        {
            for (int targetIndex = 0; targetIndex < list.removableList.Count; targetIndex++)
            {
                Ball myBall = instance.ballManagerList[this.removableList[myIndex]].GetComponent<Ball>();
                if (myBall.CheckDistance(instance.ballManagerList[list.removableList[targetIndex]], instance.maxDistance))
                {
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Same test as the overload above, run against the tutorial ball manager's list and distance.
    /// </summary>
    public bool CheckChain(RemovableBall list, TutorialBallManager instance)
    {
        // Is the target a neko list?
        if (list.listKind != KIND.NEKO) { return false; }

        // Same type?
        if (this.ballID != list.ballID) { return false; }
        if (list.checkFlag) { return false; }

        for (int myIndex = 0; myIndex < this.removableList.Count; myIndex++)
        {
            for (int targetIndex = 0; targetIndex < list.removableList.Count; targetIndex++)
            {
                Ball myBall = instance.ballManagerList[this.removableList[myIndex]].GetComponent<Ball>();
                if (myBall.CheckDistance(instance.ballManagerList[list.removableList[targetIndex]], instance.maxDistance))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
