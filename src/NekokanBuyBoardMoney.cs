using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A confirmation board for buying nekokan with money. SetUp shows the count and the yen price. Yes
/// passes the stored purchase key to PurchasableCurrencyManager without closing the board, and only
/// Back destroys it.
/// </summary>
public class NekokanBuyBoardMoney : MonoBehaviour {

	string purchaseKey;
	int nekokanCount;
	int requireYen;
	[SerializeField] Text nekokanNum;
	[SerializeField] Text money;

	public void SetUp(string purchaseKey,int nekokanCount,int requireYen)
	{
		this.purchaseKey = purchaseKey;
		this.nekokanCount = nekokanCount;
		this.requireYen = requireYen;

		nekokanNum.text = "×" + nekokanCount;
		money.text = "￥" + requireYen;

	}

	public void PushYes()
	{
		PurchasableCurrencyManager.instance.Buy(purchaseKey);
	}

	public void PushBack()
	{
		GameObject.Destroy (this.gameObject);
	}
}
