/*
 * Moves a fish toward a target in fixed steps of 0.2 units per FishUpdate call. On arrival it adds
 * to the fish score and deactivates itself.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
    private Vector2 target;
    private Vector2 v;

    public void FishUpdate()
    {
        // Within 0.2 the fish scores and hides.
        float distance = Vector2.Distance(this.transform.position, target);
        if (distance < 0.2f)
        {
            ScoreManager.instance.FishCountUp();
            this.gameObject.SetActive(false);
        }
        // The step is still applied on the call that deactivates the fish.
        this.transform.position = new Vector2(this.transform.position.x + v.x, this.transform.position.y + v.y);
    }

    /// <summary>
    /// Example: a target offset of (3, 4) gives the direction (0.6, 0.8) and a step of (0.12,
    /// 0.16).
    /// </summary>
    public void SetTarget(Vector2 pos)
    {
        target = pos;
        v = pos - (Vector2)this.transform.position;
        v.Normalize();
        v.x *= 0.2f;
        v.y *= 0.2f;
    }
}
