/*
 * Confirmation panel for one present: SetUp copies the row's image and amount; accepting opens the
 * result panel, grants and removes the present, then closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneGetBoard : MonoBehaviour
{
    /// <summary>
    /// Set only through SetUp, which must run before PushGetButton.
    /// </summary>
    [System.NonSerialized]
    public PresentObject presentObj;

    [SerializeField]
    Image itemImage;
    [SerializeField]
    Text numText;

    int num;

    //プレゼントの情報をセットする
    public void SetUp(PresentObject obj)
    {
        presentObj = obj;
        itemImage.sprite = presentObj.GetPresentimage();
        numText.text = "×" + presentObj.dat.presentNum;
        num = presentObj.dat.presentNum;
    }

    public void PushGetButton()
    {
        // The result panel is filled from presentObj before GivePresent removes the stock entry
        // and rebuilds the list.
        FindObjectOfType<PresentMenuBoard>().CreateOneGetInfoBoard(presentObj);
        presentObj.GivePresent();
        Destroy(this.gameObject);
    }
    public void PushBackButton()
    {
        Destroy(this.gameObject);
    }
}
