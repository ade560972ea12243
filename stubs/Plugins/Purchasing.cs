// Unity IAP の代役 (stand-in for Unity IAP, UnityEngine.Purchasing): ストアはつながるが、支払いは
// されない。購入はすべて失敗する。テスト自身が StandInStore.Pays = true にしたときだけ支払われる。
// 本物のストアと同じく、返事は呼んだその場ではなく次のフレームで届く。
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string isoCurrencyCode;
        public decimal localizedPrice;
    }

    public class Product
    {
        public ProductMetadata metadata;
        public string transactionID;
    }

    /// <summary>
    /// ストアからの返事を受け取る側
    /// </summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializeFailed(string error);
        void ProcessPurchase(Product product);
        void OnPurchaseFailed(Product product, string reason);
    }

    public interface IStoreController
    {
        Product WithID(string productId);
        void InitiatePurchase(string productId, string payload);
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// ストアに接続する
        /// </summary>
        public static void Initialize(IStoreListener listener)
        {
            StoreReply.Next(() => listener.OnInitialized(new StandInStore(listener)));
        }
    }

    /// <summary>
    /// 代役のストア。価格表は持たないので、商品は円建て 0 円として扱う。
    /// </summary>
    public class StandInStore : IStoreController
    {
        /// <summary>
        /// true のときだけ支払われる (テストだけが設定する)
        /// </summary>
        public static bool Pays = false;

        IStoreListener listener;
        Dictionary<string, Product> products = new Dictionary<string, Product>();

        public StandInStore(IStoreListener listener)
        {
            this.listener = listener;
        }

        public Product WithID(string productId)
        {
            if (!products.ContainsKey(productId))
            {
                // Any id gets a product priced 0 in JPY here. The real store returns null for ids
                // that were not configured.
                products[productId] = new Product { metadata = new ProductMetadata { isoCurrencyCode = "JPY" } };
            }
            return products[productId];
        }

        public void InitiatePurchase(string productId, string payload)
        {
            Product product = WithID(productId);
            bool pays = Pays;
            StoreReply.Next(() =>
            {
                if (pays)
                {
                    product.transactionID = Guid.NewGuid().ToString();
                    Debug.Log("Store: paid " + productId + " (" + payload + ")");
                    listener.ProcessPurchase(product);
                }
                else
                {
                    Debug.Log("Store: not paid " + productId + " (" + payload + ")");
                    // Every purchase is declined unless Pays is set. The real store charges the
                    // user and calls ProcessPurchase when the payment succeeds.
                    listener.OnPurchaseFailed(product, "PaymentDeclined");
                }
            });
        }
    }

    /// <summary>
    /// ストアの返事を次のフレームで届ける
    /// </summary>
    class StoreReply : MonoBehaviour
    {
        static StoreReply instance = null;
        List<Action> replies = new List<Action>();

        public static void Next(Action reply)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("StoreReply");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<StoreReply>();
            }
            instance.replies.Add(reply);
        }

        void Update()
        {
            Action[] now = replies.ToArray();
            replies.Clear();
            foreach (Action reply in now)
            {
                reply();
            }
        }
    }
}
