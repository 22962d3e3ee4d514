// Stand-in for Unity IAP: a store that answers on a later frame and is never paid unless a test completes a purchase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        static IStoreListener listener;
        static StoreController controller;

        public static void Initialize(IStoreListener storeListener, ConfigurationBuilder builder)
        {
            listener = storeListener;
            controller = new StoreController(builder.products);
            Ready(storeListener, controller, builder);
        }

        // Like the store, it waits for the internet rather than failing without it.
        static void Ready(IStoreListener current, StoreController store, ConfigurationBuilder builder)
        {
            StoreStandIn.Later(() =>
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    Ready(current, store, builder);
                    return;
                }
                Console.WriteLine("[Store] ready: " + string.Join(", ", builder.products.ConvertAll(p => p.definition.id + " " + p.metadata.localizedPrice + " " + p.metadata.isoCurrencyCode)));
                current.OnInitialized(store, store);
            });
        }

        public static void CompletePurchase(string productId)
        {
            Console.WriteLine("[Store] purchase of " + productId + ": paid");
            listener.ProcessPurchase(new PurchaseEventArgs(controller.products.WithID(productId)));
        }

        class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public ProductCollection products { get; }

            public StoreController(List<Product> all)
            {
                products = new ProductCollection(all);
            }

            public void InitiatePurchase(Product product)
            {
                IStoreListener current = listener;
                Console.WriteLine("[Store] purchase of " + product.definition.id + ": not paid");
                // The reason is always PaymentDeclined, while Unity passes on the store's actual
                // reason.
                StoreStandIn.Later(() => current.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                Console.WriteLine("[Store] restore: nothing to restore");
                // Restore reports success at once and replays no purchases. Unity's Apple
                // extension asks the App Store and calls ProcessPurchase for each restored item.
                callback(true);
            }
        }

        class StoreStandIn : MonoBehaviour
        {
            Action action;
            bool due;

            public static void Later(Action action)
            {
                new GameObject("StoreStandIn").AddComponent<StoreStandIn>().action = action;
            }

            void Update()
            {
                if (due)
                {
                    Destroy(gameObject);
                    action();
                }
            }

            void LateUpdate()
            {
                due = true;
            }
        }
    }
}
