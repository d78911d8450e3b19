/*
 * Runs the same slide-down, idle and two-call close cycle as the other menu boards, for the info
 * panel, driven by outside ModeUpdate calls. On arrival it only switches to NORMAL. On close it
 * hides itself and sends DESTROY to its InfoMenu.
 */
using UnityEngine;

public class InfoMenuBoard : Board {

	[SerializeField] private InfoMenu infoMenu;
	private bool boardOn;
	private float start;
	[SerializeField] private float y;
	private float time;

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
			pos.y += (y - start) / 0.5f * time;
			if (pos.y <= y) {
				pos.y = y;
				boardOn = true;
				ChangeMode(Board.MODE.NORMAL);
			}
			rect.localPosition = pos;
		}
	}

	public override void DestroyUpdate()
	{
		if (!boardOn) {
			this.gameObject.SetActive(false);
		
			this.infoMenu.ChangeMode(MainButton.MODE.DESTROY);
		} else {
			boardOn = false;
		}
	}

	public override void ChangeMode(MODE next)
	{
		mode = next;
	}

	public void ChangeModeDestroy()
	{
		ChangeMode(Board.MODE.DESTROY);
	}



	public void pushuBackButton()
	{
		// Puts the main button manager back on the main menu before this board starts closing. The
		// close itself completes over the following ModeUpdate calls.
		infoMenu.SetMainButtonManagerMode (MainButtonManager.MODE.MAINMENU);
		ChangeModeDestroy ();
	}
}
