/*
 * Manages the player-info popup. It starts inactive, registers under GamePopup.PlayerInfo, sends
 * the toolbox button to UIShopMediator, and on each Open activates itself, starts the opening
 * animation and refills the stats from the player model.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using I2.Loc;

namespace VellaDor.Zombie.UI
{
    public class PlayerInfoPopupMediator : EventMediator, IPopupView
    {

        [Inject]
        public PlayerInfoPopupView view { get; set; }
        [Inject]
        public IPlayerData playerModel { get; set; }
        [Inject]
        public IPopupController popupController { get; set; }


        public override void OnRegister()
        {
            gameObject.SetActive(false);
            popupController.PopupDict.Add(GamePopup.PlayerInfo, this);
            // UIShopMediator is looked up at click time, so it only needs to be registered before
            // the first click.
            view.stats.btnOpenToolBox.OnClick += () => ServiceLocator.Get<UIShopMediator>().ShopView_statsView_btnOpenToolBox_OnClick();
        }


        public void Open()
        {
            // Activates before animating, then refills the stats on every open, so the figures
            // reflect the model at that moment.
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
            view.SetStatsView(playerModel);
        }

        public void Close()
        {
            
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.PlayerInfo;
            }
        }
    }
}
