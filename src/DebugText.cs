using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Writes either the saved high score or the frame rate into the Text on this object.
/// </summary>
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
		float fps = 0.0f;
		// Uses only the last frame's time. A frame of 0.016 seconds shows 62.
		frameTime = Time.deltaTime;
		fps = 1.0f/frameTime;
		// The text is only rewritten on every 10th call, so the number stays readable.
		if (count % 10 == 0) {
			gameObject.GetComponent<Text>().text = string.Empty +(int)fps;
		}
	}

	public void DebugHighScore()
	{
		// Must match the key the high score is saved under.
		string key = "HighScoreKey";
		int score = SaveData.instance.LoadInt(key);
		gameObject.GetComponent<Text>().text = string.Empty + score;
	}
}
