using UnityEngine;

/// <summary>
/// Opens and closes the puzzle menu by scaling it vertically, by a fixed fraction per call rather
/// than per second. The mission and free play buttons are shown only while the menu is fully open.
/// START grows the panel, NORMAL grows or shrinks it depending on boardOn, and DESTROY shrinks it
/// and then hands control back to MainMenu. Both buttons start the close and switch the main button
/// manager to the mission or puzzle start screen.
/// </summary>
public class PuzzleMenuBoard : Board {

	[SerializeField] private GameObject mainMenu;
	private bool boardOn;
	[SerializeField] private GameObject missionButton;
	[SerializeField] private GameObject freePlayButton;

	/// <summary>
	/// The number of ModeUpdate calls for a full open or close. Each call changes the y scale by
	/// 1/duration, so the default of 10 takes about ten calls.
	/// </summary>
	[SerializeField] private int duration = 10;

	void Awake()
	{
		boardOn = false;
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
		Vector3 nextScale = new Vector3(1.0f, this.gameObject.transform.localScale.y + 1.0f / duration, 1.0f);
		if(nextScale.y >= 1) { 
			nextScale.y = 1;
			boardOn = true;
			ChangeMode(Board.MODE.NORMAL);
			missionButton.SetActive(true);
			freePlayButton.SetActive(true);
		}
		this.gameObject.transform.localScale = nextScale;
	}

	public override void NormalUpdate()
	{
		Vector3 nextScale;
		//閉じる時
		if(!boardOn) {
			nextScale = new Vector3(1.0f, this.gameObject.transform.localScale.y - 1.0f / duration, 1.0f);
			if(nextScale.y <= 0) { 
				nextScale.y = 0;
				this.gameObject.SetActive(false);
				missionButton.SetActive(false);
				freePlayButton.SetActive(false);
			}
			this.gameObject.transform.localScale = nextScale;
		}
		//開くとき
		else {
			nextScale = new Vector3(1.0f, this.gameObject.transform.localScale.y + 1.0f / duration, 1.0f);
			if(nextScale.y >= 1) { 
				nextScale.y = 1;
				this.gameObject.SetActive(true);
				missionButton.SetActive(true);
				freePlayButton.SetActive(true);
			}
			this.gameObject.transform.localScale = nextScale;
		}
		
	}

	public override void DestroyUpdate()
	{
		// Folding runs while boardOn is true. When the scale reaches 0, boardOn is cleared, and
		// the next call hides the panel and sends DESTROY to MainMenu.
		if (boardOn) {
			//縦に畳む処理
			Vector3 nextScale = new Vector3(1.0f, this.gameObject.transform.localScale.y - 1.0f / duration, 1.0f);
			if(nextScale.y <= 0) { 
				nextScale.y = 0;
				boardOn = false;
			}
			this.gameObject.transform.localScale = nextScale;
		} else {
			this.gameObject.SetActive(false);
			mainMenu.GetComponent<MainMenu>().ChangeMode(MainButton.MODE.DESTROY);
		}
	}

	public override void ChangeMode(MODE next)
	{
		mode = next;
	}

	public void OnPuzzleMenuBoard()
	{
		this.gameObject.SetActive (true);
		this.mode = MODE.START;
	}

	public void OffPuzzleMenuBoard()
	{
		this.boardOn = false;
	}

	public void PushMissionButton()
	{
		GameObject.FindObjectOfType<MainButtonManager> ().presentNeko = false;
		AudioManager.instance.PlaySE("01_決定");
		ChangeModeDestroy();
		mainMenu.GetComponent<MainMenu>().SetMainButtonManagerMode (MainButtonManager.MODE.MISSIONMENU);
	}

	public void PushFreePlayButton()
	{
		GameObject.FindObjectOfType<MainButtonManager> ().presentNeko = false;
		AudioManager.instance.PlaySE("01_決定");
		ChangeModeDestroy();
		mainMenu.GetComponent<MainMenu>().SetMainButtonManagerMode (MainButtonManager.MODE.PUZZLESTARTMENU);
	}

	public void ChangeModeDestroy()
	{

		ChangeMode(Board.MODE.DESTROY);
		// The buttons are hidden at once, before the fold starts.
		missionButton.SetActive(false);
		freePlayButton.SetActive(false);
	}

}
