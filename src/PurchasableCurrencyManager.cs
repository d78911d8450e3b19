/*
 * Holds the player's count of purchasable currency in one persistent instance, loading it from
 * SaveData at start and writing it back after each change. It builds a Purchaser from the currency
 * assets, starts store setup, registers its own success and failure handlers and keeps the packs
 * by name. Buy looks a pack up by name and passes it to the Purchaser. When the store reports
 * success, the pack's currency count is added and saved. Other code can attach more purchase
 * callbacks through the two Add methods.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class PurchasableCurrencyManager : MonoBehaviour
{
    static private PurchasableCurrencyManager _instance = null;
    static public PurchasableCurrencyManager instance { get { return _instance; } }

    public int currencyCount { get; private set; }

    private Purchaser purchaser;

    private const string PURCHASABLE_CURRENCY_KEY = "PurchasableCurrencyKey";
    /// <summary>
    /// Exposes the same save key under another name.
    /// </summary>
    static public string DONYATSUBOU_KEY { get { return PURCHASABLE_CURRENCY_KEY; } }

    private Dictionary<string, PurchasableCurrencyPack> currencyPackDic;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);

            //初期化処理
            {
                // Starts at 0 when nothing has been saved yet.
                currencyCount = SaveData.instance.LoadInt(PURCHASABLE_CURRENCY_KEY, 0);
                Debug.Log(currencyCount + "こ持っています");

                CurrencyAssets currencyAssets = new CurrencyAssets();
                purchaser = new Purchaser(currencyAssets);
				purchaser.Initialize();
                purchaser.callbackOnPurchaseSucceeded += CallbaekOnPurchaseSucceeded;
                purchaser.callbackOnPurchaseFailed += CallbaekOnPurchaseFailed;

                currencyPackDic = new Dictionary<string, PurchasableCurrencyPack>();
                foreach (PurchasableCurrencyPack currencyPack in currencyAssets.purchasableCurrencyPack)
                {
                    // Pack names must be unique, since Dictionary.Add throws on a duplicate key.
                    currencyPackDic.Add(currencyPack.name, currencyPack);
                }
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Buy(string packName)
    {
        PurchasableCurrencyPack packData = null;
        // An unknown pack name is ignored, with no failure callback.
        if (currencyPackDic.TryGetValue(packName, out packData))
        {
            purchaser.Buy(packData.name);
        }
    }

    private void CallbaekOnPurchaseSucceeded(string productName)
    {
        PurchasableCurrencyPack packData = null;
        // The store reports the product id, which matches here because Purchaser registers each
        // pack with its name as id.
        if (currencyPackDic.TryGetValue(productName, out packData))
        {
            AddCurrency(packData.currencyCount);

            //【デバッグ表示】
            Debug.Log(productName + "を購入しました");
        }
    }
    private void CallbaekOnPurchaseFailed(string productName)
    {
        //【デバッグ表示】
        Debug.LogError(productName + "の購入に失敗しました");
    }

    public void AddCurrency(int addCount)
    {
        currencyCount += addCount;
        // Never below zero: for example, 5 plus -8 is stored as 0.
        currencyCount = currencyCount < 0 ? 0 : currencyCount;
        SaveData.instance.Save(PURCHASABLE_CURRENCY_KEY, currencyCount);
    }
    public void SetCurrency(int setCount)
    {
        currencyCount = setCount;
        currencyCount = currencyCount < 0 ? 0 : currencyCount;
        SaveData.instance.Save(PURCHASABLE_CURRENCY_KEY, currencyCount);
        PlayerPrefs.Save();
    }

    public void AddCallbackOnPurchaseSucceded(System.Action<string> callback)
    {
        purchaser.callbackOnPurchaseSucceeded += callback;
    }
    public void AddCallbackOnPurchaseFailed(System.Action<string> callback)
    {
        purchaser.callbackOnPurchaseFailed += callback;
    }

    /// <summary>
    /// True when cost is at most the held count. For example, a cost of 10 with 10 held is enough.
    /// </summary>
    public bool IsNekocanEnough(int cost)
    {
        if (cost <= currencyCount) { return true; }

        return false;
    }
}
