// Stand-in for the ad network's reward-movie manager (a plug-in script in Unity). The movie
// "plays" at once and its reward, nekokan, goes to PurchasableCurrencyManager, up to a number of
// movies a day that InitScene resets on the first start of a day.
using UnityEngine;

public class AdfurikunMovieManager : MonoBehaviour
{
    private static AdfurikunMovieManager _instance = null;
    public static AdfurikunMovieManager instance { get { return _instance; } }

    private const string COUNT_KEY = "MoviePlayCount";

    // 一日に見られる動画の数
    public int maxCanPlayMovie = 5;
    // 一本で貰えるねこ缶
    public int rewardNekocan = 1;

    public int countPlayMovie { get; private set; }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            countPlayMovie = PlayerPrefs.GetInt(COUNT_KEY, 0);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public bool OKToPlayMovie()
    {
        return countPlayMovie < maxCanPlayMovie;
    }

    public void PushAdsense()
    {
        if (!OKToPlayMovie()) { return; }
        Debug.Log("[ad] reward movie played");
        SetCount(countPlayMovie + 1);
        PurchasableCurrencyManager.instance.AddCurrency(rewardNekocan);
    }

    public void ZeroCountPlayMovie()
    {
        SetCount(0);
    }

    void SetCount(int count)
    {
        countPlayMovie = count;
        PlayerPrefs.SetInt(COUNT_KEY, count);
        PlayerPrefs.Save();
    }
}
