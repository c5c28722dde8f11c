/*
 * Mediates one shop item row: a click routes the item to the right purchase path, and a multiplier
 * label is kept up to date. OnRegister wires the button, fills the label once and listens for
 * PermamentProfitBonus events on the SignalManager's dispatcher. OnRemove removes that listener
 * again.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class UIItemElementMediator : EventMediator
    {
        [Inject]
        public UIItemElementView view { get; set; }

        [Inject]
        public BuyItemSignal buyItemSignal { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }
        [Inject]
        public IGlobalGameState gameState { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            view.btnBuyItem.OnClick += OnClick;
            CurrentMultiplier();
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.PermamentProfitBonus, CurrentMultiplier);
        }

        public override void OnRemove()
        {
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.PermamentProfitBonus, CurrentMultiplier);
        }

        private void OnClick()
        {
            // Survivor-collection items go to the shop's confirmation popup. Survivor-priced items
            // costing at least 30 percent of the player's survivors go to the spend confirmation,
            // and every other item is bought at once. With 1000 survivors, a price of 300 asks for
            // confirmation and 299 does not.
            if (view.itemData.ItemType == Model.ItemType.CollectSurvivorWithoutRestart)
            {
                ServiceLocator.Get<UIShopMediator>().shopView.survivorConfirm.Open(view.itemData);
            }
            else
            if (view.itemData.paymentType == PaymentType.Survivor && view.itemData.BigPrice >= playerModel.Detail.Survivor * 0.3f)
            {
                // Hands the item to the confirmation mediator before its popup is opened.
                ServiceLocator.Get<SpendSurvivorConfirmMediator>().itemdata = view.itemData;
                popupController.Open(GamePopup.SpendSurvivorConfirm);
            }
            else
            {
                buyItemSignal.Dispatch(view.itemData);
            }
        }

        public void CurrentMultiplier()
        {
            // Only the item whose description matches this exact text shows the label, filled with
            // the current permanent profit bonus; every other item hides it.
            if (view.itemData.Description == "Permanent profit x3")
            {
                view.lbCurrentMultiplier.gameObject.SetActive(true);
                view.lbCurrentMultiplier.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_UPGRADEITEM_MULTIPLIE"), ServiceLocator.Get<SignalManager>().playerData.Bonus.PermamentProfitBonus);
            }
            else
            {
                view.lbCurrentMultiplier.gameObject.SetActive(false);
            }
        }
    }
}
