/*
 * Runs the popup that offers coffee time in three ways: free on first use, paid with diamonds, or
 * in exchange for watching a video ad. It registers itself in ServiceLocator and in the popup
 * controller's dictionary under CoffeeTimeStart. It shows the ready panel or the cooling-down
 * panel depending on playerData.Detail.MakingCoffeeTimeCountDown. The free and diamond paths close
 * the popup and fire the coffee time effect and coffeeTimeSignal directly. The cooldown value is
 * decremented by CoffeeTimeMediator and is only read here.
 */
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;
using TMPro;
using VellaDor.Zombie.Service;
using VellaDor.Big;
using I2.Loc;
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using System.Collections;
using System;
using UnityEngine;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.UI
{
    public class CoffeeTimeStartPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public CoffeeTimeStartPopupView view { get; set; }
        [Inject]
        public IPopupController popupController { get; set; }
        [Inject]
        public IPlayerData playerData { get; set; }
        [Inject]
        public IAdMediation adService { get; set; }

        public TimeSpan _countDownTime;
        public bool isActivating;
        private bool mIsRunCountDown = false;

        public override void OnRegister()
        {
            ServiceLocator.Set<CoffeeTimeStartPopupMediator> (this);
            mIsRunCountDown = false;

            popupController.PopupDict.Add(GamePopup.CoffeeTimeStart, this);
            view.btnActivate.OnClick += OnClickActivateButton;
            view.btnRefillWithDiamond.OnClick += OnClickRefillWithDiamondButton;
            view.btnFreeCoffeeTime.OnClick += View_btnFreeCoffeeTime_OnClick;
            gameObject.SetActive(false);

            // CoffeTimeReady is dispatched when the cooldown routine in CoffeeTimeMediator ends,
            // and it switches this popup to the ready panel.
            dispatcher.AddListener (GameEvent.CoffeTimeReady, OnCoffeeTimeReady);
            dispatcher.AddListener (GameEvent.LoadDataSuccess, delegate () {
                if (playerData.Detail.MakingCoffeeTimeCountDown >= 1) {
                    view.ShowCoffeeTimeReady (false);
                } else {
                    view.ShowCoffeeTimeReady ();
                }
            });
        }

        void OnCoffeeTimeReady ()
        {
            view.ShowCoffeeTimeReady ();
        }

        /// <summary>
        /// Free path. Open shows this button only while no coffee time has been used yet, and it
        /// activates without any cost check.
        /// </summary>
        void View_btnFreeCoffeeTime_OnClick ()
        {
            popupController.CloseCurrentPopup (true);

            ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeActivated();
            ServiceLocator.Get<SignalManager>().coffeeTimeSignal.Dispatch();
        }

        /// <summary>
        /// A balance up to 0.1 below the price still counts as enough: with a price of 10, a
        /// balance of 9.95 gives 10.05 and passes. Paying sends the negative price through
        /// changeDiamondSignal. A short balance opens the shop on its diamond view instead.
        /// </summary>
        void OnClickRefillWithDiamondButton()
        {
            if(playerData.Detail.Diamond + 0.1 >= ServiceLocator.Get<FFDiamondConfig>().WorkFasterDiamond)
            {
                popupController.CloseCurrentPopup(true);

                ServiceLocator.Get<SignalManager>().changeDiamondSignal.Dispatch(-ServiceLocator.Get<FFDiamondConfig>().WorkFasterDiamond);
                ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeActivated();
                ServiceLocator.Get<SignalManager>().coffeeTimeSignal.Dispatch();
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SpendDiamonds, false, 0.45f);

            }else{
                ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                ServiceLocator.Get<ShopViewToggleGroup>().ActiveDiamondShopView();
                popupController.Open(GamePopup.Shop);
            }
        }

        /// <summary>
        /// If no ad is available in the CoffeeTime zone, the NoInternet popup opens and this popup
        /// stays up. If one is available, the popup closes, the ad plays and DisableUnlockRoom is
        /// dispatched.
        /// </summary>
        void OnClickActivateButton()
        {
            if (adService.IsVideoAdsAvaliable(Zone.CoffeeTime))
            {
                popupController.CloseCurrentPopup(true);
                adService.ShowVideoAds(Zone.CoffeeTime);
                dispatcher.Dispatch(GameEvent.DisableUnlockRoom);
            }else{
                popupController.Open(GamePopup.NoInternet);
            }
        }

        /// <summary>
        /// The free button appears only while TotalCoffeTimeUsed is exactly zero. The price turns
        /// red by the same 0.1 margin that OnClickRefillWithDiamondButton uses, so red means a
        /// click there would go to the shop.
        /// </summary>
        public void Open ()
        {
            if(playerData.OtherInfo.TotalCoffeTimeUsed == 0){
                view.ShowFreeCoffeeTime(true);
            }else{
                view.ShowFreeCoffeeTime(false);
            }

            if(playerData.Detail.Diamond + 0.1 < ServiceLocator.Get<FFDiamondConfig>().WorkFasterDiamond)
            {
                view.priceText.color = Color.red;
            }else{
                view.priceText.color = Color.white;
            }

            PopupController.OpenWithAnimate(transform);
            if (playerData.Detail.MakingCoffeeTimeCountDown >= 1) {
                view.ShowCoffeeTimeReady (false);
                StartCoroutine (CoffeeTimeCountDown ());
            }else{
                view.ShowCoffeeTimeReady ();
            }
        }

        /// <summary>
        /// Only reads MakingCoffeeTimeCountDown and redraws it each second. The loop ends once the
        /// value drops below one, which depends on the CoffeeTimeMediator routine decrementing it.
        /// </summary>
        IEnumerator CoffeeTimeCountDown()
        {
            mIsRunCountDown = true;
            _countDownTime = TimeSpan.FromSeconds( playerData.Detail.MakingCoffeeTimeCountDown );
            view.coffeeCoutnDown.text = ZombieMath.TimeSpanToString( _countDownTime );

            while (playerData.Detail.MakingCoffeeTimeCountDown >= 1) {
                yield return new WaitForRealSeconds (1f);

                _countDownTime = TimeSpan.FromSeconds( playerData.Detail.MakingCoffeeTimeCountDown );
                view.coffeeCoutnDown.text = ZombieMath.TimeSpanToString( _countDownTime );

                if (playerData.Detail.MakingCoffeeTimeCountDown <= 0) {
                    view.coffeeCoutnDown.text = " ";
                }
            }
            mIsRunCountDown = false;

            view.coffeeCoutnDown.text = " ";
        }

        /// <summary>
        /// Only animates the popup out; unlike the finish popup, it dispatches no event.
        /// </summary>
        public void Close ()
        {
            PopupController.CloseWithAnimate (transform);
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.CoffeeTimeStart;
            }
        }
    }
}
