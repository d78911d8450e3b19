/*
 * One row of the present list. PresentObjectMaker gives it its data, stock index, sprite and
 * texts. Taking the present first grants the reward through the manager for its kind. It then
 * removes the entry by index from PresentStock and asks the maker to rebuild every row.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentObject : MonoBehaviour
{
    PresentData _dat;       //プレゼントのデータ
    /// <summary>
    /// The row's index in the stock list when it was built, used by DestroyPresent to remove the
    /// matching entry.
    /// </summary>
    int presentNum;     //何番目か

    [SerializeField]
    Image baseImage;
    [SerializeField]
    Image itemImage;
    [SerializeField]
    Text textMain;
    [SerializeField]
    Text textExplain;
    [SerializeField]
    Text textDate;

    public PresentData dat { get { return _dat; } }

    public void SetPresentData(PresentData srcDat, int num) { _dat = srcDat; presentNum = num; }
    public void SetBaseImage(Sprite src) { baseImage.sprite = src; }
    public void SetPresentimage(Sprite src) { itemImage.sprite = src; }
    /// <summary>
    /// Read back by the get panels so that they show the same picture as the row.
    /// </summary>
    public Sprite GetPresentimage() { return itemImage.sprite; }
    public void SetTextMain(string str) { textMain.text = str; }
    public void SetTextExplain(string str) { textExplain.text = str; }
    public void SetTextDate(string str) { textDate.text = str; }

    /// <summary>
    /// アイテムをもらう
    /// </summary>
    public void GivePresent()
    {
        //アイテムを更新
        ReflectPresent();
        //オブジェクトを更新してボタンを動くようにする
        DestroyPresent();
    }

    /// <summary>
    /// アイテムをそれぞれのクラスに反映させる
    /// </summary>
    public void ReflectPresent()
    {
        int num = dat.presentNum;

        // NOKIND falls through the switch and grants nothing, but GivePresent still removes the
        // entry.
        switch (dat.kind)
        {
            case PresentData.Kind.NEKOCAN:
                PurchasableCurrencyManager.instance.AddCurrency(num);
                Debug.Log("ねこ缶を" + num + "個獲得しました");
                break;
            case PresentData.Kind.FISH:
                PlayerDataManager.instance.GetFish(num);
                Debug.Log("おさかなを" + num + "個獲得しました");
                break;
            case PresentData.Kind.ITEM:
                ItemDataManager.instance.AddItem(dat.itemID, num);
                Debug.Log(ItemDataManager.instance.GetItemData(dat.itemID).itemName + "(アイテム)を" + num + "個獲得しました");
                break;
            case PresentData.Kind.HEART:
                StaminaManager.instance.AddStamina(num);
                Debug.Log("ハート(アイテム)を" + num + "個獲得しました");
                break;
            case PresentData.Kind.GATYA:
                PlayerDataManager.instance.AddGatyaTicket(num);
                Debug.Log("にゃんチケ(アイテム)を" + num + "個獲得しました");
                break;
            case PresentData.Kind.NEKO:
                // For NEKO, the amount is the number of skill levels added to the chosen cat.
                NekoDataManager.instance.NekoSkillLvUp(dat.nekoID, num);
                Debug.Log(dat.nekoID + "スキルレベルをアップしました");
                break;
        }
    }

    /// <summary>
    /// オブジェクトを削除する
    /// </summary>
    public void DestroyPresent()
    {
        // The stock entry is removed before ListUpdate, so the rebuild reads the shortened list
        // and renumbers the rows.
        PresentStock.instance.DestroyPresent(presentNum);
        PresentObjectMaker objectMaker = FindObjectOfType<PresentObjectMaker>();
        objectMaker.ListUpdate();
    }
}
