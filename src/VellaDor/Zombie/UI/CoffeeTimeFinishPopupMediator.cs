/*
 * Shows the popup that reports the gas produced during coffee time, once the CoffeeTimeFinished
 * event fires. OnRegister registers it with the popup controller under CoffeeTimeFinish and hides
 * it. The event asks the controller to open it. The Awesome button plays a click sound, closes the
 * current popup and dispatches EnableUnlockRoom, an event that Close dispatches too.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Model;
using I2.Loc;
using VellaDor.Zombie.Common;
using VellaDor.Utils;

namespace VellaDor.Zombie.UI
{
    public class CoffeeTimeFinishPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public CoffeeTimeFinishPopupView view { get; set; }
        [Inject]
        public IPopupController popupController { get; set; }
        [Inject]
        public IPlayerData playerData { get; set; }

        public override void OnRegister()
        {   
            popupController.PopupDict.Add(GamePopup.CoffeeTimeFinish, this);
            view.btnAwesome.OnClick += View_btnAwesome_OnClick;
            dispatcher.AddListener(GameEvent.CoffeeTimeFinished, OnCoffeeTimeFinished);
            gameObject.SetActive(false);
        }

        void View_btnAwesome_OnClick ()
        {
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.ClickOnButton, false, 1f);
            popupController.CloseCurrentPopup(true);
            dispatcher.Dispatch(GameEvent.EnableUnlockRoom);
        }

        void OnCoffeeTimeFinished()
        {
            popupController.Open(this);
        }

        /// <summary>
        /// Reads playerData.Bonus.CoffeeTimeGasProduced each time it opens, so the label shows the
        /// latest total. OnChangeRevenuerate is dispatched only after the popup is made active and
        /// animated in.
        /// </summary>
        public void Open ()
        {
            view.lbGasProduced.text = ZombieMath.ConvertToWackyString (playerData.Bonus.CoffeeTimeGasProduced, 2);
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
            dispatcher.Dispatch(GameEvent.OnChangeRevenuerate);
        }

        public void Close ()
        {
            PopupController.CloseWithAnimate (transform);
            dispatcher.Dispatch(GameEvent.EnableUnlockRoom);
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.CoffeeTimeFinish;
            }
        }

    }
}
