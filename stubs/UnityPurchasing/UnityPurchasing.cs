// Stand-in for Unity IAP: a store that knows the products it is given and answers unpaid, so every purchase fails
// (declined). It has no price list, so its products carry no metadata.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }

        /// <summary>
        /// The type argument is dropped here, where Unity IAP keeps it as the definition's type.
        /// </summary>
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
        }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; private set; }
        public string isoCurrencyCode { get; private set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        public ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return System.Array.Find(all, p => p.definition.id == id);
        }

        public Product WithStoreSpecificID(string id)
        {
            return System.Array.Find(all, p => p.definition.storeSpecificId == id);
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

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        /// <summary>
        /// The module argument is ignored in this stub, where Unity IAP uses it to supply the store
        /// the builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("Store: " + builder.products.Count + " products on sale");
            // Unity IAP calls OnInitialized later, once the store has answered, and may report a
            // failure instead; this stub calls it before Initialize returns and never fails.
            listener.OnInitialized(new Store(listener, new ProductCollection(builder.products.ToArray())));
        }

        private class Store : IStoreController
        {
            private readonly IStoreListener listener;

            public ProductCollection products { get; private set; }

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                if (product == null)
                {
                    listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                Debug.Log("Store: no payment for " + productId + " (unpaid)");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
