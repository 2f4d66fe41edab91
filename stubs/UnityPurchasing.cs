// Stand-in for Unity In-App Purchasing (UnityEngine.Purchasing): billing, not rebuilt. The store
// answers every purchase unpaid (failed); only a test's own call to AnswerPaid makes it answer paid.
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete }

    public class Product
    {
        public readonly string id;
        public readonly ProductType type;

        public Product(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(Product product);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        static bool paid;

        /// <summary>
        /// For tests only: from now on the store answers purchases paid.
        /// </summary>
        public static void AnswerPaid(bool value)
        {
            paid = value;
        }

        public static void Initialize(IStoreListener listener, params Product[] products)
        {
            listener.OnInitialized(new Store { listener = listener, products = products });
        }

        class Store : IStoreController
        {
            public IStoreListener listener;
            public Product[] products;

            public void InitiatePurchase(string productId)
            {
                Product product = products.First(p => p.id == productId);
                Debug.Log("Store: purchase of " + productId + (paid ? " paid" : " not paid"));
                if (paid)
                {
                    listener.ProcessPurchase(product);
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
