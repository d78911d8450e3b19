/*
 * Slides the mission panel down into place over half a second and builds its pages and list icons
 * on arrival. On close it hides itself and sends DESTROY to the MissionMenu component on the
 * missionMenu object. Each frame the position is computed from start rather than added to the last
 * position, so the slide is linear in time.
 */
using UnityEngine;

public class MissionMenuBoard : Board {

	[SerializeField] private GameObject missionMenu;
	private bool boardOn;
	private float start;
	[SerializeField] private float y;
	private float time;

	[SerializeField] private MissionPageMaker missionPageMaker;
	[SerializeField] private MissionListIconMaker missionListIconMaker;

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
			// Example: start 0 and y -500 give a speed of -1000 per second. At time 0.5 the
			// position is exactly -500, and this branch clamps it and finishes.
			if (pos.y <= y) {
				pos.y = y;
				boardOn = true;
				ChangeMode(Board.MODE.NORMAL);
				// Built on arrival rather than in Awake. Each time the board slides in again the
				// pages and their dots are built again.
				missionPageMaker.SetUp();
				missionListIconMaker.Initialize();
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
			missionMenu.GetComponent<MissionMenu>().ChangeMode(MainButton.MODE.DESTROY);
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
		// Resetting time makes a reopened panel slide again from start instead of jumping straight
		// to y. The slide also needs boardOn to be false, which a finished close or
		// OffPuzzleStartMenuBoard leaves it.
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
