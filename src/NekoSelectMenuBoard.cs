using UnityEngine;

/// <summary>
/// Slides the cat selection panel down into place, builds its cat buttons and list icons on
/// arrival, and on close hides itself and sends DESTROY to the NekoSelectMenu. ModeUpdate is called
/// from outside and dispatches on the inherited mode. boardOn marks arrival and splits the close
/// into two calls.
/// </summary>
public class NekoSelectMenuBoard : Board {

	[SerializeField] private GameObject nekoSelectMenu;
	[SerializeField] private GameObject listIconMaker;
	[SerializeField] private GameObject nekoButtonMaker;
	private float start;
	[SerializeField] private float y;
	private float time;
	[SerializeField] private SelectNeko selectNeko;
	private bool boardOn;

	void Awake()
	{
		boardOn = false;
		mode = MODE.START;
		time = 0;
		RectTransform rect = this.gameObject.GetComponent <RectTransform>();
		start = rect.localPosition.y;
		// Fills the selected-cat display with the player's current leader as soon as the board
		// wakes, which also plays that cat's sound.
		selectNeko.SetSelectNeko (PlayerDataManager.instance.leader);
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
			// The step is (y - start)/0.5 times the time accumulated since Awake, so each frame
			// moves further than the one before.
			pos.y += (y - start) / 0.5f * time;
			if (pos.y <= y) {
				pos.y = y;
				boardOn = true;
				ChangeMode(Board.MODE.NORMAL);
				// The buttons and list icons are built only when the panel reaches y, and built
				// again on each later arrival.
				nekoButtonMaker.GetComponent<NekoButtonMaker>().SetUp();
				listIconMaker.GetComponent<NekoSelectListIconMaker>().Initialize();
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
			nekoSelectMenu.GetComponent<NekoSelectMenu>().ChangeMode(MainButton.MODE.DESTROY);
		} else {
			boardOn = false;
		}
	}

	public override void ChangeMode(MODE next)
	{
		mode = next;
	}

	public void OnNekoSelectMenuBoard()
	{
		this.gameObject.SetActive (true);
		this.mode = MODE.START;
	}

	public void OffNekoSelectMenuBoard()
	{
		this.boardOn = false;
	}

	public void ChangeModeDestroy()
	{
		ChangeMode(Board.MODE.DESTROY);
	}
}
