/*
 * Draws a row of page-indicator dots and tracks the current page index that drives them.
 * Initialize runs the subclass SetUp, which must set imageNum and offsetX, and then Create builds
 * one Image child per dot, centred on this transform. CheckCanScrollNext and CheckCanScrollBack
 * move the index by one within 0 to imageNum-1 and recolour the dots. The current dot gets the
 * black sprite and the rest get white. Every frame the back and next buttons are shown only when a
 * move in that direction is possible.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ListIconMaker : MonoBehaviour
{
    [SerializeField]
    private int sizeWidth = 20;
    [SerializeField]
    private int sizeHeight = 20;

    [SerializeField]
    protected int _rowCount;
    [SerializeField]
    protected int _drawNumGroup = 6;

    [SerializeField]
    protected Sprite iconSpriteWhite;
    [SerializeField]
    protected Sprite iconSpriteBlack;

    protected int imageNum;
    protected int _nowGroupNum;

    protected float offsetX;

    public float betweenX = 10;

    [SerializeField]
    protected Transform _arrowButtonParent;
    [SerializeField]
    public GameObject backButton;
    [SerializeField]
    public GameObject nextButton;

    /// <summary>
    /// Holds the dots from Create in index order, so a list position matches the group number that
    /// UpdateSprite compares against.
    /// </summary>
    protected List<GameObject> createdGameObject = new List<GameObject>();

    public int rowCount
    {
        get{ return _rowCount; }
    }
    public int DrawNumGroup
    {
        get { return _drawNumGroup; }
    }

    public int nowGroupNum
    {
        get { return _nowGroupNum; }
        set { _nowGroupNum = value; }
    }

    public void Initialize()
    {
        SetUp();
        Create();
    }

    public virtual void SetUp()
    {
    }

    public void Create()
    {
        for (int i = 0; i < imageNum; i++)
        {
            var obj = new GameObject("ListIcon(" + i + ")");
            var image = obj.AddComponent<Image>();
            obj.transform.SetParent(transform);

            RectTransform pos = obj.GetComponent<RectTransform>();
            // Centres the row: with 3 dots offsetX is 1, so betweenX 10 places them at -10, 0 and
            // 10.
            pos.localPosition = new Vector2(betweenX * (((i % imageNum)) - offsetX), 0);
            pos.localScale = new Vector3(1, 1, 1);

            pos.sizeDelta = new Vector2(sizeWidth, sizeHeight);

            if (i == _nowGroupNum)
            {
                image.sprite = iconSpriteBlack;
            }
            else
            {
                image.sprite = iconSpriteWhite;
            }

            createdGameObject.Add(obj);
        }
    }

    public void Destroy()
    {

        for (int i = 0; i < createdGameObject.Count; i++)
        {
            Object.Destroy(createdGameObject[i]);
        }

        createdGameObject.Clear();

    }
    

    public bool CheckCanScrollNext()
    {

        // Advances only while another dot exists; with 3 dots and index 2, the test 3 < 3 fails
        // and false is returned with the index unchanged.
        if (_nowGroupNum + 1 < imageNum)
        {
            _nowGroupNum++;
            UpdateSprite();
            return true;
        }


        return false;
    }

    public bool CheckCanScrollBack()
    {
        if (0 <= _nowGroupNum - 1)
        {
            _nowGroupNum--;
            UpdateSprite();
            return true;
        }

        return false;
    }
    public virtual void UpdateSprite()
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
    }

    protected virtual void SetUpArrowButton()
    {

        bool isActive=true;
        // A single dot means there is nothing to scroll, so every child under the arrow parent is
        // hidden.
        if( imageNum==1 ){

            isActive = false;
        }

        for(int i = 0; i < _arrowButtonParent.childCount; i++ ){

            _arrowButtonParent.GetChild(i).gameObject.SetActive(isActive);
        }

        CheckArrowButton();
    }

    /// <summary>
    /// Re-evaluates the arrows each frame, so a change made through the nowGroupNum setter still
    /// shows in the buttons.
    /// </summary>
    void Update(){
        CheckArrowButton();
    }

    void CheckArrowButton(){

        if( _nowGroupNum + 1< imageNum){
            nextButton.SetActive(true);
        }else{
            nextButton.SetActive(false);

        }
        if( 0 <= _nowGroupNum - 1){
            backButton.SetActive(true);
        }else{
            backButton.SetActive(false);

        }
    }
    
}
