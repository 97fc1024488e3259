// Billing stand-in: a store priced from the host's catalogue; a purchase is unpaid unless a test pays it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static Dictionary<string, string> catalogue = new Dictionary<string, string>();

        internal static bool payNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            payNext = false;
            Store store = new Store(listener);
            foreach (string id in builder.productIds)
            {
                string price;
                store.products.Add(new Product(id, catalogue.TryGetValue(id, out price) ? price : null));
            }
            // Called before Initialize returns, even with no priced products; the real store
            // answers asynchronously and can call OnInitializeFailed.
            listener.OnInitialized(store, store);
        }

        public static void PayNextPurchase()
        {
            payNext = true;
        }
    }

    internal class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener listener;

        public ProductCollection products { get; } = new ProductCollection();

        public Store(IStoreListener listener)
        {
            this.listener = listener;
        }

        public void InitiatePurchase(Product product)
        {
            if (UnityPurchasing.payNext)
            {
                UnityPurchasing.payNext = false;
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public T GetExtension<T>() where T : class
        {
            return this as T;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Always reports failure at once, restoring nothing, whereas the real call reports
            // whether the restore succeeded.
            callback(false);
        }
    }
}
