/*
 * Page dots for the mission list, one per full group of mission rows. Besides recolouring the
 * dots, each page change reads the MissionPage at that index under missionPageMaker. Its mode then
 * picks the sprites for the mode image and the menu background.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionListIconMaker : ListIconMaker
{
    [SerializeField]
    private MissionPageMaker missionPageMaker;
    [SerializeField]
    private Image modeImage;
    [SerializeField]
    private Sprite[] bg;
    [SerializeField]
    private Sprite[] mode;

    public override void SetUp()
    {
        createdGameObject.Clear ();
        imageNum = FindObjectOfType<MissionPageMaker>().rowCount / _drawNumGroup;

        offsetX = (imageNum - 1) / 2.0f;

        SetUpArrowButton();
    }


    public override void UpdateSprite()
    {
        for (int i = 0; i < createdGameObject.Count; i++)
        {
            Image image = createdGameObject[i].GetComponent<Image>();
            if (i == _nowGroupNum)
            {
                image.sprite = iconSpriteBlack;
            }
            else
            {
                image.sprite = iconSpriteWhite;
            }
        }

        // Child order under missionPageMaker must match dot order, because the dot index picks the
        // child.
        var page = missionPageMaker.transform.GetChild(_nowGroupNum).GetComponent<MissionPage>();
        modeImage.sprite = mode[(int)page.mode];
        FindObjectOfType<MainButtonManager>().SetBG(bg[(int)page.mode]);
    }
}
