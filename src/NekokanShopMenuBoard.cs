using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the nekokan shop panel. It slides down into place and keeps the fish-exchange buttons
/// disabled when the player cannot afford them. It also creates child boards for buying nekokan
/// with money, with fish or by advertisement, plus an info board after a purchase. ModeUpdate is
/// called from outside and dispatches on the inherited mode. The close hides the panel and sends
/// DESTROY to NekokanShopMenu.
/// </summary>
public class NekokanShopMenuBoard : Board {

	[SerializeField] private NekokanShopMenu nekokanShopMenu;
	private float start;
	[SerializeField] private float y;
	private float time;
	private bool boardOn;
	[SerializeField] private GameObject AdvertisementBoard;
	[SerializeField] private GameObject fishBoard;
	[SerializeField] private GameObject moneyBoard;
	private NekokanShopButton nekokanShopButton;
	[SerializeField] private GameObject infoBoard;
	[SerializeField] private Button fishButton;


	[SerializeField] GameObject[] changeFishToNekokan;

	void Awake()
	{
		boardOn = false;
		mode = MODE.START;
		time = 0;
		RectTransform rect = this.gameObject.GetComponent<RectTransform> ();
		start = rect.localPosition.y;
		// A button is disabled when its fishNum is greater than the player's fishNum. This loop
		// only disables buttons; nothing in this class sets interactable back to true.
		for (int i = 0; i < changeFishToNekokan.Length; i++) {
			if(changeFishToNekokan[i].GetComponent<NekokanShopButton>().fishNum>PlayerDataManager.instance.fishNum){changeFishToNekokan[i].GetComponent<Button>().interactable = false;}
		}
	}

	public override void ModeUpdate()
	{
		// The affordability check runs on every ModeUpdate call and comes before the activeSelf
		// check, so it also runs while the panel is hidden.
		for (int i = 0; i < changeFishToNekokan.Length; i++) {
			if(changeFishToNekokan[i].GetComponent<NekokanShopButton>().fishNum>PlayerDataManager.instance.fishNum){changeFishToNekokan[i].GetComponent<Button>().interactable = false;}
		}

		if (!this.gameObject.activeSelf)return;

		switch(this.mode)
		{
		case MODE.START:
			StartUpdate();
			break;

		case MODE.NORMAL:
			NormalUpdate();
			break;

		case MODE.DESTROY:
			DestroyUpdate();
			break;
		}
	}

	public override void StartUpdate()
	{
		if (!boardOn) {
			time += Time.deltaTime;
			RectTransform rect = this.gameObject.GetComponent<RectTransform>();
			Vector3 pos = rect.localPosition;
			// Adds (y - start)/0.5 times the accumulated time each frame. The panel counts as
			// arrived once it reaches or passes y from above, and is then clamped to y.
			pos.y += (y - start) / 0.5f * time;
			if (pos.y <= y) {
				pos.y = y;
				boardOn = true;
				ChangeMode(Board.MODE.NORMAL);
			}
			rect.localPosition = pos;
		}
	}

	public override void NormalUpdate()
	{
	}

	public override void DestroyUpdate()
	{
		if (!boardOn) {
			this.gameObject.SetActive(false);
			this.nekokanShopMenu.ChangeMode(MainButton.MODE.DESTROY);
		} else {
			boardOn = false;
		}
	}

	public override void ChangeMode(MODE next)
	{
		mode = next;
	}

	public void OnNekokanShopMenuBoard()
	{
		this.gameObject.SetActive (true);
		this.mode = MODE.START;
	}

	public void OffNekokanShopMenuBoard()
	{
		this.boardOn = false;
	}

	public void ChangeModeDestroy()
	{
		ChangeMode(Board.MODE.DESTROY);
	}

	public void PushBackButton()
	{
		this.ChangeModeDestroy();
		nekokanShopMenu.SetMainButtonManagerMode (MainButtonManager.MODE.MAINMENU);
	}

	//ガチャボードキャンバスを削除する
	public void DestroyGatyaNekocanshopBoard()
	{
		// Destroys the parent object, which takes this board and its siblings with it.
		GameObject.Destroy( this.transform.parent.gameObject);
	}

	//情報ボードを作成する
	public void CreateInfoBoard()
	{
		GameObject board = CreateObject.CreateGameObject(infoBoard,this.transform,false);
		board.GetComponent<ShopInfoBoard>().SetUp("ねこ缶を購入しました。");
	}

	public void CreateNekokanBuyBoardMoney(string  purchaseKey, int nekokanCount, int requireYen)
	{
		GameObject board = CreateObject.CreateGameObject(moneyBoard, this.transform, false);
		board.GetComponent<NekokanBuyBoardMoney> ().SetUp (purchaseKey, nekokanCount, requireYen);

	}

	public void CreateNekokanBuyBoardFish(int fishNum, int nekokanNum)
	{
		GameObject board = CreateObject.CreateGameObject (fishBoard, this.transform, false);
		// The arguments are passed in swapped order because NekokanBuyBoardFish.SetUp takes the
		// nekokan count first and the fish count second.
		board.GetComponent<NekokanBuyBoardFish> ().SetUp (nekokanNum, fishNum);

	}

	public void CreateNekokanBuyBoardAdvertisement()
	{
		CreateObject.CreateGameObject(this.AdvertisementBoard, this.transform, false);
		
	}

	public void UpdateMovieCountText(int max,int countPlay)
	{
	}
}
