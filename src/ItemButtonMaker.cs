/*
 * Builds the item picker grid and keeps item selection, fish charges and the memo image in step.
 * SetUp creates one ItemButton per entry in ItemDataManager's use table, clears each selection,
 * and ends with a disabled coming-soon slot; each press comes back through PushItemButton, which
 * toggles use, moves fish between PlayerDataManager and PuzzleStartMenu's fishNum, and recolors
 * the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButtonMaker : ButtonMaker
{
    [SerializeField] private int rowCount;
    [SerializeField] private int drawOneBlock;
    [SerializeField] private GameObject baseObj;
    private ItemDataManager item;

    [SerializeField] private Sprite[] itemImage;
    [SerializeField] private Sprite comingSoon;
    [SerializeField] private Sprite yellowBase;
    [SerializeField] private Sprite redBase;

    [SerializeField] private Image memo; // 選択されてるアイテム用のメモ
    [SerializeField] private Sprite[] memoImage;

    [SerializeField] private PuzzleStartMenu puzzleStartMenu;

    private void Awake()
    {
        // ItemDataManager must already exist when this Awake runs.
        item = ItemDataManager.instance;
    }

    public void SetUp()
    {
        float posX = 0f; // 座標X
        float posY = 0f; // 座標Y 
        bool isOffsetY = false;
        int i = 0;

        // The bound is inclusive: the extra pass builds the trailing coming-soon slot and returns.
        for (int itemCount = 0; itemCount <= item.use.Count; itemCount++)
        {
            var obj = (GameObject)ButtonMake(baseObj, this.transform.position);
            obj.transform.SetParent(this.transform, false);

            // Buttons fill rowCount columns and each block of drawOneBlock starts rowCount columns
            // further right: with rowCount 3, drawOneBlock 6 and betweenX 100, i 4 lands at x 100
            // and i 7 at x 400.
            posX = (i % rowCount + (i / drawOneBlock) * rowCount) * betweenX;

            if (isOffsetY)
            {
                posY -= betweenY;
            }

            var t = obj.GetComponent<RectTransform>();
            t.localPosition = new Vector2(posX, posY);
            t.localScale = new Vector3(1, 1, 1);
            ItemButton button = obj.GetComponent<ItemButton>();

            if (itemCount == item.use.Count)
            {
                obj.GetComponent<Button>().interactable = false;
                button.image.sprite = comingSoon;
                return;
            }

            // 使うかどうかのデータを作る
            item.use[(ItemDataManager.KIND)itemCount] = false;

            // 選んでいるかの真偽を受け取って画像を設定する
            SetItemImage((ItemDataManager.KIND)itemCount, obj);

            // 上のボタンを押したとき用にデータを渡しておく
            button.SetUp((ItemDataManager.KIND)itemCount, itemImage[itemCount]);

            posX += betweenX;
            // posY resets each pass and isOffsetY flips every rowCount buttons, so rows alternate
            // between y 0 and -betweenY; i 4 sits on the lower row and i 7 on the upper.
            posY = 0;
            i++;
            if (i % rowCount == 0)
            {
                if (isOffsetY == false)
                {
                    isOffsetY = true;
                }

                else
                {
                    isOffsetY = false;
                }
            }
        }

        puzzleStartMenu.fishNum = 0;
    }

    /// <summary>
    /// アイテムの背景の画像を設定する
    /// </summary>
    /// <param name="id"></param>
    /// <param name="obj"></param>
    private void SetItemImage(ItemDataManager.KIND id, GameObject obj)
    {
        var t = obj.GetComponent<Image>();
        if (item.use[id])
        {
            t.sprite = redBase;
        }
        else
        {
            t.sprite = yellowBase;
        }
    }

    /// <summary>
    /// アイテムボタンを押した時の処理
    /// </summary>
    /// <param name="kind"></param>
    /// <param name="obj"></param>
    public void PushItemButton(ItemDataManager.KIND kind, GameObject obj, int fish)
    {
        AudioManager.instance.PlaySE("01_決定");

        // Deselecting refunds the fish and shows the last memo sprite; selecting needs enough fish
        // and shows the memo sprite at the kind's index, so memoImage needs one entry per kind
        // plus a final one.
        if (item.use[kind])
        {
            item.use[kind] = false;
            PlayerDataManager.instance.GetFish(fish); // 魚を返す
            puzzleStartMenu.fishNum -= fish; // 魚を減らす
            memo.sprite = memoImage[memoImage.Length - 1]; // メモの画像を変更する
        }
        else
        {
            if (fish <= PlayerDataManager.instance.fishNum)
            {
                item.use[kind] = true;
                PlayerDataManager.instance.LostFish(fish); // 魚を減らす
                puzzleStartMenu.fishNum += fish; // 魚を増やす
                memo.sprite = memoImage[(int)kind]; // メモの画像を変更する
            }
            else
            {
                // When fish run short the selection stays unchanged.
                puzzleStartMenu.OnFishHusokuBoard();
            }
        }

        SetItemImage(kind, obj);
    }
}
