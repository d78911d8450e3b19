/*
 * Confirmation board for trading cat cans for fish. SetUp records both amounts and shows them, Yes
 * tries the exchange through PlayerDataManager and opens a success or shortage board, and No just
 * closes the board.
 */
using UnityEngine;



public class FishBuyBoard : MonoBehaviour {

    private int fishCount;

    [SerializeField]
    private UnityEngine.UI.Text fishNum;

    private int nekocanCount;
    [SerializeField]
    private UnityEngine.UI.Text nekocanNum;

    [SerializeField]
    private GameObject fishInfoBoard;

    [SerializeField]
    private GameObject nekocanLackBoard;

    public FishBuyBoard()
    {

    }

    /// <summary>
    /// Must run before PushFishBuyBoardYes, which reuses these counts. For example, fish 3 shows
    /// "×3".
    /// </summary>
    public void SetUp(int fish, int nekocan)
    {
        fishCount = fish;
        nekocanCount = nekocan;
        fishNum.text = "×" + fish;
        nekocanNum.text = "×" + nekocan;
    }

    public void PushFishBuyBoardYes()
    {
        // The board is hidden at once because Destroy below only takes effect at the end of the
        // frame. This way the result board never appears while this one is still visible.
        this.gameObject.SetActive(false);
        if (PlayerDataManager.instance.ChangeNekoKanToFish(nekocanCount,fishCount))
        {
            //おさかな確定
            FindObjectOfType<BoardMaker>().CreateBoard(fishInfoBoard);
        }
        else
        {
            //おさかな不発
            FindObjectOfType<BoardMaker>().CreateBoard(nekocanLackBoard);
        }
        Destroy(this.gameObject);
    }

    public void PushFishBuyBoardNo()
    {
        Destroy(this.gameObject);
    }
}
