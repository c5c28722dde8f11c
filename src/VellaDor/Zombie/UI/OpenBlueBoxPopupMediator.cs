/*
 * Mediator for the blueprint-box popup. It registers itself with the popup controller under
 * GamePopup.OpenBlueBox and starts hidden. Open sets the button label and count from the player's
 * toolbox total. The button either dispatches OpenBluePrintBoxSignal or, with no toolboxes, opens
 * the shop on its diamond upgrade view.
 */
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
namespace VellaDor.Zombie.UI
{
    public class OpenBlueBoxPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public OpenBlueBoxPopupView view { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public OpenBluePrintBoxSignal openBluePrintBoxSignal { get; set; }

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.OpenBlueBox, this);
            view.btnOpenBox.OnClick += View_btnOpenBox_OnClick;
            gameObject.SetActive(false);
        }

        private void View_btnOpenBox_OnClick()
        {
            // With zero toolboxes the button leads to the shop instead. Otherwise it hides the
            // popup FX and dispatches the open signal.
            if(playerData.Detail.Toolbox == 0)
            {
                ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                ServiceLocator.Get<ShopViewToggleGroup>().ActiveUpgradeByDiamondView();
                ServiceLocator.Get<PopupController>().Open(GamePopup.Shop);
            }
            else
            {
                view.bluePrintFx.SetActive(false);
                openBluePrintBoxSignal.Dispatch();
            }
        }

        public void Open()
        {
            view.bluePrintFx.SetActive(true);

            if(playerData.Detail.Toolbox == 0)
            {
                // With no toolboxes, the count label is hidden and the BLUEPRINT_1 text is shown.
                view.lbTotalBluePrint.gameObject.SetActive(false);
                view.lbOpenBox.text = I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_1");
            }
            else
            {
                // Ten or more toolboxes select the BLUEPRINT_5 label and 1 to 9 select
                // BLUEPRINT_2; the count label shows the exact number.
                view.lbOpenBox.text = playerData.Detail.Toolbox >= 10 ? I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_5") : I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_2");
                view.lbTotalBluePrint.gameObject.SetActive(true);
                view.lbTotalBluePrint.text = playerData.Detail.Toolbox.ToString();
            }
            PopupController.OpenWithAnimate(transform);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        /// <summary>
        /// Same key OnRegister used to store this popup in PopupDict.
        /// </summary>
        public GamePopup Name
        {
            get
            {
                return GamePopup.OpenBlueBox;
            }
        }

    }
}
