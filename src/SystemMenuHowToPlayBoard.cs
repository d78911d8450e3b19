/*
 * Board for the how-to-play screen, which starts already open in NORMAL mode. Awake sets up the
 * page maker before initialising the dot row, because the dots' SetUp reads a HowToPlayPageMaker's
 * rowCount. ModeUpdate skips inactive boards, and Destroy removes the whole board object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemMenuHowToPlayBoard : Board
{
    private bool boardOn;

    [SerializeField]
    private int offsetX;
    [SerializeField]
    private int betweenX;

    [SerializeField]
    private GameObject listIconMaker;
    [SerializeField]
    private GameObject howToPlayPageMaker;

    // Use this for initialization
    void Awake()
    {
        boardOn = true;
        mode = MODE.NORMAL;

        howToPlayPageMaker.GetComponent<HowToPlayPageMaker>().SetUp();
        listIconMaker.GetComponent<HowToPlayListIconMaker>().Initialize();
    }

    public override void ModeUpdate()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        switch (mode)
        {
            case MODE.START:
                StartUpdate();
                break;
            case MODE.NORMAL:
                NormalUpdate();
                break;
            case MODE.DESTROY:
                DestroyUpdate();
                break;
        }
    }

    public void Destroy()
    {
        Object.Destroy(gameObject);
    }
}
