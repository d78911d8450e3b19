/*
 * Disables the button whenever AdfurikunMovieManager reports that a movie can't play, checking on
 * Awake and every frame; interactable is only ever set to false here. Pressing hands off to the
 * scene's AdvertisementBoard.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovieButton : MonoBehaviour
{
    private AdfurikunMovieManager adManager; // 広告マネージャ
    private PresentData rewardData; // プレゼントボックスで表示する時の変数

    void Awake()
    {
        // 広告マネージャを取ってくる
        adManager = AdfurikunMovieManager.instance;

        // 広告が見れない状態だったらボタンがおせないようにする
        if (!adManager.OKToPlayMovie())
        {
            gameObject.GetComponent<Button>().interactable = false;
        }
    }

    void Update()
    {
        // 広告マネージャを取ってくる
        adManager = AdfurikunMovieManager.instance;

        // 広告が見れない状態だったらボタンがおせないようにする
        if (!adManager.OKToPlayMovie())
        {
            gameObject.GetComponent<Button>().interactable = false;
        }
    }

    public void PushButton()
    {
        FindObjectOfType<AdvertisementBoard>().PushAdvertisement();
    }
}
