/*
 * Builds the scrollable present list under this transform from PresentStock. On enable it reads
 * the stock, sizes the content rect to one template height per entry, and clones the template row
 * once per present with its image and texts. On disable it destroys the rows and disables the
 * all-get button. ListUpdate tears the rows down and rebuilds them after a present is taken. The
 * all-get button is enabled only when the stock has entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PresentObjectMaker : MonoBehaviour
{
    int _presenObjNum;
    /// <summary>
    /// Taken from the template's sizeDelta in Awake; it stays zero if the template has no
    /// RectTransform, which stacks every row at the origin.
    /// </summary>
    Vector2 ObjectSize = Vector2.zero;
    [SerializeField]
    Button allGetButton;
    [SerializeField]
    Sprite[] spritePresent;
    [SerializeField]
    GameObject baseObject;
    List<PresentData> list;

    private void Awake()
    {
        RectTransform rect = baseObject.GetComponent<RectTransform>();
        if (rect != null) { ObjectSize = rect.sizeDelta; }
    }

    private void OnEnable()
    {
        SetUp();
        Create();
    }

    private void OnDisable()
    {
        for(int i = this.transform.childCount -1; 0 <= i; i--)
        {
            Transform ts = this.transform.GetChild(i);
            GameObject g = ts.gameObject;  //対象のobjectを取り出し
            Destroy(g);                  //対象を削除
            g = null;
        }
        list = null;

        // Disabled here so that SetUp decides it again from the stock on the next enable.
        allGetButton.interactable = false;
    }

    public void SetUp()
    {
        list = PresentStock.instance.GetPresentList();
        _presenObjNum = list.Count;

        //ボタンを押せるか
        if (_presenObjNum != 0) { allGetButton.interactable = true; }
        else { allGetButton.interactable = false; }

        //中身のサイズを変動させる(上下関係なし)
        RectTransform parent;
        parent = transform.parent.GetComponent<RectTransform>();
        // The parent's height is one row per present; for example, a template 120 high with 4
        // presents gives 480.
        parent.sizeDelta = new Vector2(ObjectSize.x, ObjectSize.y * _presenObjNum);

        //内容物がずれるので直す
        Transform maskObj;
        maskObj = GetComponentInParent<RectMask2D>().transform;
        // Moves the mask's first child back to its local origin so the list shows from the top
        // after each rebuild.
        maskObj.GetChild(0).localPosition = Vector3.zero;
    }

    /// <summary>
    /// Named like Unity's Destroy but takes no arguments; the one-argument calls inside still reach
    /// Object.Destroy.
    /// </summary>
    public void Destroy()
    {
        for(int i = this.transform.childCount -1; 0 <= i; i--)
        {
            Transform ts = this.transform.GetChild(i);
            // Destroy takes effect at the end of the frame, so unparenting now keeps the old rows
            // out of this transform's children while Create adds new ones in the same frame.
            ts.parent = null;                   //親から独立
            Destroy(ts.gameObject);                     //対象を削除
        }
        list = null;
    }

    void Create()
    {
        for(int i = 0; i < _presenObjNum; i++)
        {
            GameObject obj = Instantiate(baseObject, this.transform.position, Quaternion.identity);   //Objectを複製
            //このオブジェクトを親にする
            obj.transform.SetParent(this.transform);
            RectTransform rect = obj.GetComponent<RectTransform>();
            // Row i sits i heights below the top; with height 120, row 2 is placed at -240.
            rect.localPosition = new Vector2(0f, -ObjectSize.y * i);          //中心位置調整
            rect.localScale = new Vector3(1f, 1f, 1f);                  //大きさ調整
            PresentObject presentObj = obj.GetComponent<PresentObject>();       //ギフトオブジェクト
            PresentData data = list[i];
            obj.name = "button" + i;
            // The index passed equals the list index, which DestroyPresent later uses to remove
            // the right stock entry.
            presentObj.SetPresentData(data, i);

            //写真変更
            SetObjectImage(presentObj, data);
            //写真変更終了

            //テキスト変更
            presentObj.SetTextMain("×" + data.presentNum.ToString());
            presentObj.SetTextExplain(data.GetPresentReasonText());
            presentObj.SetTextDate(data.GetPresentDateText());
        }
    }

    /// <summary>
    /// オブジェクトの画像をデータからListを参照して決定
    /// </summary>
    /// <param name="obj">プレゼント本体</param>
    /// <param name="dat">画像データ</param>
    void SetObjectImage(PresentObject obj, PresentData dat)
    {
        Sprite image;       //一時保存用
        switch (dat.kind)
        {
            case PresentData.Kind.NEKO:
                NekoData neko = NekoDataManager.instance.GetNekoData(dat.nekoID);
                image = neko.GetNekoImage();
                break;
            case PresentData.Kind.ITEM:
                ItemData item = ItemDataManager.instance.GetItemData(dat.itemID);
                image = item.image;
                break;
            default:
                //ParamはPresentの種類に合わせて決めているのでそのまま
                image = spritePresent[(int)dat.kind];
                break;
        }
        obj.SetPresentimage(image);
    }

    public void ListUpdate()
    {
        // Teardown, then reading the stock, then building; SetUp must come before Create, which
        // reads its list and count.
        Destroy();
        SetUp();
        Create();
    }
}
