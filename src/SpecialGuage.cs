using UnityEngine;
using UnityEngine.UI;

public class SpecialGuage : MonoBehaviour
{
    public enum KIND
    {
        CHARGE,
        FULL
    }
    /// <summary>
    /// Sprite to change for when gauge is full
    /// </summary>
    [SerializeField] Sprite[] image;
    /// <summary>
    /// Ratio of gauge length
    /// </summary>
    float length = 0;
    /// <summary>
    /// Change the ratio of the gauge length
    /// </summary>
    public void SetBarLength()
    {
        NekoData leader;

        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            TutorialBallManager instance = TutorialBallManager.instance;
            leader = instance.leader;
            // The gauge ratio is the skill count over the leader's erase number: 6 of 10 fills to
            // 0.6.
            length = (float)instance.skill / (float)leader.GetComponent<NekoSkill>().GetEraseNum();

        }
        else
        {
            BallManager instance = BallManager.instance;
            leader = instance.leader;
            length = (float)instance.skill / (float)leader.GetComponent<NekoSkill>().GetEraseNum();
        }
        Image gauge = this.gameObject.GetComponent<Image>();

        // The ratio is capped at 1, and the full sprite is shown once the count reaches the erase
        // number.
        if (length >= 1)
        {
            //! Shift to MAX sprite
            length = 1;
            gauge.sprite = image[(uint)KIND.FULL];
        }
        else
        {
            // Shift to ordinary sprite
            gauge.sprite = image[(uint)KIND.CHARGE];
        }

        gauge.fillAmount = length;
    }
}
