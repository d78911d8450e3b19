/*
 * Boot scene that covers the screen in black every OnGUI and waits 0.5 seconds. In one frame it
 * then sets up the data managers, and from the next frame on it routes the player. A player who
 * has not started the tutorial goes to its first scene. A player who has finished it goes to Login
 * Bonus on the day's first login, or to Main otherwise.
 */
using UnityEngine;


public class InitScene : MonoBehaviour {
    Texture2D texture;
    float timer;
    bool setUp;

    // Use this for initialization
    void Awake () {
        timer = 0.5f;
        texture = new Texture2D(32, 32, TextureFormat.RGB24, false);
    }
	
	// Update is called once per frame
	void Update () {

        // Setup and routing run in separate frames, so the managers are ready before any routing
        // reads them.
        if (timer<=0) {
            if (!setUp) {
                NekoDataManager.instance.SetUp();
                NekoCategory.instance.SetUp();
                PlayerDataManager.instance.Init();
                DailyMissionManager.instance.SetUp();
                ItemDataManager.instance.Init();

                setUp = true;
            }
            else {
                // Runs every frame after setup, so LoadScene may be requested repeatedly until the
                // scene changes; other tutorial states load nothing.
                CheckLoginBonus();
            }
        }
        else {
            timer-= Time.deltaTime;
        }
	}
    void OnGUI()
    {
        // The black GUI.color tints the texture, giving a full-screen black cover whatever its
        // pixels hold.
        GUI.color = new Color(0f, 0f, 0f, 1f);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
    }

    void CheckLoginBonus() {
        if (GameManager.instance.tutorialState==GameManager.TUTORIAL_STATE.TUTORIAL_BEFORE) {
            GameManager.instance.LoadScene("Tutorial1_1",0.3f);
            return;
        }
        else if (GameManager.instance.tutorialState==GameManager.TUTORIAL_STATE.TUTORIAL_END) {
            PlayerDataManager.instance.UpdateloginDate();
            if (PlayerDataManager.instance.isTodayLoginFirst) {
                AdfurikunMovieManager.instance.ZeroCountPlayMovie();
                AudioManager.instance.AllSEStop();
                GameManager.instance.LoadScene("Login Bonus", 0.3f);
            }
            else
            {
                AudioManager.instance.AllSEStop();
                GameManager.instance.LoadScene("Main", 0.3f);
            }
        }
    }
}
