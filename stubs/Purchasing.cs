// Stand-in for the Unity IAP store (a billing service): every purchase answers unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    /// <summary>A store module handed to the configuration builder.</summary>
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class AppleAppStore { public const string Name = "AppleAppStore"; }

    public class GooglePlay { public const string Name = "GooglePlay"; }

    /// <summary>The only store module there is: the phone's app store.</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    /// <summary>A product's id in each store: filled as <c>new IDs { { storeId, storeName }, ... }</c>.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        // store name -> the product's id in that store
        private readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string id, string storeName) => ids[storeName] = id;
        internal string IdFor(string storeName) => ids.TryGetValue(storeName, out var id) ? id : null;

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // OSX players use the AppleAppStore id here, whereas Unity IAP names the Mac store
            // separately as MacAppStore.
            bool apple = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer;
            string storeName = apple ? AppleAppStore.Name : GooglePlay.Name;
            string storeSpecificId = storeIDs != null ? storeIDs.IdFor(storeName) : null;
            if (string.IsNullOrEmpty(storeSpecificId))
            {
                storeSpecificId = id;
            }
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, storeSpecificId, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public readonly string id, storeSpecificId;
        public readonly ProductType type;

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    /// <summary>What the store tells about a product (price and titles are not served here).</summary>
    public class ProductMetadata { }

    public class Product
    {
        public readonly ProductDefinition definition;
        /// <summary>
        /// Always true here, while Unity IAP sets it from what the store reports for the product.
        /// </summary>
        public readonly bool availableToPurchase = true;
        public readonly ProductMetadata metadata = new ProductMetadata();

        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> products = new List<Product>();

        /// <summary>The product with that id or store-specific id, or null.</summary>
        public Product WithID(string id) =>
            products.Find(p => p.definition.id == id) ?? products.Find(p => p.definition.storeSpecificId == id);
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        /// <summary>Test switch: when true, purchases are paid (ProcessPurchase) instead of declined.
        /// Only tests set it; Reset() clears it.</summary>
        public static bool testPays = false;

        /// <summary>Reports the builder's products to the listener at once.</summary>
        public static void Initialize(IStoreListener storeListener, ConfigurationBuilder builder)
        {
            var controller = new StoreController { storeListener = storeListener };
            foreach (ProductDefinition definition in builder.products)
            {
                controller.products.products.Add(new Product(definition));
            }
            storeListener.OnInitialized(controller, new ExtensionProvider());
        }

        /// <summary>Purchases answer unpaid again (the engine's reset calls it).</summary>
        public static void Reset() => testPays = false;

        private class StoreController : IStoreController
        {
            internal IStoreListener storeListener;

            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product)
            {
                if (product == null)
                {
                    return;
                }
                if (testPays)
                {
                    Debug.Log("[store] purchase " + product.definition.storeSpecificId + ": paid");
                    // The returned result is ignored, so Pending holds nothing back, while Unity
                    // IAP keeps a pending purchase until ConfirmPendingPurchase.
                    storeListener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Debug.Log("[store] purchase " + product.definition.storeSpecificId + ": declined");
                    storeListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }

        private class ExtensionProvider : IExtensionProvider
        {
            /// <summary>
            /// Any extension other than the Apple one comes back as default, null for interfaces,
            /// on every platform; Unity IAP gives the extensions of the active store.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension => new AppleExtensions() is T t ? t : default(T);
        }

        private class AppleExtensions : IAppleExtensions
        {
            /// <summary>No purchases to restore: reports success and nothing more.</summary>
            public void RestoreTransactions(Action<bool> callback) => callback?.Invoke(true);
        }
    }
}
