// Stand-in for the ad network's banner and interstitial manager (a plug-in script in Unity).
// No ad is fetched or drawn: it keeps the banner's state and logs what would show.
using UnityEngine;

public class AdfurikunManager : MonoBehaviour
{
    private static AdfurikunManager _instance = null;
    public static AdfurikunManager instance { get { return _instance; } }

    // インタースティシャルを出してよいか
    public bool canShowInters = false;
    // インタースティシャルを確認するまでの待ち時間
    public float durationCheckInters = 1.0f;

    private bool banner = false;
    // 出したインタースティシャルの数
    public int intersShown { get; private set; }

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

    public void ShowBannerAd(int index)
    {
        banner = true;
        Debug.Log("[ad] banner shown");
    }

    public void HideBannerAd(int index)
    {
        banner = false;
        Debug.Log("[ad] banner hidden");
    }

    public bool IsBanner()
    {
        return banner;
    }

    public void CheckOpenInters()
    {
        if (!canShowInters) { return; }
        canShowInters = false;
        intersShown++;
        Debug.Log("[ad] interstitial shown");
    }
}
