/*
 * Moves a tutorial forward by showing the next object, hiding or destroying the previous one,
 * recording the serialized state in GameManager, and handing scene changes and the ending to
 * TutorialManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStepUp : MonoBehaviour {
	
	// 変更次のゲームオブジェクト
	[SerializeField]
	GameObject nextObj;
	// もとのゲームオブジェクト
	[SerializeField]
	GameObject backObj;

	// チュートリアルの状態
	[SerializeField]
	GameManager.TUTORIAL_STATE state;
	
	//次のオブジェクトを表示する
	public void OnNextObj(){
		nextObj.SetActive(true);
	}

	//前のオブジェクトを消す
	public void OffBackObj(){
		backObj.SetActive(false);
	}


	//前のオブジェクトを破壊する
	public void DestroyBackObj(){
		Destroy (backObj);
	}


	//チュートリアルの状態を次に進める
	public void ChangeState(){
		GameManager.instance.SetTutorialState (state);
	}



	/// <summary>
	/// 次のシーンに移行する
	/// </summary>
	public void ChangeScene(){
		// The button is disabled first so it cannot be pressed again before the scene changes;
		// this throws if no Button is attached.
		gameObject.GetComponent<Button> ().interactable = false;
		//チュートリアルの状態を進める
		GameManager.instance.SetTutorialState (state);


		//移行
		TutorialManager.instance.ChangeTutorialScene();
	}

	/// <summary>
	/// チュートリアルシーンを終了する
	/// </summary>
	public void TutorialEnd(){
		TutorialManager.instance.TutorialEnd ();
	}
}
