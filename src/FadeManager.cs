/*
 * Keeps one persistent full-screen black Image that fades to opaque, switches scenes, then fades
 * back to clear. Fade starts the FadeScene coroutine unless one is running, and isFading guards
 * the whole sequence. SetAlpha is the only place that touches the curtain's color and its active
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// 画面を暗くしてからシーンを切り替え、明るく戻す
/// </summary>
public class FadeManager : MonoBehaviour
{
    private static FadeManager _instance = null;
    public static FadeManager instance { get { return _instance; } }

    [SerializeField]
    private Image curtain;

    public bool isFading { get; private set; }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            // The curtain starts clear and hidden.
            SetAlpha(0f);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Fade(string scene, float fadeTime)
    {
        // Requests made during a fade are dropped, not queued.
        if (isFading) { return; }
        StartCoroutine(FadeScene(scene, fadeTime));
    }

    IEnumerator FadeScene(string scene, float fadeTime)
    {
        isFading = true;
        float time = 0f;
        // With a fadeTime of zero or less both loops are skipped and the scene switches at once,
        // so no division by zero happens.
        while (time < fadeTime)
        {
            time += Time.deltaTime;
            SetAlpha(time / fadeTime);
            yield return null;
        }
        // LoadScene finishes on the next frame, so one frame is waited before fading back in over
        // the new scene.
        SceneManager.LoadScene(scene);
        yield return null;
        time = fadeTime;
        while (time > 0f)
        {
            time -= Time.deltaTime;
            SetAlpha(time / fadeTime);
            yield return null;
        }
        SetAlpha(0f);
        isFading = false;
    }

    void SetAlpha(float alpha)
    {
        // Alpha is clamped, so a last step that overshoots 1 or drops below 0 stays in range. The
        // object is switched off whenever alpha is 0 or less.
        curtain.color = new Color(0f, 0f, 0f, Mathf.Clamp01(alpha));
        curtain.gameObject.SetActive(alpha > 0f);
    }
}
