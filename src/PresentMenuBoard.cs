using UnityEngine;

/// <summary>
/// Slides the present list panel into place and back out. It also creates, as its own children, the
/// boards for claiming one present or all of them and the info boards that follow. Outside
/// ModeUpdate calls dispatch to the slide-in, the idle step or a two-call close, and the close ends
/// by hiding the panel and sending DESTROY to PresentMenu.
/// </summary>
public class PresentMenuBoard : Board {

	[SerializeField] private GameObject presentMenu;
	private float start;
	
	[SerializeField] private float y;
	private float time;
	private bool boardOn;
	[SerializeField]
	GameObject allGetBoard;
	[SerializeField]
	GameObject allGetInfoBoard;
	[SerializeField]
	GameObject oneGetBoard;
	[SerializeField]
	GameObject oneGetInfoBoard;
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
			// Each frame moves the panel by (y - start)/0.5 times the total elapsed time, so the
			// slide speeds up until the panel reaches or passes y and is clamped there.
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
		// If boardOn is true the panel had arrived: the first close call only clears it, and the
		// next call hides the panel. A panel closed before it arrives hides on the first call.
		if (!boardOn) {
			this.gameObject.SetActive(false);
			presentMenu.GetComponent<PresentMenu>().ChangeMode(MainButton.MODE.DESTROY);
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
	public void CreateAllGetBoard()
	{
		CreateObject.CreateGameObject(allGetBoard,this.transform,false);
	}
	public void CreateAllGetInfoBoard()
	{
		CreateObject.CreateGameObject(allGetInfoBoard,this.transform,false);
	}
	public void CreateOneGetBoard(PresentObject present)
	{
		GameObject board = CreateObject.CreateGameObject(oneGetBoard,this.transform,false);
		// presentObj is assigned first, and then SetUp receives the same present.
		board.GetComponent<OneGetBoard>().presentObj=present;
		board.GetComponent<OneGetBoard>().SetUp(present);
	}
	public void CreateOneGetInfoBoard(PresentObject present)
	{
		GameObject board = CreateObject.CreateGameObject(oneGetInfoBoard,this.transform,false);
		board.GetComponent<OneGetInfoBoard>().SetUp(present);
	}
}
