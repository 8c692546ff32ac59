/*
 * Connects the app's event dispatcher to Unity Purchasing for a single monthly subscription
 * product. Init starts store initialization and subscribes to the purchase and restore events.
 * Some time later the store calls OnInitialized, which keeps the controller and extension provider
 * and then dispatches the version and price events. Purchase requests go through BuyProductID, and
 * their results come back asynchronously in ProcessPurchase or OnPurchaseFailed, which turn them
 * into success or failure events. Buying and restoring need initialization to have finished first.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.Purchasing;
using calrabex.controller;

namespace calrabex.service
{
    public class PurcshaserService : IPurchaseService, IStoreListener
    {
        private static Action<bool> OnRestorePurchasesContinue;

        private IStoreController m_StoreController;          // The Unity Purchasing system.
        private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
        private IAppleExtensions m_AppleExtensions;

        // A "person" from the service context can listen to dispatched events
        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        /// <summary>
        /// ProcessPurchase matches purchases against this ID with an ordinal, case-sensitive
        /// comparison, so it must equal the catalog ID exactly.
        /// </summary>
        private static class ProductsToSell
        {
            public const string SUBSCRIPTION = "com.calrabex.monthly";
        }

        /// <summary>
        /// Per-store IDs used when the product is registered; here both stores use the same value
        /// as the generic product ID.
        /// </summary>
        private static class StoreIDs
        {
            public const string APPLE = "com.calrabex.monthly";
            public const string GOOGLE = "com.calrabex.monthly";
        }

        #region IPurchaseService
        /// <summary>
        /// Listeners are registered right after initialization starts, which finishes
        /// asynchronously, so a purchase event that arrives before the store is ready ends in a
        /// failure event from BuyProductID.
        /// </summary>
        public void Init()
        {
            InitializePurchasing();
            dispatcher.AddListener(Events.PURCHASE_SUBSCRIPTION, evt => BuySubscription());
            dispatcher.AddListener(Events.RESTORE_SUBSCRIPTION, evt => RestoreSubscription());
        }
        #endregion

        #region IStoreListener
        /// <summary>
        /// The controller and extension provider stored here are what IsInitialized checks, so
        /// every buy and restore path depends on this callback having run.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: PASS");

            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;

            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();

            // Runs only after the fields are set, because both helpers read the catalog through
            // m_StoreController.
            UpdateVersion();
            UpdateProductInfo();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log(string.Concat("PurcshaserService::OnInitializeFailed InitializationFailureReason:", error));
        }

        /// <summary>
        /// Called when a purchase completes.
        /// May be called at any time after OnInitialized().
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Restored transactions are also delivered here, so a successful restore dispatches
            // the same purchased and "pro" events as a new purchase.
            if (String.Equals(args.purchasedProduct.definition.id, ProductsToSell.SUBSCRIPTION, StringComparison.Ordinal))
            {
                Debug.Log(String.Format("PurcshaserService::ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                dispatcher.Dispatch(Events.SUBSCRIPTION_PURCHASED);
                dispatcher.Dispatch(Events.UPDATE_VERSION, "pro");
            }
            else
            {
                Debug.Log(String.Format("PurcshaserService::ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
                dispatcher.Dispatch(Events.SUBSCRIPTION_PURCHASE_FAIL);
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Called when a purchase fails.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log(string.Format("PurcshaserService::OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId,
                failureReason));
            dispatcher.Dispatch(Events.SUBSCRIPTION_PURCHASE_FAIL);
        }
        #endregion

        private void InitializePurchasing()
        {
            // Repeated calls return early once the store controller exists, so the product is
            // registered and initialization requested only once.
            if (IsInitialized())
            {
                return;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // --- Subscription
            builder.AddProduct(ProductsToSell.SUBSCRIPTION, ProductType.Subscription, new IDs
            {
                { StoreIDs.APPLE, AppleAppStore.Name },
                { StoreIDs.GOOGLE, GooglePlay.Name },
            });
            // The store reports back asynchronously on this object, through OnInitialized on
            // success or OnInitializeFailed on failure.
            UnityPurchasing.Initialize(this, builder);
        }

        private void BuySubscription()
        {
            BuyProductID(ProductsToSell.SUBSCRIPTION);
        }


        private void BuyProductID(string productId)
        {
            if (IsInitialized())
            {
                // Fetch the Product reference to this item from the store's catalog
                Product product = m_StoreController.products.WithID(productId);

                // WithID can return null for an ID that is not in the catalog; that case and an
                // unavailable product both end in a failure event instead of a store call.
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(String.Format("PurcshaserService::BuyProductID Purchasing product asychronously: '{0}'", product.definition.id));
                    // Returns without waiting; the outcome arrives later in ProcessPurchase or
                    // OnPurchaseFailed.
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("PurcshaserService::BuyProductID FAIL. Not purchasing product, either is not found or is not available for purchase");
                    dispatcher.Dispatch(Events.SUBSCRIPTION_PURCHASE_FAIL);
                }
            }
            else
            {
                Debug.Log("PurcshaserService::BuyProductID FAIL. Not initialized.");
                dispatcher.Dispatch(Events.SUBSCRIPTION_PURCHASE_FAIL);
            }
        }

        private void RestoreSubscription()
        {
            // Unlike the platform check below, this path only logs and dispatches no restore
            // failure event.
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting for initialization or retrying initialization.
                Debug.Log("PurcshaserService::RestorePurchases FAIL. Not initialized.");
                return;
            }

            // Restore runs only on iOS and macOS players; any other platform gets a restore
            // failure event.
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("PurcshaserService::RestorePurchases started...");

                IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

                // The callback only logs the result; each purchase that is found is delivered
                // separately through ProcessPurchase.
                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases are available to be restored.
                    Debug.Log("PurcshaserService::RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            else
            {
                Debug.Log("PurcshaserService::RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
                dispatcher.Dispatch(Events.SUBSCRIPTION_RESTORE_FAIL);
            }
        }

        private void UpdateVersion()
        {
            Product subscription = m_StoreController.products.WithID(ProductsToSell.SUBSCRIPTION);

            // Only the no-receipt case dispatches anything: a missing product or receipt marks the
            // version "free", and a present receipt leaves the version untouched here.
            if (subscription == null || subscription.receipt == null)
            {
                Debug.Log("PurcshaserService::UpdateVersion no receipt");
                dispatcher.Dispatch(Events.UPDATE_VERSION, "free");
                return;
            }
        }

        /// <summary>
        /// Publishes the store's localized price text for the subscription so listeners can display
        /// it.
        /// </summary>
        private void UpdateProductInfo()
        {
            Product subscription = m_StoreController.products.WithID(ProductsToSell.SUBSCRIPTION);
            string priceStr = subscription.metadata.localizedPriceString;
            dispatcher.Dispatch(Events.PRICE_UPDATED, priceStr);
        }

        private bool IsInitialized()
        {
            // OnInitialized sets both fields together, so if either is null, initialization has
            // not completed.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }


    }
}
