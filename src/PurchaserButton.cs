/*
 * Holds inspector-set data for one nekokan pack button. Pressing it finds the shop board in the
 * scene and asks it to open a buy board with the pack's key, count and yen price.
 */
using UnityEngine;

public class PurchaserButton : MonoBehaviour
{
    [SerializeField] private string _purchaseKey;
    public string purchaseKey { get { return _purchaseKey; } }
    [SerializeField] private int _nekokanCount;
    public int nekokanCount { get { return _nekokanCount; } }
    [SerializeField] private int _requireYen;
    public int requireYen { get { return _requireYen; } }

    public void PushButton()
    {
        NekokanShopMenuBoard nekocanShopBoard = FindObjectOfType<NekokanShopMenuBoard>();
        nekocanShopBoard.CreateNekokanBuyBoardMoney(_purchaseKey, _nekokanCount, _requireYen);
    }
}
