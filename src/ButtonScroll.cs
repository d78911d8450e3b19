/*
 * Tweens this object's local x by a relative offset. SetUpScrollPos records the current position,
 * resets the clock and raises isEasing; each frame Update adds Time.deltaTime, asks Easing for the
 * eased offset and places the object at start plus offset until the duration is reached. Arrow
 * handlers read isEasing to ignore presses mid-scroll.
 */
using UnityEngine;


public class ButtonScroll : MonoBehaviour
{
    private Vector2 _destPos;              //移動先の座標
    private Vector2 _prevPos;              //もともと座標
    private double nowTime;    //時間
    [SerializeField] private Easing.TYPE easetype;          //イージングの種類
    [SerializeField] private double _duration;      //移動終了時間
    public bool isEasing;  //判定
                                                  //生成系
    [SerializeField] private ButtonMaker buttonMaker;

    /// <summary>
    /// value is an offset added to the current x, not a target position, and only its x is used.
    /// </summary>
    public void SetUpScrollPos(Vector2 value, double duration = 0)
    {
        _destPos = value;
        //現在地取ってくる
        _prevPos = new Vector2(transform.localPosition.x, transform.localPosition.y);
        //スクロールにかかる時間が変更されていれば更新して、このクラスに入れておく
        if (duration != 0)
        {
            this._duration = duration;
        }
        //アップデート内で使う時間初期化
        nowTime = 0.0;
        isEasing = true;
    }

    public void SetButtonMaker(ButtonMaker maker)
    {
        buttonMaker = maker;
    }

    void Update()
    {
        //スクロールしてたら
        if (isEasing)
        {
            Easing.Easing easing = new Easing.Easing();
            Vector2 moveValue = new Vector2();
            nowTime += Time.deltaTime;
            //時間を超えてたら値を固定
            if (nowTime > _duration)
            {
                // Clamping lets the last frame compute the eased value at exactly _duration before
                // the tween stops.
                nowTime = _duration;
                isEasing = false;
            }
            moveValue.x = (float)easing.calcEasing(nowTime, _duration, _destPos.x, 0, easetype);
            Vector3 nowPos = transform.localPosition;
            nowPos.x = _prevPos.x + moveValue.x;
            transform.localPosition = nowPos;
        }
    }
}
