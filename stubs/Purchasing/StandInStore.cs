// Stand-in for the app store behind Unity IAP. It initialises at once with the products the game
// added, taking each one's localized price and description from catalogue.json next to the
// assembly (Purchasing/catalogue.json under AppContext.BaseDirectory); a product missing from it
// is not available to purchase. Nothing is ever paid: every purchase ends in
// OnPurchaseFailed(product, PaymentDeclined) and a restore reports false. The only way to get a
// paid purchase is a test calling MarkNextPurchasePaid. Each action is printed with "[store]".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public static class StandInStore
    {
        static readonly Dictionary<string, int> paidPurchases = new Dictionary<string, int>();

        /// <summary>
        /// Only for tests: the next purchase of productId is paid, so it reaches the listener's
        /// ProcessPurchase instead of failing. Each call pays for one purchase.
        /// </summary>
        public static void MarkNextPurchasePaid(string productId)
        {
            lock (paidPurchases)
            {
                int count;
                paidPurchases.TryGetValue(productId, out count);
                paidPurchases[productId] = count + 1;
            }
        }

        static bool TakePaidPurchase(string productId)
        {
            lock (paidPurchases)
            {
                int count;
                if (!paidPurchases.TryGetValue(productId, out count) || count == 0)
                {
                    return false;
                }
                paidPurchases[productId] = count - 1;
                return true;
            }
        }

        internal static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Dictionary<string, ProductMetadata> catalogue = ReadCatalogue();
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.products)
            {
                ProductMetadata metadata;
                bool listed = catalogue.TryGetValue(definition.id, out metadata);
                if (!listed)
                {
                    Console.WriteLine("[store] product " + definition.id + " is not in the catalogue: not for sale");
                    metadata = new ProductMetadata(string.Empty, string.Empty);
                }
                products.Add(new Product(definition, metadata, listed));
            }

            if (!products.Exists(p => p.availableToPurchase))
            {
                Console.WriteLine("[store] initialisation failed: no products available");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Console.WriteLine("[store] initialised with " + products.Count + " products");
            Store store = new Store(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }

        static Dictionary<string, ProductMetadata> ReadCatalogue()
        {
            Dictionary<string, ProductMetadata> catalogue = new Dictionary<string, ProductMetadata>();
            string path = Path.Combine(AppContext.BaseDirectory, "Purchasing", "catalogue.json");
            if (!File.Exists(path))
            {
                Console.WriteLine("[store] catalogue not found at " + path);
                return catalogue;
            }
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty entry in document.RootElement.EnumerateObject())
                {
                    catalogue[entry.Name] = new ProductMetadata(
                        entry.Value.GetProperty("localizedPriceString").GetString(),
                        entry.Value.GetProperty("localizedDescription").GetString());
                }
            }
            return catalogue;
        }

        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            /// <summary>The store answers on a later step of the frame, after the caller has returned, as a
            /// real store answers a purchase some time after it is asked.</summary>
            public void InitiatePurchase(Product product)
            {
                Engine.After(null, 0f, () => AnswerPurchase(product));
            }

            void AnswerPurchase(Product product)
            {
                string id = product.definition.id;
                if (!product.availableToPurchase)
                {
                    Console.WriteLine("[store] purchase of " + id + " refused: not for sale");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                }
                else if (TakePaidPurchase(id))
                {
                    Console.WriteLine("[store] purchase of " + id + " paid (marked by a test)");
                    PurchaseProcessingResult result = listener.ProcessPurchase(new PurchaseEventArgs(product));
                    Console.WriteLine("[store] purchase of " + id + " processed: " + result);
                }
                else
                {
                    Console.WriteLine("[store] purchase of " + id + " (" + product.metadata.localizedPriceString + ") refused: not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                Console.WriteLine("[store] restore refused: nothing has been paid");
                callback?.Invoke(false);
            }
        }
    }
}
