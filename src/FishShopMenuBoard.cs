/*
 * Drives the fish shop menu panel. It slides the panel down to the height y, leaves it idle, and
 * then hides it and hands control back to its FishShopMenu. Something outside must call ModeUpdate
 * each frame, and ModeUpdate dispatches on the inherited mode. The button handlers do one of two
 * things: start the close and switch the main button manager to another screen, or create buy,
 * info or shortage boards as children of this panel.
 */
using UnityEngine;

public class FishShopMenuBoard : Board {

	[SerializeField] private FishShopMenu fishShopMenu;
	private float start;
	[SerializeField] private float y;
	private float time;
	private bool boardOn;
	[SerializeField] private GameObject fishBuyBoard;
	private FishShopButton fishShopButton;
	[SerializeField] private GameObject lackBoard;
	[SerializeField] private GameObject infoBoard;

	void Awake()
	{
		boardOn = false;
		mode = MODE.START;
		time = 0;
		RectTransform rect = this.gameObject.GetComponent<RectTransform> ();
		// The slide begins from wherever the editor placed the panel. start is read only here, so
		// later openings reuse this value.
		start = rect.localPosition.y;
	}

	public override void ModeUpdate()
	{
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
			// Each frame moves the panel by (y - start)/0.5 times the total elapsed time, so the
			// steps grow. Example: with start 0, y -500 and frames of 0.1 s, the panel goes to
			// -100, then -300, then -600, which is clamped to -500.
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
		// If the panel had arrived, the first close call only clears boardOn. The next call hides
		// the panel and sends DESTROY to the menu, so a close takes two calls.
		if (!boardOn) {
			this.gameObject.SetActive(false);
			this.fishShopMenu.ChangeMode(MainButton.MODE.DESTROY);
		} else {
			boardOn = false;
		}
	}

	public override void ChangeMode(MODE next)
	{
		mode = next;
	}

	public void OnFishShopMenuBoard()
	{
		this.gameObject.SetActive (true);
		this.mode = MODE.START;
	}

	public void OffFishShopMenuBoard()
	{
		this.boardOn = false;
	}

	public void ChangeModeDestroy() {
		ChangeMode(Board.MODE.DESTROY);
	}

	public void PushBackButton()
	{
		this.ChangeModeDestroy();
		fishShopMenu.SetMainButtonManagerMode (MainButtonManager.MODE.MAINMENU);
	}

	public void PushFishButton(int fishNum,int nekocanNum)
	{
		GameObject fishBoard = CreateObject.CreateGameObject (fishBuyBoard, this.transform, false);
		// Each push adds a new buy board under this panel. Boards created earlier are not removed
		// here.
		fishBoard.GetComponent<FishBuyBoard> ().SetUp(fishNum, nekocanNum);
	}

	public void PushBackInfoButton()
	{
	}

	public void PushNekokanShop()
	{
		this.ChangeModeDestroy();
		this.fishShopMenu.SetMainButtonManagerMode (MainButtonManager.MODE.NEKOKANSHOPMENU);
	}

	public void PushBackLackButton()
	{
	}

	//情報ボードを作成する
	public void CreateInfoBoard()
	{
		CreateObject.CreateGameObject(infoBoard,this.transform,false);
	}

	//ねこ缶不足エラーボードを作成する
	public void CreateLackBoard()
	{
		CreateObject.CreateGameObject(lackBoard,this.transform,false);
	}

}
