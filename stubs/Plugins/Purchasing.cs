// Stand-in for Unity IAP: the store initialises with the configured products and answers every
// purchase as not paid (OnPurchaseFailed), unless a test's own call sets Store.Paid.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IPurchasingModule { }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
    }
    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }
    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }
    public class PurchaseEventArgs { public Product purchasedProduct; }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class IDs : IEnumerable
    {
        internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) byStore[s] = id; }
        public IEnumerator GetEnumerator() => byStore.GetEnumerator();
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIds)
        {
            // This device's store is Google Play.
            products.Add(new ProductDefinition { id = id, type = type, storeSpecificId = storeIds.byStore.TryGetValue(GooglePlay.Name, out string s) ? s : id });
            return this;
        }
    }

    /// <summary>The store of this device. Nothing is ever paid unless a test sets Paid.</summary>
    public class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public static bool Paid;
        readonly IStoreListener listener;
        public ProductCollection products { get; } = new ProductCollection();
        internal Store(IStoreListener listener) { this.listener = listener; }

        public void InitiatePurchase(Product product)
        {
            // The listener is called at once inside this call and its returned result is dropped,
            // whereas Unity IAP answers later and keeps a Pending purchase until it is confirmed.
            if (Paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
        /// <summary>
        /// Any requested extension is this store itself, where Unity IAP hands out the current
        /// store's own extension object.
        /// </summary>
        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
        public void RestoreTransactions(Action<bool> callback) => callback(Paid);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            foreach (ProductDefinition d in builder.products) store.products.all.Add(new Product { definition = d });
            Debug.Log("UnityPurchasing.Initialize: " + string.Join(", ", builder.products.ConvertAll(p => p.id)));
            // Both callbacks run here before Initialize returns, while Unity IAP reports the
            // outcome of initialisation later.
            if (builder.products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else listener.OnInitialized(store, store);
        }
    }
}
