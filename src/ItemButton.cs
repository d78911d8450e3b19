/*
 * Drives one slot in the item picker. ItemButtonMaker calls SetUp to show either the owned ticket
 * count or the fish price; a press adjusts the ticket stock when in ticket mode and then reports
 * the kind and fish cost back to ItemButtonMaker, which toggles the selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour
{
    [SerializeField]
    private GameObject money;
    [SerializeField]
    private GameObject ticket;
    [SerializeField]
    public Image image; // このアイテムの画像
    public ItemDataManager.KIND kind; // どのアイテムか

    /// <summary>
    /// アイテムを押した時
    /// </summary>
    public void PushItemButton()
    {
        // 設定する魚の数
        int setFish = 0;

        // 買うアイテムモードならお金マークが出ていてチケットは消えている
        if (money.activeSelf)
        {
            // 魚の数を取ってくる
            setFish = ItemDataManager.instance.GetItemData(kind).price;
        }

        // 使うアイテムモードならチケットマークが出ていてお金は消えている
        else
        {
            // use is read before ItemButtonMaker toggles it below, so deselecting a chosen item
            // gives its ticket back (+1) and selecting one spends a ticket (-1); setFish stays 0
            // here, so ticket selections cost no fish.
            Dictionary<ItemDataManager.KIND, bool> useItem = ItemDataManager.instance.GetUseItems();
            if (useItem[kind])
            {
                ItemDataManager.instance.SetHaveItem(kind, 1); // 所持数を+1する

                ticket.transform.Find("Text").GetComponent<Text>().text = ItemDataManager.instance.GetHaveItem(kind).ToString(); // 表示を変更
            }
            else
            {
                ItemDataManager.instance.SetHaveItem(kind, -1); // 所持数を-1する

                ticket.transform.Find("Text").GetComponent<Text>().text = ItemDataManager.instance.GetHaveItem(kind).ToString(); // 表示を変更
            }
        }
        FindObjectOfType<ItemButtonMaker>().PushItemButton(kind, gameObject, setFish); // アイテムボタンを作っている部分に教えて色を変えてもらう
    }

    /// <summary>
    /// Activates only one marker, the ticket when at least one is owned and money otherwise;
    /// PushItemButton later tells the mode from which one is active.
    /// </summary>
    public void SetUp(ItemDataManager.KIND kind, Sprite itemImage)
    {
        this.kind = kind;
        int haveItem = ItemDataManager.instance.GetHaveItem(kind);

        // 画像設定
        image.sprite = itemImage;

        // チケットで表示
        if (haveItem > 0)
        {
            // チケットを出す
            ticket.SetActive(true);

            // 文字を設定
            ticket.transform.Find("Text").GetComponent<Text>().text = "" + haveItem;
        }

        // お金で表示
        else
        {
            // お金を出す
            money.SetActive(true);

            // 文字を設定
            money.transform.Find("Text").GetComponent<Text>().text = "" + ItemDataManager.instance.GetItemData(kind).price;
        }
    }
}
