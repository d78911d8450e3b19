/*
 * Inspector-wired UI handlers that show, hide or destroy a target object, spawn a board through
 * the scene's BoardMaker under a chosen parent, or ask GameManager to load a named scene.
 */
using UnityEngine;

public class ActiveButton : MonoBehaviour
{
    [SerializeField] private GameObject obj;
    [SerializeField] private GameObject board;
    [SerializeField] private Transform boardParent;
    [SerializeField] private string scene;

    public void OpenButton()
    {
        Debug.Log("開きます");
        obj.SetActive(true);
    }

    public void CloseButton()
    {
        Debug.Log("閉じます");
        obj.SetActive(false);
    }

    public void CreateBoard()
    {
        Debug.Log("開きます");
        var created = FindObjectOfType<BoardMaker>().CreateBoard(board);
        // Passing false keeps the board's prefab layout relative to boardParent instead of keeping
        // its world position.
        created.transform.SetParent(boardParent, false);
    }

    public void DestroyButton()
    {
        Debug.Log("削除します");
        Destroy(this.obj);
    }

    public void ChangeScene()
    {
        GameManager.instance.LoadScene(scene, 0.3f);
    }
}
