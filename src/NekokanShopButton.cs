/*
 * One nekokan shop offer with three ways to pay: an ad opens a movie board via BoardMaker, fish
 * opens the fish purchase board only if the player has enough fish, and money forwards to a
 * PurchaserButton on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekokanShopButton : MonoBehaviour
{
    [SerializeField] private int _fishNum;
    public int fishNum { get { return _fishNum; } }
    [SerializeField] private int _nekokan;
    public int nekokan { get { return _nekokan; } }
    [SerializeField] private GameObject movieBoard;

    public void PushAdversement()
    {
        FindObjectOfType<BoardMaker>().CreateBoard(movieBoard);
    }

    public void PushFish()
    {
        if (_fishNum <= PlayerDataManager.instance.fishNum)
        {
            FindObjectOfType<NekokanShopMenuBoard>().CreateNekokanBuyBoardFish(_fishNum, _nekokan);
        }
    }

    public void PushMoney()
    {
        gameObject.GetComponent<PurchaserButton>().PushButton();
    }
}
