// Stand-in for the Unity IAP store (a billing service): every purchase answers unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    /// <summary>A store module handed to the configuration builder.</summary>
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable,
        UserCancelled,
        PaymentDeclined,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    /// <summary>The only store module there is: the phone's app store.</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    /// <summary>A product's id in each store: filled as <c>new IDs { { storeId, storeName }, ... }</c>.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        // store name -> the product's id in that store
        private readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string id, string storeName)
        {
            ids[storeName] = id;
        }

        internal string IdFor(string storeName)
        {
            string id;
            return ids.TryGetValue(storeName, out id) ? id : null;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeName = IsApplePlatform() ? AppleAppStore.Name : GooglePlay.Name;
            string storeSpecificId = storeIDs != null ? storeIDs.IdFor(storeName) : null;
            if (string.IsNullOrEmpty(storeSpecificId))
            {
                storeSpecificId = id;
            }
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, storeSpecificId, type));
            return this;
        }

        private static bool IsApplePlatform()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer
                || Application.platform == RuntimePlatform.OSXPlayer;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    /// <summary>What the store tells about a product (price and titles are not served here).</summary>
    public class ProductMetadata
    {
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }
        public ProductMetadata metadata { get; private set; }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
            availableToPurchase = true;
            metadata = new ProductMetadata();
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        /// <summary>The product with that id or store-specific id, or null.</summary>
        public Product WithID(string id)
        {
            foreach (Product product in products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            foreach (Product product in products)
            {
                if (product.definition.storeSpecificId == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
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

    public interface IStoreExtension
    {
    }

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

        private static IStoreListener listener;
        private static IStoreController controller;

        /// <summary>Reports the builder's products to the listener at once.</summary>
        public static void Initialize(IStoreListener storeListener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();
            foreach (ProductDefinition definition in builder.products)
            {
                products.Add(new Product(definition));
            }
            listener = storeListener;
            controller = new StoreController(storeListener, new ProductCollection(products));
            storeListener.OnInitialized(controller, new ExtensionProvider());
        }

        /// <summary>For tests: forgets the listener and controller; purchases answer unpaid again.</summary>
        public static void Reset()
        {
            listener = null;
            controller = null;
            testPays = false;
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener storeListener;

            public ProductCollection products { get; private set; }

            public StoreController(IStoreListener storeListener, ProductCollection products)
            {
                this.storeListener = storeListener;
                this.products = products;
            }

            public void InitiatePurchase(Product product)
            {
                if (product == null)
                {
                    return;
                }
                if (testPays)
                {
                    Debug.Log("[store] purchase " + product.definition.storeSpecificId + ": paid");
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
            private readonly AppleExtensions apple = new AppleExtensions();

            public T GetExtension<T>() where T : IStoreExtension
            {
                if (apple is T)
                {
                    return (T)(object)apple;
                }
                return default(T);
            }
        }

        private class AppleExtensions : IAppleExtensions
        {
            /// <summary>No purchases to restore: reports success and nothing more.</summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
}
