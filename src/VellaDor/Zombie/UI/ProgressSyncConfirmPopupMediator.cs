/*
 * Adds this popup to the shared popup controller's dictionary under ProgressSyncConfirm and hides
 * it, then hooks the yes button to open the success popup and the no button to reopen the sync
 * choice. The controller then opens and closes it through Open and Close, which call the static
 * PopupController animations.
 */
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// The confirm step between the progress-sync choice and its success popup; it can only be left by its buttons.
    /// </summary>
    public class ProgressSyncConfirmPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public ProgressSyncConfirmPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.ProgressSyncConfirm, this);
            // Hidden until the controller opens it; Open turns it back on before it animates in.
            gameObject.SetActive(false);
            view.btnYes.OnClick += () => popupController.Open(GamePopup.ProgressSyncSuccess);
            view.btnNo.OnClick += () => popupController.Open(GamePopup.ProgressSync);
        }

        public void Open()
        {
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.ProgressSyncConfirm;
            }
        }
    }
}
