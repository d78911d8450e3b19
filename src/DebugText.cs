/*
 * Writes debug numbers into the Text on the same object: the saved high score in Awake, and a
 * frames-per-second figure whenever FrameRate is called.
 */
using UnityEngine;
using UnityEngine.UI;



public class DebugText : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		frameTime = 0.0f; // 経過時間を初期化
		DebugHighScore();
	}


	private int count;
	private float frameTime;

	public void FrameRate()
	{
		count ++;
		frameTime = Time.deltaTime;
		// fps comes from the last frame alone, and the text is refreshed only every tenth call.
		// For example, deltaTime 0.016 gives 62.5, shown as 62.
		float fps = 1.0f/frameTime;
		if (count % 10 == 0) {
			gameObject.GetComponent<Text>().text = string.Empty +(int)fps;
		}
	}

	public void DebugHighScore()
	{
		int score = SaveData.instance.LoadInt(SaveData.HIGH_SCORE_KEY);
		gameObject.GetComponent<Text>().text = string.Empty + score;
	}
}
