// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that is not rebuilt. It
// answers unpaid: every purchase fails as declined. Only a test's own call to StoreStandIn.Pays
// makes it pay; no start, setting, command or scene sets it.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { NoProductsAvailable }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products[id] = new Product { definition = new ProductDefinition { id = id, type = type } };
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized is called at once and with null extensions. Unity IAP answers later,
            // once the store replies, and passes a real extension provider.
            listener.OnInitialized(new StoreStandIn(listener, builder.products), null);
        }
    }

    public class StoreStandIn : IStoreController
    {
        readonly IStoreListener listener;
        readonly Dictionary<string, Product> products;

        internal StoreStandIn(IStoreListener listener, Dictionary<string, Product> products)
        {
            this.listener = listener;
            this.products = products;
        }

        // For tests alone.
        public static bool Pays { get; set; }

        public void InitiatePurchase(string productId)
        {
            // An id that was never added throws KeyNotFoundException here. Unity IAP reports such
            // a purchase as failed instead.
            Product product = products[productId];
            if (Pays)
            {
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                return;
            }
            System.Console.WriteLine("store: payment for " + productId + " declined");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
