using UnityEngine;

/// <summary>
/// Reads Input.mousePosition, which Unity also fills from the first touch. StartTouch and EndTouch
/// must be wired to press and release events.
/// </summary>
public class SwipeManager : MonoBehaviour
{
    [SerializeField] protected float rejectDistance;
    protected Vector3 touchStartPos, touchEndPos; //タッチ開始から終了にかけてのベクトル
    protected DIRECTION direction; //移動方向
    [SerializeField] protected float move = 30f;
    //スワイプの方向(FLICKはフリックの略)
    public enum DIRECTION
    {
        FLICK_UP,
        FLICK_DOWN,
        FLICK_RIGHT,
        FLICK_LEFT,
        NO_FLICK,
    };

    public void StartTouch()
    {
        //スワイプ開始位置取得
        touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
    }

    //スワイプ終了
    public void EndTouch()
    {
        //スワイプ終了位置取得
        touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        //スワイプ開始終了位置が一定以上ならスワイプスタート
        if (CheckCanFlickDistance())
        {
            GetDirection(); // ゲームオブジェクトの移動の向き獲得プログラム起動
            Flick();
        }

        //一定以下ならスワイプと判定しない
        else
        {
            direction = DIRECTION.NO_FLICK;
        }
    }

    /// <summary>
    /// フリック判定がされる距離か
    /// </summary>
    protected bool CheckCanFlickDistance()
    {
        // 最後にタッチした位置から一定以上か
        float distance = Vector3.Distance(touchEndPos, touchStartPos);
        // Distance must be strictly greater than rejectDistance for the touch to count as a flick.
        if (rejectDistance < distance)
        {
            return true;
        }

        // 足りていなかったならフリック判定しない
        return false;
    }

    /// <summary>
    /// 移動できるか判定できる方向を作っている
    /// </summary>
    protected virtual void GetDirection()
    {
        // Screen y grows upward, so a positive distanceY means an upward flick.
        float distanceX = touchEndPos.x - touchStartPos.x;
        float distanceY = touchEndPos.y - touchStartPos.y;

        // The larger axis decides the direction. On a tie between axes, or a dominant distance
        // within ±move, it is NO_FLICK, not the previous flick's.
        direction = DIRECTION.NO_FLICK;
        if (Mathf.Abs(distanceY) < Mathf.Abs(distanceX))        //横移動がちゃんと行われていた場合
        {
            if (move < distanceX)     //横移動に入る値が行われていた場合
            {
                direction = DIRECTION.FLICK_RIGHT; //方向を→方向に
            }

            else if (-move > distanceX)   //逆方向が行われていた場合
            {
                direction = DIRECTION.FLICK_LEFT; //方向を←方向に
            }
        }

        else if (Mathf.Abs(distanceX) < Mathf.Abs(distanceY))   //縦移動がちゃんと行われていた場合
        {
            if (move < distanceY)     //縦移動に入る値が行われていた場合
            {
                direction = DIRECTION.FLICK_UP; //方向を↑に
            }

            else if (-move > distanceY)   //逆方向が行われていた場合
            {
                direction = DIRECTION.FLICK_DOWN; //方向を↓に
            }
        }

        //横・縦どこの移動にも当てはまらなかった場合、何もしない
    }

    public virtual void Flick()  //フリックしたらコレ発生するよ〜
    {

    }
}
