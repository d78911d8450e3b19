using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A confirmation board for a fish-to-nekokan exchange. On Yes it carries out the exchange through
/// PlayerDataManager, opens an info board through the scene's BoardMaker, and removes itself.
/// </summary>
public class NekokanBuyBoardFish : MonoBehaviour {

	[SerializeField] Text fishNum;
	[SerializeField] Text nekokanNum;
	private int nekocan;
	private int fish;
	[SerializeField] GameObject infoBoard;

	public void SetUp( int nekokan , int fish)
	{
		this.nekocan = nekokan;
		this.fish = fish;
		this.fishNum.text = "×" + this.fish;
		this.nekokanNum.text = "×" + nekokan;
	}

	public void PushNekokanBuyBoardYes()
	{
		PlayerDataManager.instance.ChangeFishToNekoKan(fish, nekocan);
		GameObject.FindObjectOfType<BoardMaker> ().CreateBoard (this.infoBoard);
		GameObject.Destroy (this.gameObject);
	}

	public void BackButton()
	{
		GameObject.Destroy (this.gameObject);
	}
}
