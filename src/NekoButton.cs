/*
 * On press, tells NekoSelectMenu, NekoButtonMaker and SelectNeko in that order about this cat's
 * id, then plays a sound effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoButton : MonoBehaviour
{
    public NekoData.NekoID id;
    public GameObject nekoImage;

    public void PushNekoButton()
    {
        FindObjectOfType<NekoSelectMenu>().SelectLeader(id);
        FindObjectOfType<NekoButtonMaker>().SetSelectLeader(gameObject);
        FindObjectOfType<SelectNeko>().SetSelectNeko(id);
        AudioManager.instance.PlaySE("03_にゃんこ入れ替え");
    }
}
