using System.Collections.Generic;
using UnityEngine;

public class GatyaButtonMaker : ButtonMaker
{
    /// <summary>
    /// If this object is set up
    /// </summary>
    private bool isSetUp = false;
    /// <summary>
    /// Gacha board prefab
    /// </summary>
    [SerializeField]
    public GameObject gatyaBoard;
    [SerializeField]
    public GameObject gatyaBoardTicket;
    /// <summary>
    /// Number of buttons placed in one row
    /// </summary>
    [SerializeField]
    private int rowCount;
    /// <summary>
    /// Standard for entering the same location on a new line after a certain number of rows
    /// </summary>
    [SerializeField]
    private int drawOneBlock;
    /// <summary>
    /// base object
    /// </summary>
    [SerializeField]
    private GameObject baseObj;
    /// <summary>
    /// GatyaManager
    /// </summary>
    private GatyaManager gatyaManager;

    public int num = 0;

    private void Awake()
    {
        SetUp();
    }

    /// <summary>
    /// Adjust button
    /// </summary>
    private void SetUp()
    {
        // If you have already set it up, it is unnecessary processing, so just end it
        if (isSetUp)
        {
            return;
        }

        //! Find required objects
        gatyaManager = FindObjectOfType<GatyaManager>();

        //! Get what is already registered in the list
        List<GameObject> gatyaList = gatyaManager.GetGatyaList();

        //! Variable that maintains the conditions for the stipulated conditions
        float x; //!< X-coordinate setting
        // y stays 0, so every banner is placed in a single row.
        float y = 0; //!< Y-coordinate setting
        int row = 0; //!< Change the location after how many times

        for (int i = 0; i < gatyaList.Count; i++)
        {
            GatyaData data = gatyaList[i].GetComponent<GatyaData>();

            GameObject copy = (GameObject)ButtonMake(baseObj, transform.position);
            copy.transform.SetParent(gameObject.transform, false);

            // Banners are spaced betweenX apart: the third sits at 2 × betweenX.
            x = betweenX * row;

            RectTransform trans = copy.GetComponent<RectTransform>();
            trans.localPosition = new Vector2(x, y);

            trans.localScale = new Vector3(1, 1, 1);

            GatyaBanner banner = copy.GetComponent<GatyaBanner>();

            // The banner ID is its index in the gacha list, which must match the IDs GatyaManager
            // uses.
            banner.SetUp(i, data.bannerImage);

            row++;
            // num ends up as the number of banners made.
            this.num = row;
        }
    }
}
