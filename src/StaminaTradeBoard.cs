/*
 * Confirms an exchange of nekokan for hearts. SetUp stores the amounts and shows them as ×N.
 * PushYes spends the nekokan and adds stamina, and the board closes after either button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// にゃんこ缶と体力を交換する確認ボード
/// </summary>
public class StaminaTradeBoard : MonoBehaviour
{
    [SerializeField]
    private Text heartNum;

    [SerializeField]
    private Text nekocanNum;

    private int heart;
    private int nekocan;

    public void SetUp(int heart, int nekocan)
    {
        this.heart = heart;
        this.nekocan = nekocan;
        // Example: SetUp(5, 10) shows ×5 and ×10.
        heartNum.text = "×" + heart;
        nekocanNum.text = "×" + nekocan;
    }

    public void PushYes()
    {
        // 押したときにもう一度確認する
        if (PurchasableCurrencyManager.instance.IsNekocanEnough(nekocan))
        {
            // If nekokan is short, no sound plays and nothing is exchanged, but the board still
            // closes.
            AudioManager.instance.PlaySE("01_決定");
            PurchasableCurrencyManager.instance.AddCurrency(-nekocan);
            StaminaManager.instance.AddStamina(heart);
        }
        Destroy(this.gameObject);
    }

    public void PushNo()
    {
        AudioManager.instance.PlaySE("02_キャンセル");
        Destroy(this.gameObject);
    }
}
