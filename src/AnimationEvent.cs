/*
 * Destroys the GameObject this component sits on when an animation event calls
 * OnAnimationFinishDestroy.
 */
using UnityEngine;

/// <summary>
/// アニメーションのイベントから呼ぶ処理
/// </summary>
public class AnimationEvent : MonoBehaviour
{
    //アニメーションが終わったら消す
    public void OnAnimationFinishDestroy()
    {
        Destroy(this.gameObject);
    }
}
