/*
 * Freezes a 2D rigidbody and later resumes it with the linear and angular velocity it had when
 * frozen.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
    /// <summary>
    /// Velocities captured by SetPause and restored by ReleasePause. ReleasePause without an
    /// earlier SetPause restores zero velocities.
    /// </summary>
    private Vector3 bodyVels;
    private float bodyAVels;

    public void SetPause()
    {
        // 状態を取る
        Rigidbody2D rigidbody = this.gameObject.GetComponent<Rigidbody2D>();
        bodyVels = rigidbody.velocity;
        bodyAVels = rigidbody.angularVelocity;
        // 物理演算しない（但しWakeUp()すると演算される）
        rigidbody.bodyType = RigidbodyType2D.Static;
        // ポーズ
        rigidbody.Sleep();
    }

    public void ReleasePause()
    {
        Rigidbody2D rigidbody = this.gameObject.GetComponent<Rigidbody2D>();
        // ポーズを解除 (Staticのままでは速度が入らないので先に戻す)
        rigidbody.bodyType = RigidbodyType2D.Dynamic;
        rigidbody.velocity = bodyVels;
        rigidbody.angularVelocity = bodyAVels;
        rigidbody.WakeUp();
    }
}
