/*
 * Base class for the puzzle tutorial steps. Subclasses override the checks, and
 * ChangeTutorialScene sets the tutorial state to OPENING before it asks TutorialManager to change
 * scenes.
 */
using UnityEngine;

public class PuzzleTutorialManager : MonoBehaviour
{
    protected float wait;

    public virtual bool CheckChangeObject(int index)
    {
        return false;
    }

    public virtual void CheckStepClear()
    {

    }

    public virtual void ChangeTutorialScene()
    {
        //頭の指からを開き直すチュートリアル
        GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.OPENING);
        TutorialManager.instance.ChangeTutorialScene();
    }
}
