using UnityEngine;

/// <summary>
/// Holds the fixed data of one buyable currency pack. This is its name, which is also used as the
/// store product id, the currency it grants, a price and a product id for each store.
/// </summary>
public class PurchasableCurrencyPack
{
    public PurchasableCurrencyPack(
        string packName,
        int packCount,
        float packPrice,
        string productIdOnGooglePlay,
        string productIdOnAppleStore
        )
    {
        this.name                   = packName;
        this.currencyCount          = packCount;
        this.price                  = packPrice;
        this.productIdOnGooglePlay  = productIdOnGooglePlay;
        this.productIdOnAppleStore  = productIdOnAppleStore;
    }

    public string name { get; private set; }

    public int currencyCount { get; private set; }

    public float price { get; private set; }

    /// <summary>
    /// Store setup in Purchaser maps only this Google Play id.
    /// </summary>
    public string productIdOnGooglePlay { get; private set; }

    public string productIdOnAppleStore { get; private set; }
}
