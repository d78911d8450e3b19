using UnityEngine;

public class StaminaTradeButton : MonoBehaviour
{
    /// <summary>
    /// にゃんこ缶と体力を交換するボーダー
    /// </summary>
    [SerializeField] private GameObject tradeBoard;

    /// <summary>
    /// にゃんこ缶が足りなかったボード
    /// </summary>
    [SerializeField] private GameObject lackBoard;

    /// <summary>
    /// 体力
    /// </summary>
    [SerializeField]  private int heart;

    /// <summary>
    /// にゃんこ缶
    /// </summary>
    [SerializeField] private int nekocan;

    /// <summary>
    /// ボタンを押した時
    /// </summary>
    public void PushButton()
    {
        // にゃんこ缶が足りていたら
        if (PurchasableCurrencyManager.instance.IsNekocanEnough(nekocan))
        {
            // Affordability is checked only at press time. The created board must carry
            // StaminaTradeBoard for SetUp.
            var obj = FindObjectOfType<BoardMaker>().CreateBoard(tradeBoard); // ボードを生成する
            obj.GetComponent<StaminaTradeBoard>().SetUp(heart, nekocan); // 生成したオブジェクトから体力とにゃんこ缶を設定する
        }

        // にゃんこ缶が足りなかったら
        else
        {
            FindObjectOfType<BoardMaker>().CreateBoard(lackBoard); // ボードを生成する
        }
    }
}
