/*
 * Ends a leader skill. It removes the curtain from the tutorial or normal puzzle manager, then
 * notifies LeaderSkillManager.
 */
using UnityEngine;

public class LeaderSkillEnd : MonoBehaviour
{
    public void EndSkill()
    {
        if ( GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END ) {
            TutorialPuzzleManager.instance.DisableCurtain();
        } else {
            PuzzleManager.instance.DisableCurtain();
        }
        LeaderSkillManager.instance.OnEffectFinish();
    }
}
