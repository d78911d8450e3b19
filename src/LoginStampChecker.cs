/*
 * Draws the login stamp card. SetUp marks earlier days as stamped and hides the stamp on today's
 * and later days. It then places a stamp button on today's slot, with a message naming today's
 * reward.
 */
using UnityEngine;

public class LoginStampChecker : MonoBehaviour {

    [SerializeField]
    private GameObject StampButtonObj;

    [SerializeField]
    private UnityEngine.UI.Text textGet;

    [SerializeField]
    private GameObject[] StampBaseObj;

    public bool isPushLoginStamp = false;

    /// <summary>
    /// countLogin is one-based, and StampBaseObj needs maxLogin entries. For example, countLogin 3
    /// shows stamps on slots 0 and 1, hides slots 2 to 6, and puts the button on slot 2.
    /// </summary>
    public void SetUp(int countLogin,int maxLogin,PresentData[] dats)
    {
        for (int day = 0; day < maxLogin; day++)
        {
            if (day < countLogin-1)
            {
                ProcessStampAlready(StampBaseObj[day]);
            }
            else
            {
                ProcessStampStill(StampBaseObj[day]);
            }
        }
        ProcessStampNow(StampBaseObj[countLogin-1],dats[countLogin-1]);
    }

    public void ProcessStampAlready(GameObject obj)
    {
        Transform StampImage = obj.transform.Find("StampImage");
        SetItemImage(StampImage, true);
    }

    public void ProcessStampStill(GameObject obj)
    {
        Transform StampImage = obj.transform.Find("StampImage");
        SetItemImage(StampImage, false);
    }

    void ProcessStampNow(GameObject obj,PresentData dat)
    {
        string name = dat.GetPresentCategoryText();

        textGet.text = "今日は「" + name + "」をゲット!";

        Transform StampImage = obj.transform.Find("StampImage");
        SetItemImage(StampImage, false);


        GameObject stamp = Instantiate(StampButtonObj, obj.transform.position, Quaternion.identity);
        stamp.transform.parent = obj.transform.parent;
        // Assigning parent keeps the world scale, so the local scale is reset to 1 to match the
        // new parent.
        stamp.transform.localScale = new Vector3(1f,1f,1f);
    }

    void SetItemImage(Transform Stamp, bool isActive)
    {
        Stamp.gameObject.SetActive(isActive);
    }
}
