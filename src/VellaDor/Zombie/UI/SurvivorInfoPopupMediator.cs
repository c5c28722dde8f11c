/*
 * Registers the survivor info popup with the popup controller. On each Open it refreshes the view
 * from player data, then activates the popup and animates it in; Close only animates it out.
 */
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class SurvivorInfoPopupMediator : strange.extensions.mediation.impl.EventMediator, IPopupView
    {
        [Inject]
        public SurvivorInfoPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.SurvivorInfo, this);
            
            // Kept hidden until the controller opens it.
            gameObject.SetActive(false);
        }

        #region IPopup Implementation

        public void Open()
        {
            // Labels are filled before the object is shown, so the popup opens with the current
            // values.
            view.Init(playerData);
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name
        {
            get { return GamePopup.SurvivorInfo; }
        }

        #endregion
    }
}
