/// <summary>
/// 販売するねこ缶パック(名前はショップのボタンの購入キー)
/// </summary>
public class CurrencyAssets : IPurchasableCurrencyAssets
{
    /// <summary>
    /// Lists three nekokan packs (10, 50 and 100) and reuses each pack's name string as its first
    /// and last two constructor arguments. purchasableCurrencyPack returns this array itself rather
    /// than a copy, so a caller that changes an element changes the list.
    /// </summary>
    private PurchasableCurrencyPack[] packs =
    {
        new PurchasableCurrencyPack("nekokan_10",  10,  120f,  "nekokan_10",  "nekokan_10"),
        new PurchasableCurrencyPack("nekokan_50",  50,  480f,  "nekokan_50",  "nekokan_50"),
        new PurchasableCurrencyPack("nekokan_100", 100, 960f,  "nekokan_100", "nekokan_100"),
    };

    public PurchasableCurrencyPack[] purchasableCurrencyPack { get { return packs; } }
}
