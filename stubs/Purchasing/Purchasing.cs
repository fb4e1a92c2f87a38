// Stand-in for Unity IAP (UnityEngine.Purchasing, UnityEngine.Purchasing.Extension): a billing
// service that initializes with the builder's products and declines every purchase as unpaid,
// unless a test's own call to UnityPurchasing.ApproveNextPayment approved the next one.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    // What ConfigurationBuilder.Instance is given: the stores to sell through.
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    // A product's ids per store: new IDs { { "name", GooglePlay.Name } }.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                byStore[store] = id;
            }
        }

        internal string For(string store)
        {
            string id;
            return byStore.TryGetValue(store, out id) ? id : null;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return byStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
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
        public bool availableToPurchase;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            // The module is ignored and each call gives a fresh builder; in Unity IAP the module
            // decides which stores the builder sets up.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Only the GooglePlay id is kept, whatever the platform, falling back to the product
            // id; Unity IAP uses the id of the store actually in use.
            string storeId = storeIDs != null ? storeIDs.For(GooglePlay.Name) : null;
            products.Add(new ProductDefinition { id = id, storeSpecificId = storeId ?? id, type = type });
            return this;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> products = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (ProductDefinition definition in definitions)
            {
                // Every product is marked purchasable at once; Unity IAP sets this from what the
                // store reports for the product.
                products.Add(new Product { definition = definition, availableToPurchase = true });
            }
        }

        public Product WithID(string id)
        {
            foreach (Product product in products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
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
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        static bool paymentApproved;

        // Test hook: the next purchase (only that one) is paid and handed to ProcessPurchase.
        public static void ApproveNextPayment()
        {
            paymentApproved = true;
        }

        // Test hook: withdraws an approval not yet used.
        public static void Reset()
        {
            paymentApproved = false;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized is called before Initialize returns, and OnInitializeFailed is never
            // called; Unity IAP reports back later, once the store has answered.
            listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
        }

        // Takes the approval, if any: true once per ApproveNextPayment.
        internal static bool TakeApproval()
        {
            bool approved = paymentApproved;
            paymentApproved = false;
            return approved;
        }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;
            readonly ProductCollection collection;

            public StoreController(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
            {
                this.listener = listener;
                collection = new ProductCollection(definitions);
            }

            public ProductCollection products
            {
                get
                {
                    return collection;
                }
            }

            public void InitiatePurchase(Product product)
            {
                if (TakeApproval())
                {
                    // What ProcessPurchase returns is ignored here; Unity IAP keeps a purchase
                    // whose result is Pending until it is confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }

        class AppleExtensions : IAppleExtensions
        {
        }

        class ExtensionProvider : IExtensionProvider
        {
            public T GetExtension<T>() where T : IStoreExtension
            {
                object extension = new AppleExtensions();
                return extension is T ? (T)extension : default(T);
            }
        }
    }
}
