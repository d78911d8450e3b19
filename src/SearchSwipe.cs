/*
 * Teaser swipe on the result screen. Each Drag reads the mouse position and moves a clamped
 * virtual position. It sets the direction from that frame's horizontal movement, swaps the sprite,
 * and rotates the object between the configured angles. A drag that reverses after travelling far
 * enough arms a flick. The flick fires once the base class's CheckCanFlickDistance also agrees.
 * After flickCount flicks, the hidden cat is shown and its sound plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchSwipe : SwipeManager
{

    [SerializeField]
    float toLeftStart;
    [SerializeField]
    float toLeftStartRotarion;
    [SerializeField]
    float toLeftEnd;
    [SerializeField]
    float toLeftEndRotarion;

    [SerializeField]
    float toRightStart;
    [SerializeField]
    float toRightStartRotarion;
    [SerializeField]
    float toRightEnd;
    [SerializeField]
    float toRightEndRotarion;

    [SerializeField]
    Sprite toLeft;
    [SerializeField]
    Sprite toRight;

    /// <summary>
    /// Holds the previous Drag position; Drag updates it last so the next call can measure that
    /// frame's movement.
    /// </summary>
    public Vector3 dragPos;

    [SerializeField]
    GameObject searchNeko;

    bool flickFlag = false;

    /// <summary>
    /// Counts down once per Flick; the cat is revealed when it reaches 0.
    /// </summary>
    public int flickCount = 4;

    private Vector3 virtualPos;

    void Awake()
    {
        virtualPos = Vector3.zero;
    }

    public void Drag()
    {

        touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        GetDirection();
        SetImage();
        SetRotation();
        if (CheckCanFlickDistance() && flickFlag)
        {
            Flick();
        }

        dragPos = touchEndPos;

    }

    /// <summary>
    /// virtualPos accumulates each frame's movement and is clamped between toLeftEnd and
    /// toLeftStart, so this assumes toLeftEnd &lt;= toLeftStart.
    /// </summary>
    protected override void GetDirection()
    {
        // vectorX is the movement since the last Drag; diff is the travel since touchStartPos,
        // which Flick resets.
        float vectorX = touchEndPos.x - dragPos.x;
        float diff = touchEndPos.x - touchStartPos.x;
        virtualPos.x += vectorX;



        if (virtualPos.x > toLeftStart)
        {
            virtualPos.x = toLeftStart;
        }
        if (virtualPos.x < toLeftEnd)
        {
            virtualPos.x = toLeftEnd;
        }


        // direction still holds the previous call's value here. With move 50, a net rightward
        // travel of 60 after moving left arms the flick, and so does the mirror case.
        if (move < diff && direction == DIRECTION.FLICK_LEFT)
        {
            flickFlag = true;
        }
        else
        if (-move > diff && direction == DIRECTION.FLICK_RIGHT) { flickFlag = true; }

        // Zero movement counts as moving right.
        if (vectorX < 0)
        {
            if (direction != DIRECTION.FLICK_LEFT)
            {
                direction = DIRECTION.FLICK_LEFT;
            }
        }
        else
        {
            if (direction != DIRECTION.FLICK_RIGHT)
            {
                direction = DIRECTION.FLICK_RIGHT;
            }
        }
    }

    void SetImage()
    {
        if (direction == DIRECTION.FLICK_LEFT)
        {
            gameObject.GetComponent<Image>().sprite = toLeft;
        }
        if (direction == DIRECTION.FLICK_RIGHT)
        {
            gameObject.GetComponent<Image>().sprite = toRight;
        }
    }


    void SetRotation()
    {
        if (direction == DIRECTION.FLICK_LEFT)
        {
            // Linear interpolation: with start 0, end -100 and virtualPos -50, b is 0.5. For
            // angles 0 to 30 the rotation is then 15.
            float a = virtualPos.x - toLeftStart;
            float b = a / (toLeftEnd - toLeftStart);

            b *= toLeftEndRotarion - toLeftStartRotarion;

            transform.localRotation = Quaternion.Euler(0, 0, b + toLeftStartRotarion);
        }

        if (direction == DIRECTION.FLICK_RIGHT)
        {

            // virtualPos is clamped only to the left range, so b here can fall outside 0 to 1.
            float a = virtualPos.x - toRightStart;
            float b = a / (toRightEnd - toRightStart);

            b *= toRightEndRotarion - toRightStartRotarion;

            transform.localRotation = Quaternion.Euler(0, 0, b + toRightStartRotarion);
        }

    }

    public override void Flick()
    {
        flickFlag = false;
        flickCount--;
        // Resets touchStartPos, so the next flick's travel is measured from this point.
        touchStartPos = touchEndPos;

        AudioManager.instance.PlaySE("22_猫じゃらし振る");
        // The activeSelf check makes the reveal and its sound happen only once.
        if (flickCount<=0 && !searchNeko.activeSelf) {
            searchNeko.SetActive(true);
            FindObjectOfType<GatyaOpenManager>().PlayNekoSound();
        }

    }
}
