/*
 * Builds the cat selection grid from the released cats and tracks which button is highlighted.
 * SetUp lays out one NekoButton per released cat in rows of rowCount that alternate between two
 * heights, greys out cats that can't be used, adds a disabled coming-soon slot with id ID_ALL, and
 * pre-selects the current leader while jumping the list to its block. Later presses arrive through
 * SetSelectLeader, which moves the red highlight and shows one of two confirm buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NekoButtonMaker : ButtonMaker
{
    [SerializeField] private int rowCount;
    [SerializeField] private int drawOneBlock;
    [SerializeField] private GameObject baseObj;
    
    /// <summary>
    /// The highlighted button; null until the first selection.
    /// </summary>
    private GameObject selectNeko;

    [SerializeField]
    private Sprite comingSoon;
    [SerializeField]
    private Sprite yellowBase;
    [SerializeField]
    private Sprite redBase;
    [SerializeField]
    private Sprite blackBase;

    private List<NekoData> nekoList = new List<NekoData>();

    [SerializeField]
    private ListIconMaker listIconMaker;
    [SerializeField]
    private Transform content;

    [SerializeField]
    private GameObject selectButton;
    [SerializeField]
    private GameObject selectButtonFalse;
    public void SetUp()
    {
        NekoData.NekoID[] releaseNekoList = NekoDataManager.instance.GetReleaseNeko();
        float posX = 0f; // 座標X
        float posY = 0f; // 座標Y 
        bool isOffsetY = false;
        int i = 0;
        // Inclusive bound: the extra pass builds the coming-soon slot and breaks.
        for (int nekoCount = 0; nekoCount <= releaseNekoList.Length; nekoCount++)
        {
            var obj = (GameObject)ButtonMake(baseObj, this.transform.position);
            obj.transform.SetParent(this.transform, false);
            // With rowCount 3, drawOneBlock 6 and betweenX 100: i 2 is at x 200, i 3 wraps to x 0
            // on the lower row, and i 6 starts the next block at x 300.
            posX = ((i%rowCount) + (i/drawOneBlock) * rowCount) * betweenX;
            if (isOffsetY)
            {
                posY -= betweenY;
            }

            var t = obj.GetComponent<RectTransform>();
            t.localPosition = new Vector2(posX, posY);
            t.localScale = new Vector3(1, 1, 1);
            NekoButton button = obj.GetComponent<NekoButton>();

            if (nekoCount == releaseNekoList.Length)
            {
                obj.GetComponent<Button>().interactable = false;
                obj.GetComponent<NekoButton>().GetComponent<Image>().sprite = blackBase;
                button.nekoImage.GetComponent<Image>().sprite = comingSoon;
                button.id = NekoData.NekoID.ID_ALL;
                break;
            }

            NekoData data = NekoDataManager.instance.GetNekoData(releaseNekoList[nekoCount]);
            SetNekoImage(data, button);
            button.id = releaseNekoList[nekoCount];

            // Runs after SetNekoImage, so the leader's red base replaces its yellow one.
            if (releaseNekoList[nekoCount] == PlayerDataManager.instance.leader)
            {
                SetSelectLeader(obj);
                // With drawOneBlock 6, rowCount 3 and betweenX 100, a leader at index 7 is in
                // group 1 and content moves to x -300; ListIconMaker's group number is kept in
                // step so arrow scrolling continues from there.
                int groupNum = nekoCount / drawOneBlock;
                listIconMaker.nowGroupNum = groupNum;
                content.localPosition = new Vector3(-groupNum * (betweenX*rowCount), content.localPosition.y, content.localPosition.z);
            }

            posX += betweenX;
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
    }

    /// <summary>
    /// ねこデータから貰ってボタンを色別し、フォントの画像も変更する
    /// </summary>
    /// <param name="nekoData"></param>
    /// <param name="nekoButton"></param>
    private void SetNekoImage(NekoData nekoData,NekoButton nekoButton)
    {
        Image t = nekoButton.gameObject.GetComponent<Image>();
        if (nekoData.canUse)
        {
            t.sprite = yellowBase;
            t = nekoButton.nekoImage.GetComponent<Image>();
            t.sprite = nekoData.GetNekoImage();
        }
        else
        {
            nekoButton.gameObject.GetComponent<Button>().interactable = false;
            t.sprite = blackBase;
            t = nekoButton.nekoImage.GetComponent<Image>();
            t.sprite = nekoData.GetNekoNoneImage();
        }
    }

    /// <summary>
    /// にゃんこをタップしたとき、選んでもらう
    /// </summary>
    /// <param name="obj"></param>
    public void SetSelectLeader(GameObject obj)
    {
        // 既に選んでもらっているなら何もしない
        if (selectNeko == obj)
        {
            // Returning here avoids resetting the same button and refiring its Enable trigger.
            return;
        }

        // 選択していたにゃんこがいたら色を戻す
        if (selectNeko)
        {
            // The previous button gets its normal look back; Unity's object check also treats a
            // destroyed button as none.
            selectNeko.GetComponent<Image>().sprite = yellowBase;
            selectNeko.GetComponent<Button>().interactable = true;
            var anim = selectNeko.GetComponent<Animator>();
            anim.SetTrigger("Enable");
        }

        // 新しく選択したにゃんこで上書きする
        selectNeko = obj;
        // The highlighted button can't be pressed again until another is chosen.
        selectNeko.GetComponent<Button>().interactable = false;
        selectNeko.GetComponent<Image>().sprite = redBase;

        // When the picked cat is already the leader, only the inactive confirm button shows.
        if (obj.GetComponent<NekoButton>().id == PlayerDataManager.instance.leader)
        {
            selectButton.SetActive(false);
            selectButtonFalse.SetActive(true);
        }
        else
        {
            selectButton.SetActive(true);
            selectButtonFalse.SetActive(false);
        }
    }
}
