/*
 * Mediator for the fog-away start popup, which offers three ways to activate the bonus: a video
 * ad, a diamond purchase, or a free first use. It registers itself with ServiceLocator and under
 * GamePopup.FogAwayStart, hooks the three buttons, and hides its object. Open chooses the button
 * layout from the player's total boost use count and colours the price by whether the diamond
 * balance covers the configured cost. It also starts a label countdown that reads the remaining
 * fog-away time; Close stops it. The diamond and free paths activate the bonus through
 * fogAwayActiveSignal, while the ad path only shows the video and sets isActivating.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using VellaDor.Big;
using VellaDor.Utils;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class FogAwayStartPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public FogAwayStartPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IAdMediation adMediation { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        /// <summary>
        /// Reset to false on every Open and set to true just before an ad is shown; nothing in this
        /// class reads it.
        /// </summary>
        public bool isActivating = false;

        TimeSpan _countDownTime;

        public override void OnRegister()
        {
            ServiceLocator.Set<FogAwayStartPopupMediator>(this);
            popupController.PopupDict.Add(GamePopup.FogAwayStart, this);
            view.btnViewAds.OnClick += OnClickViewAds;
            view.btnBuyWithDiamonds.OnClick += View_btnBuyWithDiamonds_OnClick;
            view.btnFreeYoloBoost.OnClick += View_btnFreeYoloBoost_OnClick;
            gameObject.SetActive(false);
        }

        private void View_btnFreeYoloBoost_OnClick()
        {
            // Offered only while TotalYoloBoostUsed is 0 (see Open). It dispatches the same
            // activation and duration as the diamond purchase but charges nothing.
            popupController.CloseCurrentPopup(true);
            ServiceLocator.Get<SignalManager>().fogAwayActiveSignal.Dispatch(false, ZombieGameConstant.FogAwaySecond);
        }

        private void View_btnBuyWithDiamonds_OnClick()
        {
            // An equal balance is enough; for example, 30 diamonds against a price of 30 succeeds.
            if (playerData.Detail.Diamond >= ServiceLocator.Get<FFDiamondConfig>().RadioActiveYoloBoostDiamond)
            {
                popupController.CloseCurrentPopup(true);
                // The price is sent negated; for example, a price of 30 dispatches -30.
                ServiceLocator.Get<SignalManager>().changeDiamondSignal.Dispatch(-ServiceLocator.Get<FFDiamondConfig>().RadioActiveYoloBoostDiamond);
                ServiceLocator.Get<SignalManager>().fogAwayActiveSignal.Dispatch(false, ZombieGameConstant.FogAwaySecond);
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SpendDiamonds, false, 0.45f);
            }
            else
            {
                // When the balance is too low, the buttons are reopened with OpenAllButton(false)
                // and the shop opens on its diamond tab; nothing is charged or activated.
                ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                ServiceLocator.Get<ShopViewToggleGroup>().ActiveDiamondShopView();
                popupController.Open(GamePopup.Shop);
            }
        }

        private void OnClickViewAds()
        {
            // When no video is ready for this zone, the NoInternet popup opens and nothing is
            // activated.
            if (adMediation.IsVideoAdsAvaliable(Zone.RadioActivate) == true)
            {
                // No bonus is granted in this method; it only marks the attempt, shows the ad and
                // closes the popup.
                isActivating = true;
                adMediation.ShowVideoAds(Zone.RadioActivate);
                popupController.CloseCurrentPopup(true);
            }
            else
            {
                popupController.Open(GamePopup.NoInternet);
            }
        }

        public void Open()
        {
            isActivating = false;
            gameObject.SetActive(true);
            // The free layout is used only while no boost has ever been used.
            if (playerData.OtherInfo.TotalYoloBoostUsed == 0)
            {
                view.ShowFreeYoloBoost(true);
            }
            else
            {
                view.ShowFreeYoloBoost(false);
            }

            // The price turns red when the balance is below the cost, for example 20 against 30.
            // An exact match stays white, in line with the >= check in the buy handler.
            if (playerData.Detail.Diamond < ServiceLocator.Get<FFDiamondConfig>().RadioActiveYoloBoostDiamond)
            {
                view.priceText.color = Color.red;
            }
            else
            {
                view.priceText.color = Color.white;
            }

            PopupController.OpenWithAnimate(transform);
            _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
            // Started by name so that Close's StopCoroutine("CountDown") can stop it.
            StartCoroutine("CountDown");
        }

        IEnumerator CountDown()
        {
            view.lbTimeLeft.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_RADIOACTIVE_5"), ZombieMath.TimeSpanToString(_countDownTime));
            // Reads FogAwayTimeRemain each second without changing it; the label moves as
            // FogAwayMediator's countdown decrements it.
            while (playerData.Bonus.FogAwayTimeRemain >= 1)
            {
                yield return new WaitForRealSeconds(1);
                _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
                view.lbTimeLeft.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_RADIOACTIVE_5"), ZombieMath.TimeSpanToString(_countDownTime));
            }
            view.lbTimeLeft.text = string.Empty;
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
            StopCoroutine("CountDown");
        }

        public GamePopup Name
        {
            get { return GamePopup.FogAwayStart; }
        }
    }
}
