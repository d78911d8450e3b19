/*
 * Result panel after taking one present; SetUp shows the row's sprite and its amount after "×",
 * and back destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneGetInfoBoard : MonoBehaviour
{
    [SerializeField]
    Image itemImage;
    [SerializeField]
    Text numText;

    public void SetUp(PresentObject obj)
    {
        itemImage.sprite = obj.GetPresentimage();
        numText.text = "×" + obj.dat.presentNum;
    }

    public void PushBackButton()
    {
        Destroy(this.gameObject);
    }
}
