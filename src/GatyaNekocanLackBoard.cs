/*
 * A shortage prompt. Yes asks the scene's GatyaBoardMaker to create the shop board, and both
 * answers destroy the prompt.
 */
using UnityEngine;

public class GatyaNekocanLackBoard : MonoBehaviour {

	[SerializeField] private GameObject shopBoard;

	public void PushYes()
	{
		GameObject.FindObjectOfType<GatyaBoardMaker> ().CreateBoard (shopBoard);
		GameObject.Destroy (this.gameObject);
	}

	public void PushNo()
	{
		GameObject.Destroy (this.gameObject);
	}
}
