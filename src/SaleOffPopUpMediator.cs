/*
 * Drives a discounted diamond-pack popup. SetData uses a pack index to pick one of six store
 * products and fills the item view with its product ID, fallback price, icon and description keys.
 * When the in-app purchase service reports that initialization finished, the displayed price is
 * replaced by the store's localized price and currency code. Open subscribes to the IAPService
 * game event so that the event closes the popup, and Close unsubscribes again and dispatches
 * BuySaleOff.
 */
using System;
using VellaDor.Service;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using strange.extensions.mediation.impl;
using UnityEngine.Purchasing;

public class SaleOffPopUpMediator : EventMediator, IPopupView
{
    private int salePercent;
    private bool bestValue;
    private int pack;
    /// <summary>
    /// Product IDs indexed by pack; SetData uses the same index into price, so both arrays must
    /// keep the same length and order.
    /// </summary>
    private string [] iapID = new string[] {
        "com.vellador.finalfortress.diamond.saleoff50.bestvalue",
        "com.vellador.finalfortress.diamond.saleoff30.bestvalue",
        "com.vellador.finalfortress.diamond.saleoff20.bestvalue",
        "com.vellador.finalfortress.diamond.saleoff50.popular",
        "com.vellador.finalfortress.diamond.saleoff30.popular",
        "com.vellador.finalfortress.diamond.saleoff20.popular"
    };
    /// <summary>
    /// Fallback price text for each pack, shown until the store supplies a localized price.
    /// </summary>
    private string [] price = new string[] { "9.99$", "13.99$", "15.99$", "4.99$", "6.99$", "7.99$" };
    [Inject]
    public SaleOffPopUpView view { get; set; }

    [Inject]
    public IPopupController popupController { get; set; }
    [Inject]
    public IPlayerData playerData { get; set; }

    public override void OnRegister()
    {
        popupController.PopupDict.Add(GamePopup.SaleOff, this);
        ServiceLocator.Set(this);
        gameObject.SetActive(false);
        IAPService.OnInitializationFinished += OnInitializationFinished;
    }
    void OnBuySuccess()
    {
        popupController.CloseCurrentPopup(true);
    }

    public void Close()
    {
        PopupController.CloseWithAnimate(transform);
        dispatcher.Dispatch(GameEvent.BuySaleOff);
        // Pairs with the AddListener in Open, so repeated open and close cycles do not stack
        // handlers.
        dispatcher.RemoveListener(GameEvent.IAPService, OnBuySuccess);
    }

    public void Open()
    {
        gameObject.SetActive(true);
        PopupController.OpenWithAnimate(transform);
        dispatcher.AddListener(GameEvent.IAPService, OnBuySuccess);
    }
    public GamePopup Name
    {
        get
        {
            return GamePopup.SaleOff;
        }
    }

    /// <summary>
    /// Expects pack in 0..5; any other value throws IndexOutOfRangeException from the array
    /// lookups. For example, SetData(30, false, 4) shows 30 percent, the fifth product at 6.99$,
    /// and the popular tag.
    /// </summary>
    public void SetData(int salePercent, bool bestValue, int pack)
    {
        this.salePercent = salePercent;
        this.bestValue = bestValue;
        this.pack = pack;
        // The localized template receives salePercent as its first format argument.
        view.lbSaleText.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_POPUP_SALEOFF_PERCENT"), salePercent);
        view.item.data.productID = iapID[pack];
        view.item.data.price = price[pack];
        view.item.data.icon = bestValue ? "upgradeIcon_IAP_6000diamonds" : "upgradeIcon_IAP_1500diamonds";
        view.item.data.description = bestValue ? "TID_IAP_4000" : "TID_IAP_1500";
        // Pushes the edited data back through the item's SetData so its labels and icon are
        // refreshed.
        view.item.SetData(view.item.data);
        view.item.tagValue.SetSprite(bestValue ? "tag_bestValue" : "tag_popular");
    }

    private void OnInitializationFinished(bool success)
    {
        // Skips the refresh when initialization failed or there is no store controller, leaving
        // the fallback price from SetData on screen.
        if (ServiceLocator.Get<IAPService>().StoreController == null || !success)
        {
            return;
        }
        // Looks up the product ID that SetData stored, so the popup must be configured before
        // initialization finishes for the matching price to be shown.
        Product product = ServiceLocator.Get<IAPService>().StoreController.products.WithStoreSpecificID(view.item.data.productID);
        try
        {
            // Formats the price with at most two decimals, so 4.5 becomes "4.5" followed directly
            // by the ISO currency code. A null product throws here, and the catch keeps the
            // previous price.
            view.item.data.price = product.metadata.localizedPrice.ToString("0.##") + product.metadata.isoCurrencyCode.ToString();
            view.item.SetPrice(view.item.data.price);
        }
        catch (Exception)
        {
            // Do nothing
        }
    }
}
