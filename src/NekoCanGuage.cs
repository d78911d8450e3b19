/*
 * Shows the player's nekocan count in a child Text each frame, with a display cap.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoCanGuage : MonoBehaviour {

    private Text text;
    public const int NEKOKANGAUGE_MAX = 9999999;

    void Awake()
    {
        text = this.gameObject.GetComponentInChildren<Text>();
    }
    // Update is called once per frame
    void Update() {
        int nekoCanNum = PlayerDataManager.instance.GetNekoCanNum();
        // Counts above 9999999 show as 9999999, while the stored count stays unchanged.
        if (nekoCanNum > NEKOKANGAUGE_MAX) {
            nekoCanNum = NEKOKANGAUGE_MAX;
        }
        text.text = "" + nekoCanNum;
    }
}
