// Stand-in for the Unity IAP store: it sets up at once and answers every purchase unpaid, unless a
// test's own call has made it pay the next one. No real billing service.
namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type) => this;
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public static class UnityPurchasing
    {
        internal static bool paysNext;

        /// <summary>For tests only: the next purchase is answered as paid.</summary>
        public static void PayNextPurchaseForTest() => paysNext = true;

        /// <summary>
        /// Unity IAP reports initialization later through the listener, and it can fail. This stub
        /// calls OnInitialized at once, passes a null extension provider and ignores the builder's
        /// products.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) =>
            listener.OnInitialized(new Store { listener = listener }, null);

        class Store : IStoreController
        {
            internal IStoreListener listener;

            public void InitiatePurchase(string productId)
            {
                var product = new Product { definition = new ProductDefinition { id = productId } };
                if (!paysNext)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                paysNext = false;
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }
    }
}
