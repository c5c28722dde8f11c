/*
 * Runs the lucky-wheel overview popup. On registration it adds itself to the service locator and
 * to the popup controller's dictionary. Open then picks either the use-spin button (when spins
 * remain) or the buy-with-diamonds button, and sets the offer panels to match the player's two
 * timers. Per-second timer events from UIButtonLuckyWheelMediator, subscribed in Start, keep the
 * countdown labels current. The offer button requests a rewarded video, and the
 * GetLuckySpinFinished event then swaps in the use-spin button. clickShowVideoAds blocks repeat
 * video requests, and clickedOnUseSpin selects which closing animation Close plays.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using DG.Tweening;
using I2.Loc;
using System;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class LuckyWheelOverviewMediator : strange.extensions.mediation.impl.EventMediator, IPopupView
    {
        [Inject]
        public IPlayerData playerData { get; set; }
        [Inject]
        public LuckyWheelOverviewView view { get; set; }
        [Inject]
        public IPopupController popupController { get; set; }

        /// <summary>
        /// Rebuilt from LuckySpinOfferTimeRemain, read as seconds, on every tick. For example, 90
        /// becomes a 1 minute 30 second span, which ZombieMath.TimeSpanToString formats for the
        /// not-ready label.
        /// </summary>
        public TimeSpan _countDownTime;
        public bool clickedOnUseSpin { get; set; }
        /// <summary>
        /// Set when a video is requested. It is cleared by the VideoAdsSkipped event or when either
        /// timer finishes, and while it is set the offer button ignores clicks.
        /// </summary>
        private bool clickShowVideoAds = false;

        public override void OnRegister()
        {
            // Registered so other components can reach this instance through ServiceLocator.Get,
            // and so the popup controller can open it by its GamePopup key.
            ServiceLocator.Set<LuckyWheelOverviewMediator>(this);
            //Popup
            popupController.PopupDict.Add(GamePopup.LuckSpinOverview, this);
            view.btnBuyWithDiamonds.OnClick += View_btnBuyWithDiamonds_OnClick;

            // Dims the offer button's IconMove child to 20% alpha. view.Init raises it to full
            // alpha only when no spins remain.
            tk2dSprite iconTk2ds = view.btnGetOneLucky.transform.FindChild("IconMove").GetComponent<tk2dSprite>();
            iconTk2ds.color = new Color(1, 1, 1, 0.2f);

            dispatcher.AddListener(GameEvent.GetLuckySpinFinished, OnGetLuckySpineFinished);
            // A skipped video clears the request flag so the offer button can be used again.
            dispatcher.AddListener(GameEvent.VideoAdsSkipped, ()=> { clickShowVideoAds = false; } );
        }

        void View_btnBuyWithDiamonds_OnClick()
        {
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.tap);
            // The price comes from FFDiamondConfig. With enough diamonds the spin count is raised
            // first, and the price is then dispatched as a negative change (a price of 50
            // dispatches -50). Otherwise the player is sent to the diamond tab of the shop.
            if (playerData.Detail.Diamond >= ServiceLocator.Get<FFDiamondConfig>().LuckyWheelDiamond)
            {
                playerData.Detail.LuckySpinRemain++;
                ServiceLocator.Get<SignalManager>().changeDiamondSignal.Dispatch(-ServiceLocator.Get<FFDiamondConfig>().LuckyWheelDiamond);
                // Set before closing because Close reads it to choose the slide-left animation.
                clickedOnUseSpin = true;
                popupController.CloseCurrentPopup();
                popupController.Open(GamePopup.LuckySpinStart);
            }
            else
            {
                // Button controller is told OpenAllButton(false) before the shop opens on its
                // diamond view.
                ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                ServiceLocator.Get<ShopViewToggleGroup>().ActiveDiamondShopView();
                popupController.Open(GamePopup.Shop);
            }

        }
        /// <summary>
        /// Unity calls Start once, before the object's first frame. UIButtonLuckyWheelMediator must
        /// already be registered in the service locator, or these six subscriptions fail.
        /// </summary>
        void Start()
        {
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().SaleManOfferStarted += OnSaleManStarted;
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().SaleManUpdatePerSecond += OnSaleManUpdatePerSecond;
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().SaleManOfferFinished += OnSaleManFinished;
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().LuckyTimeCountDownStarted += OnLuckyTimeCountDownStarted;
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().LuckyTimeCountDownUpdatePerSecond += OnLuckyTimeCountDownUpdatePerSecond;
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().LuckyTimeCountDownFinished += OnLuckyTimeCountDownFinished;
        }

        /// <summary>
        /// Runs after a video reward. It detaches the offer-button handler so no second video can
        /// be requested, shows the new count as "X" plus the number, and reveals the use-spin
        /// button at full alpha. Removing the handler before adding it keeps a single subscription.
        /// </summary>
        void OnGetLuckySpineFinished()
        {
            view.btnGetOneLucky.OnClick -= View_btnGetOneLucky_OnClick;

            view.lbSpineRemain.text = "X" + playerData.Detail.LuckySpinRemain;
            view.btnUseSpin.OnClick -= View_btnUseSpin_OnClick;
            view.btnUseSpin.OnClick += View_btnUseSpin_OnClick;
            view.btnUseSpin.gameObject.SetActive(true);
            view.btnBuyWithDiamonds.gameObject.SetActive(false);

            view.btnUseSpin.transform.DoFadeIncludeChildren(1, 0.2f, 0);
        }

        private void View_btnUseSpin_OnClick()
        {
            // Close reads this flag, so it must be set before the popup controller closes the
            // popup.
            clickedOnUseSpin = true;
            popupController.CloseCurrentPopup();
            popupController.Open(GamePopup.LuckySpinStart);
        }

        /// <summary>
        /// Returns early when no sale offer is running (SaleManOfferTime below 1, so 0 returns),
        /// when the cooldown timer still has time left, or when a video is already pending.
        /// Otherwise it shows a video if one is available, and the NoInternet popup if not.
        /// </summary>
        void View_btnGetOneLucky_OnClick()
        {
            if (playerData.Detail.SaleManOfferTime < 1)
                return;
            if (playerData.Detail.LuckySpinOfferTimeRemain > 0 || clickShowVideoAds)
            {
                return;
            }
            if (ServiceLocator.Get<AdMediation>().IsVideoAdsAvaliable(Zone.LuckySpin))
            {
                clickShowVideoAds = true;
                ServiceLocator.Get<AdMediation>().ShowVideoAds(Zone.LuckySpin);
            }
            else
            {
                popupController.Open(GamePopup.NoInternet);
            }

        }
        public void Open()
        {
            // Remaining spins decide which button is visible. Without spins, the diamond price
            // turns red when the balance is below LuckyWheelDiamond and white otherwise.
            if (playerData.Detail.LuckySpinRemain > 0)
            {
                // Removing the handler before adding it keeps one subscription across repeated
                // opens.
                view.btnUseSpin.OnClick -= View_btnUseSpin_OnClick;
                view.btnUseSpin.OnClick += View_btnUseSpin_OnClick;
                view.btnUseSpin.gameObject.SetActive(true);
                view.btnBuyWithDiamonds.gameObject.SetActive(false);
            }
            else
            {
                view.btnUseSpin.gameObject.SetActive(false);
                view.btnBuyWithDiamonds.gameObject.SetActive(true);
                if (playerData.Detail.Diamond < ServiceLocator.Get<FFDiamondConfig>().LuckyWheelDiamond)
                {
                    view.priceText.color = Color.red;
                }
                else
                    view.priceText.color = Color.white;
            }
            // Resets the popup to its local origin before activating it, whatever position it was
            // left in.
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.SetActive(true);

            // Replays the start handlers so the panels match timers that began while the popup was
            // closed. If both timers are positive, the countdown handler runs last and its layout
            // wins: the not-ready panel shows and the offer button stays at half alpha.
            if (playerData.Detail.SaleManOfferTime > 0)
            {
                OnSaleManStarted();
            }

            if (playerData.Detail.LuckySpinOfferTimeRemain > 0)
            {
                OnLuckyTimeCountDownStarted();
            }

            // Runs after the handlers above, so its title, count label and sprite alphas overwrite
            // theirs.
            view.Init(playerData);

            // Fades the use-spin button to full alpha when spins remain, and to half alpha
            // otherwise.
            if (playerData.Detail.LuckySpinRemain > 0)
            {
                view.btnUseSpin.transform.DoFadeIncludeChildren(1, 0.2f, 0);
            }
            else
            {
                view.btnUseSpin.transform.DoFadeIncludeChildren(0.5f, 0.2f, 0);
            }


            PopupController.OpenWithAnimate(transform);
        }

        void OnSaleManStarted()
        {
            // Removing the handler before adding it keeps it attached once, however often the
            // popup opens during one offer.
            view.btnGetOneLucky.OnClick -= View_btnGetOneLucky_OnClick;
            view.btnGetOneLucky.OnClick += View_btnGetOneLucky_OnClick;
            view.btnGetOneLucky.transform.DoFadeIncludeChildren(1, 0.2f, 0);
            view.offerReadyObj.SetActive(true);
            view.offerNotReadyObj.SetActive(false);
            // Formats SaleManOfferTime into the TID_LUCKYWHEEL_6 text and appends
            // TID_LUCKYWHEEL_18 when the value exceeds 1, and TID_LUCKYWHEEL_19 otherwise. For
            // example, 3 gets _18 and 1 gets _19.
            view.lbOfferReadyCountDown.text = string.Format(ScriptLocalization.Get("TID_LUCKYWHEEL_6"), playerData.Detail.SaleManOfferTime) + (playerData.Detail.SaleManOfferTime > 1 ?  ScriptLocalization.Get("TID_LUCKYWHEEL_18") : ScriptLocalization.Get("TID_LUCKYWHEEL_19"));
        }

        /// <summary>
        /// Rebuilds the same text as OnSaleManStarted from the current SaleManOfferTime on every
        /// tick.
        /// </summary>
        void OnSaleManUpdatePerSecond()
        {
            view.lbOfferReadyCountDown.text = string.Format(ScriptLocalization.Get("TID_LUCKYWHEEL_6"), playerData.Detail.SaleManOfferTime) + (playerData.Detail.SaleManOfferTime > 1 ? ScriptLocalization.Get("TID_LUCKYWHEEL_18") : ScriptLocalization.Get("TID_LUCKYWHEEL_19"));
        }

        /// <summary>
        /// Clears the pending-video flag, dims the offer button and detaches its handler, so clicks
        /// do nothing until the next offer starts.
        /// </summary>
        void OnSaleManFinished()
        {
            clickShowVideoAds = false;
            view.btnGetOneLucky.transform.DoFadeIncludeChildren(0.5f, 0.2f, 0);
            view.btnGetOneLucky.OnClick -= View_btnGetOneLucky_OnClick;
        }

        /// <summary>
        /// Switches to the not-ready panel, dims the offer button and writes the first countdown
        /// value.
        /// </summary>
        void OnLuckyTimeCountDownStarted()
        {
            view.offerNotReadyObj.SetActive(true);
            view.offerReadyObj.SetActive(false);
            view.btnGetOneLucky.transform.DoFadeIncludeChildren(0.5f, 0.2f, 0);
            _countDownTime = TimeSpan.FromSeconds(playerData.Detail.LuckySpinOfferTimeRemain);
            view.lbOfferNotReadyCountDown.text = string.Format(ScriptLocalization.Get("TID_LUCKYWHEEL_3"), ZombieMath.TimeSpanToString(_countDownTime));
        }

        void OnLuckyTimeCountDownUpdatePerSecond()
        {
            _countDownTime = TimeSpan.FromSeconds(playerData.Detail.LuckySpinOfferTimeRemain);
            view.lbOfferNotReadyCountDown.text = string.Format(ScriptLocalization.Get("TID_LUCKYWHEEL_3"), ZombieMath.TimeSpanToString(_countDownTime));
        }

        /// <summary>
        /// Clears only the label and the pending-video flag. The offer button is attached again
        /// only through OnSaleManStarted.
        /// </summary>
        void OnLuckyTimeCountDownFinished()
        {
            clickShowVideoAds = false;
            view.lbOfferNotReadyCountDown.text = string.Empty;
        }

        /// <summary>
        /// After a spin was bought or used, the popup closes sliding 70 units left over 0.8
        /// seconds. Otherwise the popup controller's default closing animation plays.
        /// </summary>
        public void Close()
        {
            if (clickedOnUseSpin)
                PopupController.CloseWithAnimate(transform, Vector3.left * 70, 0.8f);
            else
                PopupController.CloseWithAnimate(transform);
        }

        /// <summary>
        /// Returns the same key this mediator registers under in OnRegister.
        /// </summary>
        public GamePopup Name
        {
            get
            {
                return GamePopup.LuckSpinOverview;
            }
        }
    }
}
