/*
 * Wraps Unity IAP for consumable currency packs. Initialize registers one product per pack, using
 * the pack name as id with its Google Play product id, and UnityPurchasing later calls
 * OnInitialized or OnInitializeFailed. Buy is allowed only after initialization and while no other
 * purchase is pending; it sets the pending flag and starts the store purchase. The store then
 * calls ProcessPurchase or OnPurchaseFailed, and each of these clears the flag and passes the
 * product id to the matching callback.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : IStoreListener
{
    /// <summary>
    /// Both stay null until OnInitialized. isInitialized checks them, and allProducts and
    /// GetProduct need them set.
    /// </summary>
    private IStoreController storeController;
    private IExtensionProvider extensionProvider;

    private IPurchasableCurrencyAssets currencyAssets;

    public Purchaser(IPurchasableCurrencyAssets currencyAssets)
    {
        this.currencyAssets = currencyAssets;

        isPurchaseProgress = false;
        callbackOnPurchaseSucceeded = null;
        callbackOnPurchaseFailed = null;
	}

    /// <summary>
    /// Both start null; callers such as PurchasableCurrencyManager add handlers with +=.
    /// </summary>
    public Action<string> callbackOnPurchaseSucceeded { get; set; }

    public Action<string> callbackOnPurchaseFailed { get; set; }

    public bool isInitialized
    {
        get
        {
            return storeController != null && extensionProvider != null;
        }
    }

    /// <summary>
    /// Stops a second purchase from starting before the store answers the first.
    /// </summary>
    public bool isPurchaseProgress { get; private set; }

    public Product[] allProducts
    {
        get { return storeController.products.all; }
    }

    public void Initialize()
    {
        //【初期化の重複チェック】
        if (isInitialized) { return; }

		//【アセットから商品を追加する】
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        Debug.Log("アイテムを追加します");

        //【各種通貨パック】
        foreach (PurchasableCurrencyPack currencyPack in this.currencyAssets.purchasableCurrencyPack)
        {
            // The product id is the pack name, and the store-specific id maps it for Google Play.
            builder.AddProduct(currencyPack.name, ProductType.Consumable, new IDs(){
                {currencyPack.productIdOnGooglePlay , GooglePlay.Name}
            });
        }
        // Returns before the store answers. Results arrive through the listener methods below.
        UnityPurchasing.Initialize(this, builder);
    }

    #region IStoreListenerメソッド

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        extensionProvider = extensions;

        Debug.Log("初期化が完了しました");
        foreach (Product product in controller.products.all)
        {
            Debug.Log(product.definition.id + "が登録されています");
        }
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("初期化に失敗しました");
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                Debug.LogError("Billing disable");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                Debug.LogError("No products available for purchase");
                break;
        }
    }

    /// <summary>
    /// Returning Complete tells the store the consumable has been handed out. The success callback
    /// is what credits it.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log(e.purchasedProduct.definition.id + "を購入します");

        if (callbackOnPurchaseSucceeded != null)
        {
            callbackOnPurchaseSucceeded(e.purchasedProduct.definition.id);
        }

        isPurchaseProgress = false;
        return PurchaseProcessingResult.Complete;
    }
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(product.definition.id + "の購入に失敗しました");
        Debug.LogError("error : " + failureReason.ToString());

        if (callbackOnPurchaseFailed != null)
        {
            callbackOnPurchaseFailed(product.definition.id);
        }

        isPurchaseProgress = false;
    }
    #endregion

    //【購入処理】
    public void Buy(string productName)
    {
        try
        {
			//【初期化したかのチェック】
			if (isInitialized == false) { throw new Exception("初期化がされていません"); }

			// A second Buy while one is pending only warns and does not call the failure callback.
			if (isPurchaseProgress == true)
            {
                Debug.LogWarning("購入処理中です");
                return;
            }

            Product product = storeController.products.WithID(productName);

            // A missing or unavailable product becomes an exception, which is caught below and
            // reported as a failure.
            if (product != null && product.availableToPurchase == true)
            {
                isPurchaseProgress = true;
                Debug.Log("購入処理開始");
                storeController.InitiatePurchase(product);
            }
            else
            {
                throw new Exception(productName + "は存在しません");
            }
        }
        catch (Exception e)
        {
            // Errors thrown in Buy, including the uninitialized case, end here and report the
            // requested name as failed.
            Debug.LogError("error : " + e.Message);
            if (callbackOnPurchaseFailed != null)
            {
                callbackOnPurchaseFailed(productName);
            }
        }
    }

    /// <summary>
    /// Valid only after OnInitialized has set the controller.
    /// </summary>
    public Product GetProduct(string productName)
    {
        return storeController.products.WithID(productName);
    }
}
