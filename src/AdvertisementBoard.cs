/*
 * Handles the two buttons of an advertisement board. The ad button plays a movie through
 * AdfurikunMovieManager and closes the board, and the back button only closes it.
 */
using UnityEngine;

public class AdvertisementBoard : MonoBehaviour {

    public AdvertisementBoard()
    {

    }

    public void PushAdvertisement()
    {
        AdfurikunMovieManager manager = AdfurikunMovieManager.instance;
        // Does nothing when no PurchasableCurrencyManager exists. The board is destroyed only when
        // OKToPlayMovie allows a movie, so a refused request leaves it open.
        if (PurchasableCurrencyManager.instance == null) { return; }
        if (manager.OKToPlayMovie())
        {
            manager.PushAdsense();
            Destroy(this.gameObject);
        }
    }

    public void PushBack()
    {
        Destroy(this.gameObject);
    }
}
