/*
 * Mediates the upgrade button, which opens the shop popup on its gas view when the game is in
 * Normal and switches the state to Upgrade. It also animates the button while a shop category has
 * an item whose GetState returns true. Gas, survivor and diamond update events each re-check one
 * category; a room unlock re-checks all three. Each result is stored in a per-category flag, and
 * the animation stops only once all three flags are false.
 */
using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using VellaDor.Zombie;

namespace VellaDor.Zombie.UI
{
    public class UIUpgradeMediator : EventMediator
    {
        [Inject]
        public UIUpgradeView view { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IGlobalGameState state { get; set; }

        public override void OnRegister()
        {
            view.upgradeItem.OnClick += OnClick;
            dispatcher.AddListener(GameEvent.UpdateGas, OnUpdateGas);
            dispatcher.AddListener(GameEvent.UpdateSurvivor, OnUpdateSurvivor);
            dispatcher.AddListener(GameEvent.UpdateDiamond, OnUpdateDiamond);
            
            // A room unlock re-runs all three category checks.
            dispatcher.AddListener(GameEvent.UnlockRoomSuccess, OnUpdateGas);
            dispatcher.AddListener(GameEvent.UnlockRoomSuccess, OnUpdateSurvivor);
            dispatcher.AddListener(GameEvent.UnlockRoomSuccess, OnUpdateDiamond);
        }

        void OnUpdateGas()
        {
            StartCoroutine(CheckAvaiableItemToBuy(PaymentType.Gas));
        }

        IEnumerator CheckAvaiableItemToBuy(PaymentType paymentType)
        {
            // The check is deferred to the end of the current frame. Each event starts its own
            // coroutine, so several events in one frame each run a check.
            yield return new WaitForEndOfFrame();

            switch (paymentType)
            {
                case PaymentType.Gas:
                    // Find returns null when no element's GetState is true, including when the
                    // list is empty.
                    UIItemElementView gasEl = ServiceLocator.Get<UIShopMediator>().gasItemViewCollection.Find(e => e.GetState() == true);
                    if (gasEl != null)
                    {
                        gasShop = true;
                        view.ShowAnimation(true);
                    }
                    else
                    {
                        gasShop = false;
                        DisableAnimation();
                    }
                    break;

                case PaymentType.Survivor:
                    UIItemElementView survivorEl = ServiceLocator.Get<UIShopMediator>().survivorItemViewCollection.Find(e => e.GetState() == true);
                    if (survivorEl != null)
                    {
                        survivorShop = true;
                        view.ShowAnimation(true);
                    }
                    else
                    {
                        survivorShop = false;
                        DisableAnimation();
                    }
                    break;
                    
                case PaymentType.Diamond:
                    UIItemElementView diamondEl = ServiceLocator.Get<UIShopMediator>().diamondItemViewCollection.Find(e => e.GetState() == true);
                    TutorialController tutorialController = ServiceLocator.Get<TutorialController>();
                    // Diamond items count only once the tutorial index reaches 7; before that
                    // diamondShop stays false.
                    if (diamondEl != null && tutorialController.currentIndex >= 7)
                    {
                        diamondShop = true;
                        view.ShowAnimation(true);
                    }
                    else
                    {
                        diamondShop = false;
                        DisableAnimation();
                    }
                    break;

                default:
                    break;
            }
        }
		
        /// <summary>
        /// Every flag starts false and keeps its category's last result. Example: with gasShop
        /// true, a survivor check that finds nothing leaves the animation running.
        /// </summary>
        private bool gasShop ;
        private bool survivorShop ;
        private bool diamondShop ;
        private void DisableAnimation()
        {
            if (!gasShop && !survivorShop && !diamondShop)
                view.ShowAnimation(false);
        }
        
        
        private void ShowAnim()
        {
            view.ShowAnimation(true);
        }

        void OnUpdateDiamond()
        {
            StartCoroutine(CheckAvaiableItemToBuy(PaymentType.Diamond));
        }

        void OnUpdateSurvivor()
        {
            // With an empty survivor collection the check is skipped and survivorShop keeps its
            // previous value.
            if(ServiceLocator.Get<UIShopMediator>().survivorItemViewCollection.Count > 0)
            {
                StartCoroutine(CheckAvaiableItemToBuy(PaymentType.Survivor));
            }
        }
        
        void Start()
        {
            ServiceLocator.Get<ButtonController>().AddState(ButtonState.Upgrade, view);
            view.IsEnable = ServiceLocator.Get<Model.ButtonEnableData>().upgradeButton;
            view.clickSignal = new ButtonClickSignal();
            if (view.IsEnable == true)
            {
                view.Appear(true);
            }
            else
            {
                view.Appear(false);
            }
        }

        void OnClick()
        {
            // A disabled button ignores clicks.
            if (!view.IsEnable) return;
            if (state.currentState == GameState.Normal)
            {
                // Opening the shop stops the animation but leaves the flags as they are, so the
                // next update event can restart it.
                view.ShowAnimation(false);
                ServiceLocator.Get<ShopViewToggleGroup>().ActiveGasView();
                popupController.Open(GamePopup.Shop);// Change UI GAS view to SHOP view
                ServiceLocator.Get<ButtonController>().OpenAllButton();
                state.currentState = GameState.Upgrade;
                dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
            }
            // The signal is dispatched on every enabled click, including when the state is not
            // Normal.
            view.clickSignal.Dispatch();
        }
    }
}
