/*
 * Slides the system menu board into place and hands control back when it closes. Awake records the
 * starting local y. In START mode each frame moves the board toward the serialized target y until
 * it reaches or passes it, then switches to NORMAL. DESTROY takes two frames: the first clears
 * boardOn, and the second hides the board and puts the owning SystemMenu into its DESTROY mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemMenuBoard : Board
{
    [SerializeField]
    private GameObject systemMenu;

    private float start;
    [SerializeField]
    private float y;
    private float time;

    private bool boardOn;

    private void Awake()
    {
        boardOn = false;
        mode = MODE.START;
        time = 0;

        RectTransform pos = gameObject.GetComponent<RectTransform>();
        start = pos.localPosition.y;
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

    public override void StartUpdate()
    {
        if (!boardOn)
        {
            time += Time.deltaTime;

            RectTransform pos = gameObject.GetComponent<RectTransform>();
            Vector3 vec = pos.localPosition;
            // The step grows with accumulated time, so the slide accelerates. The stop test vec.y
            // <= y means the board moves downward, toward a target below start.
            vec.y += (y - start) / 0.5f * time;
            if (vec.y <= y)
            {
                vec.y = y;
                boardOn = true;
                ChangeMode(MODE.NORMAL);
            }
            pos.localPosition = vec;
        }
    }

    public override void NormalUpdate()
    {
    }

    public override void DestroyUpdate()
    {
        if (boardOn)
        {
            boardOn = false;
        }
        else
        {
            gameObject.SetActive(false);
            systemMenu.GetComponent<SystemMenu>().ChangeMode(MainButton.MODE.DESTROY);
        }
    }

    public override void ChangeMode(MODE next)
    {
        mode = next;
    }

    public void OnNekoSelectMenuBoard()
    {
        gameObject.SetActive(true);
        mode = MODE.START;
    }

    public void OffNekoSelectMenuBoard()
    {
        boardOn = false;
    }

    public void ChangeModeDestroy()
    {
        ChangeMode(MODE.DESTROY);
    }
}
