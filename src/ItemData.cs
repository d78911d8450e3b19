/*
 * Shop item definition set in the Inspector; kind, price, name and image are exposed as read-only
 * properties.
 */
using UnityEngine;

public class ItemData : MonoBehaviour {
    [SerializeField] ItemDataManager.KIND _kind;
    [SerializeField] int _price;
    [SerializeField] string _itemName;
    [SerializeField] Sprite _image;

    public ItemDataManager.KIND kind { get { return _kind; } }
    public int price { get { return _price; } }
    public string itemName { get { return _itemName; } }
    public Sprite image { get { return _image; } }
}
