// Stand-in for UnityEngine.Purchasing's UnityPurchasing and the store behind it, which answers at the end of the frame: it lists the products, and every purchase fails unpaid unless a test calls SetPaysForTests.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        private static bool _pays;

        internal static void SetPaysForTests(bool pays)
        {
            _pays = pays;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.products)
            {
                products.Add(new Product(definition));
            }
            EngineHost._nextFrame.Add(() =>
            {
                if (products.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                listener.OnInitialized(new StoreController(listener, new ProductCollection(products.ToArray())), new ExtensionProvider());
            });
        }

        private class ExtensionProvider : IExtensionProvider
        {
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener _listener;

            public ProductCollection products { get; private set; }

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                _listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(Product product)
            {
                bool pays = _pays;
                EngineHost._nextFrame.Add(() =>
                {
                    if (pays)
                    {
                        // The returned result is ignored here; Unity keeps a Pending purchase open
                        // until it is confirmed.
                        _listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else
                    {
                        _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    }
                });
            }
        }
    }
}
