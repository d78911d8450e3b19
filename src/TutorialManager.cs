/*
 * Moves through the tutorial scenes in array order with a fade. After the last scene it marks the
 * tutorial as finished and loads endScene. One persistent instance is kept, and later copies
 * destroy themselves.
 */
using UnityEngine;

/// <summary>
/// チュートリアルのシーンを順番に進める
/// </summary>
public class TutorialManager : MonoBehaviour
{
    private static TutorialManager _instance = null;
    public static TutorialManager instance { get { return _instance; } }

    //チュートリアルのシーン(順番どおり)
    [SerializeField]
    private string[] tutorialScene = { "Tutorial1_1" };

    //チュートリアル終了後のシーン
    [SerializeField]
    private string endScene = "Main";

    [SerializeField]
    private float fadeTime = 0.3f;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 今のシーンの次のチュートリアルシーンへ。最後のシーンの次はチュートリアル終了
    /// </summary>
    public void ChangeTutorialScene()
    {
        // IndexOf gives -1 when the current scene is not in the list, so the next index is 0 and
        // the first tutorial scene loads. From the last scene, index + 1 equals the array length
        // and the tutorial ends.
        int index = System.Array.IndexOf(tutorialScene, Application.loadedLevelName);
        if (index + 1 < tutorialScene.Length)
        {
            GameManager.instance.LoadScene(tutorialScene[index + 1], fadeTime);
        }
        else
        {
            TutorialEnd();
        }
    }

    public void TutorialEnd()
    {
        // The state is saved before the scene change starts, so it is recorded even if the fade
        // request is ignored.
        GameManager.instance.SetTutorialState(GameManager.TUTORIAL_STATE.TUTORIAL_END);
        GameManager.instance.LoadScene(endScene, fadeTime);
    }
}
