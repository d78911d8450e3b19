/*
 * On wake, shows this board only when NekoDataManager reports the collection complete, and hides
 * it otherwise.
 */
using UnityEngine;

public class NekoCompBoard : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        //ねこをコンプリートした場合はボードを表示する
        if (NekoDataManager.instance.CheckNekoComp())
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
