/*
 * Forwards a call to OnSkillChangeEffect to the first LeaderNekoButton found in the scene.
 */
using UnityEngine;

public class SkillGaugeMaxEffect : MonoBehaviour {
    public void OnSkillChangeEffect()
    {
        FindObjectOfType<LeaderNekoButton>().OnEffect();
    }
}
