/*
 * In-app purchases over Unity IAP, on an object of the game scene: offers the store the packs of the IAPConfig
 * resource, raises OnInitializationFinished when the store answers and OnPurchaseSucceed with the pack of each
 * purchase the store completes. A failed purchase grants nothing and is logged.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using VellaDor.Utils;

namespace VellaDor.Service
{
    public class IAPService : MonoBehaviour, IStoreListener
    {
        public static event Action<bool> OnInitializationFinished;
        public static event Action<IAPProduct> OnPurchaseSucceed;

        private IAPConfiguration configuration;

        public IStoreController StoreController { get; private set; }

        void Awake()
        {
            ServiceLocator.Set(this);
        }

        void Start()
        {
            configuration = JsonUtility.FromJson<IAPConfiguration>(Resources.Load<TextAsset>("IAPConfig").text);
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (IAPProduct product in configuration.products)
            {
                builder.AddProduct(product.productID, ProductType.Consumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyProductID(string productID)
        {
            StoreController.InitiatePurchase(productID);
        }

        public void OnInitialized(IStoreController controller)
        {
            StoreController = controller;
            if (OnInitializationFinished != null)
            {
                OnInitializationFinished(true);
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            IAPProduct product = configuration.products.Find(p => p.productID == e.purchasedProduct.definition.id);
            if (OnPurchaseSucceed != null)
            {
                OnPurchaseSucceed(product);
            }
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
        }
    }
}
