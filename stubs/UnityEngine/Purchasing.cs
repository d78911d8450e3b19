// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that is not rebuilt here.
// The store answers every purchase unpaid (OnPurchaseFailed); only a test's own call of
// StandInStore.PayNextPurchase makes the next one pay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, string store) { ids[store] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public interface IPurchasingModule { }
    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;
    }
    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }
    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product[] all { get { return list.ToArray(); } }
        public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        /// <summary>
        /// The modules are ignored in this stub, while in Unity the module chooses the store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] others) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string sid = id;
            // Only a GooglePlay entry becomes the store-specific id, on any platform. Unity takes
            // the entry for the store in use.
            foreach (var p in storeIDs) if (p.Key == GooglePlay.Name) sid = p.Value;
            products.Add(new ProductDefinition { id = id, storeSpecificId = sid, type = type });
            return this;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
    }

    public interface IExtensionProvider { }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    /// <summary>The stand-in store: a purchase is answered unpaid unless a test has called PayNextPurchase.</summary>
    public class StandInStore : IStoreController, IExtensionProvider
    {
        static bool payNext;
        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void PayNextPurchase() { payNext = true; }
        readonly IStoreListener listener;
        readonly ProductCollection collection = new ProductCollection();
        internal StandInStore(IStoreListener listener, ConfigurationBuilder builder)
        {
            this.listener = listener;
            foreach (var d in builder.products) collection.list.Add(new Product { definition = d });
        }
        public ProductCollection products { get { return collection; } }
        public void InitiatePurchase(Product product)
        {
            // ProcessPurchase's result is ignored here, so Pending never holds a purchase open as
            // it does in Unity.
            if (payNext) { payNext = false; listener.ProcessPurchase(new PurchaseEventArgs(product)); }
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder);
            // Initialization completes inside this call and never fails. Unity answers later and
            // may call OnInitializeFailed.
            listener.OnInitialized(store, store);
        }
    }
}
