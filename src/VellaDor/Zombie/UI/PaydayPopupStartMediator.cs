/*
 * Shows the payday-start popup, which counts down the remaining bonus time and offers to activate
 * the bonus by watching a video ad. It registers itself with the ServiceLocator and the popup
 * controller, then stays hidden until Open. Open and Close start and stop the CountDown coroutine
 * by name. The activate button plays a video for the FacebookExtendTime zone when one is
 * available, and otherwise requests the NoInternet popup.
 */
using System;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class PaydayPopupStartMediator : EventMediator, IPopupView
    {
        [Inject]
        public PaydayPopupStartView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }
        [Inject]
        public IGlobalGameState gameState { get; set; }
        [Inject]
        public IAdMediation adService { get; set; }

        private TimeSpan _countDownTime;

        public override void OnRegister()
        {
            ServiceLocator.Set(this);
            popupController.PopupDict.Add(GamePopup.PaydayStart, this);
            view.btnActivate.OnClick += OnClickActivateButton;
            gameObject.SetActive(false);
        }

        void OnClickActivateButton()
        {
            // This popup is closed only when an ad can be shown; otherwise it is not closed here,
            // and the NoInternet popup is requested instead.
            if (adService.IsVideoAdsAvaliable(Zone.FacebookExtendTime))
            {
                adService.ShowVideoAds(Zone.FacebookExtendTime);
                popupController.CloseCurrentPopup(true);
            }
            else
            {
                popupController.Open(GamePopup.NoInternet);
            }
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
            StopCoroutine("CountDown");
        }

        public void Open()
        {
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
            StartCoroutine("CountDown");
        }

        IEnumerator CountDown()
        {
            _countDownTime = TimeSpan.FromSeconds(ServiceLocator.Get<SignalManager>().playerData.Bonus.FacebookTimeRemain);
            view.timeText.text = ZombieMath.TimeSpanToString(_countDownTime);
            // If the remaining time drops by one each second, starting from 3 shows 3, then 2, 1
            // and 0, and the loop exits with 0 left on the label.
            while (ServiceLocator.Get<SignalManager>().playerData.Bonus.FacebookTimeRemain >= 1)
            {
                yield return new WaitForRealSeconds(1);
                _countDownTime = TimeSpan.FromSeconds(ServiceLocator.Get<SignalManager>().playerData.Bonus.FacebookTimeRemain);
                view.timeText.text = ZombieMath.TimeSpanToString(_countDownTime);
            }
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.PaydayStart;
            }
        }
    }
}
