/*
 * A nekokan shortage notice. Its shop button switches the main button manager to the nekokan shop
 * menu, and either button destroys the notice.
 */
using UnityEngine;

public class FishShopNekoKanLackBoard : MonoBehaviour {

	public void PushNekokanShopButton()
	{
		GameObject.FindObjectOfType<MainButtonManager> ().ChangeSelectMenu (MainButtonManager.MODE.NEKOKANSHOPMENU);
		GameObject.Destroy (this.gameObject);
	}

	public void PushBackButton()
	{
		GameObject.Destroy (this.gameObject);
	}
}
