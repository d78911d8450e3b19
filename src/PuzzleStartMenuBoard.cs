using UnityEngine;

/// <summary>
/// Slides the puzzle start panel down to y over half a second, then builds the item buttons and
/// item list icons. On close it hides itself and sends DESTROY to PuzzleStartMenu. ModeUpdate is
/// called from outside, and boardOn splits the close into a call that clears it and a call that
/// hides the panel.
/// </summary>
public class PuzzleStartMenuBoard : Board {

	[SerializeField] private GameObject puzzleStartMenu;
	private bool boardOn;
	private float start;
	[SerializeField] private float y;
	private float time;
	[SerializeField] private ItemButtonMaker itemButtonMaker;
	[SerializeField] private GameObject listIconMaker;

	void Awake()
	{
		boardOn = false;
		mode = MODE.START;
		time = 0;
		RectTransform rect = this.gameObject.GetComponent <RectTransform>();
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
			//0.5秒でstartからyまで動かす
			pos.y = start + (y - start) / 0.5f * time;
			if (pos.y <= y) {
				pos.y = y;
				boardOn = true;
				ChangeMode(Board.MODE.NORMAL);
				// The items are built only on arrival, so each reopening that slides in builds
				// them again.
				itemButtonMaker.SetUp();
				listIconMaker.GetComponent<ItemListIconMaker>().Initialize();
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
			puzzleStartMenu.GetComponent<PuzzleStartMenu>().ChangeMode(MainButton.MODE.DESTROY);
		} else {
			boardOn = false;
		}
	}

	public override void ChangeMode(MODE next)
	{
		mode = next;
	}

	public void OnPuzzleStartMenuBoard()
	{
		this.gameObject.SetActive (true);
		this.mode = MODE.START;
		// time is reset so that the linear slide restarts from start on each opening.
		time = 0;
	}

	public void OffPuzzleStartMenuBoard()
	{
		this.boardOn = false;
	}

	public void ChangeModeDestroy()
	{
		ChangeMode(Board.MODE.DESTROY);
	}
}
