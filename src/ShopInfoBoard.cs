/*
 * A message board whose text is set by SetUp and which destroys itself when its back button is
 * pushed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopInfoBoard : MonoBehaviour {

	[SerializeField] Text text;

	public void SetUp(string str)
	{
		text.text = str;
	}

	public void PushBackButton()
	{
		GameObject.Destroy (this.gameObject);
	}
}
