/*
 * Keeps one persistent instance that fits every camera in the scene to a fixed target aspect by
 * shrinking its viewport rect, which adds bars on the long side. The rect is reapplied to all
 * cameras after each scene load.
 */
using UnityEngine;

public class AspectCamera : MonoBehaviour {
    //インスタンス
    private static AspectCamera instance = null;

    [SerializeField]
    float targetWidth;
    [SerializeField]
    float targetHeight;
    [SerializeField]
    bool portrate;

	// Use this for initialization
	void Awake () {

        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            SetAspect();
        }
        else
        {
            Destroy(gameObject);
        }
	}

    void SetAspect()
    {
        //設定画面の解像度の値を入れる
        float width = portrate ? targetWidth : targetHeight;
        float height = portrate ? targetHeight : targetWidth;
        //シーン上にあるカメラを全取得
        Camera[] cameras = FindObjectsOfType<Camera>();

        if (cameras != null)
        {
            Rect rect = CalcAspect(width, height);

            foreach (var camera in cameras)
            {
                camera.rect = rect;
            }
        }
    }

    private Rect CalcAspect(float width,float height)
    {
        float targetAspect = width / height;
        float currentAspect = (float)Screen.width / Screen.height;
        float ratio = currentAspect / targetAspect;

        Rect rect = new Rect(0f, 0f, 1f, 1f);
        // Example: a 1080x1920 target (0.5625) on a 1080x2400 screen (0.45) gives ratio 0.8, so y
        // is 0.1 and height 0.8. A wider screen inverts the ratio and centres the view
        // horizontally instead.
        if (1f > ratio)
        {
            rect.x = 0f;
            rect.width = 1f;
            rect.y = (1f - ratio) * 0.5f;
            rect.height = ratio;
        }
        else
        {
            ratio = 1f / ratio;
            rect.x = (1f - ratio) * 0.5f;
            rect.width = ratio;
            rect.y = 0f;
            rect.height = 1f;
        }
        return rect;
    }


    //シーン切り替わる時に呼ばれる
    void OnLevelWasLoaded()
    {
        SetAspect();
    }
}
