/*
 * Drives the confirmation popup shown before survivors are spent on an item. It registers itself
 * with the popup controller and fills two labels: the survivor profit bonus now, and the bonus
 * after the purchase. On Yes it closes itself and dispatches the purchase signal. itemdata must be
 * assigned before Open, because Open reads its BigPrice.
 */
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;

public class SpendSurvivorConfirmMediator : EventMediator, VellaDor.Zombie.UI.IPopupView
{
    [Inject]
    public SpendSurvivorConfirmView view { get; set; }

    [Inject]
    public VellaDor.Zombie.UI.IPopupController popupController { get; set; }

    [Inject]
    public VellaDor.Zombie.IGlobalGameState gameState { get; set; }

    [Inject]
    public BuyItemSignal buyItemSignal { get; set; }

    [Inject]
    public VellaDor.Zombie.IPlayerData playerData { get; set; }

    
    public ItemData itemdata;
    
    public override void OnRegister()
    {
        popupController.PopupDict.Add(GamePopup.SpendSurvivorConfirm, this);
        view.btnNo.OnClick += No;
        view.btnYes.OnClick += Yes;
        // Starts hidden; Open activates it again.
        gameObject.SetActive(false);

        ServiceLocator.Set(this);
    }

    public void Yes()
    {
        // Closing goes through No, so the previous popup, if there is one, is reopened before the
        // purchase is dispatched.
        No();
        buyItemSignal.Dispatch(itemdata);
    }

    public void No()
    {
        PopupController.CloseWithAnimate(transform);
        if (popupController.previousPopup != null)
        {
            popupController.Open(popupController.previousPopup);
        }
    }

    public void Close()
    {
        PopupController.CloseWithAnimate(transform);
    }

    public void Open()
    {
        gameObject.SetActive(true);

        view.lbCurrentProfit.text =
            ZombieMath.ConvertToWackyString((playerData.Bonus.TotalSurivorProfitBonus*100).RoundSmall(200),2) + "%";
        // The bonus after paying is the survivors left times the per-survivor bonus, as a
        // percentage. For example, 1000 survivors, a price of 200 and a bonus of 0.01 give 800 ×
        // 0.01 × 100 = 800 before rounding and formatting.
        view.lbProfitAfterPurchase.text =ZombieMath.ConvertToWackyString(
                ((playerData.Detail.Survivor - itemdata.BigPrice) *
                 playerData.Bonus.SurvivorProfitBonus*100).RoundSmall(200),2)
   
        + "%";
        PopupController.OpenWithAnimate(transform);
    }

    public GamePopup Name
    {
        get { return GamePopup.SpendSurvivorConfirm; }
    }
}
