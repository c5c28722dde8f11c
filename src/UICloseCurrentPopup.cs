/*
 * Closes the current popup when the attached tk2dUIItem is clicked, except during the tutorial or
 * for popups that must stay open. The click handler is attached in OnEnable and detached in
 * OnDisable. The InGamePopupClose listener is added in Start and removed in OnDestroy. Unless the
 * level-up or add-friend mediator is active, a close also reopens all buttons and returns the game
 * to the Normal state, announcing it through the shared SignalManager dispatcher. After closing, a
 * MovingOnDiscard event follows when the previous popup was a MovingOn step.
 */
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using UnityEngine;

public class UICloseCurrentPopup : MonoBehaviour {
    /// <summary>
    /// Cached in Awake. If the object has no tk2dUIItem this stays null and no click handler is
    /// ever attached.
    /// </summary>
    private tk2dUIItem uiItem;

    void Awake() {
        uiItem = GetComponent<tk2dUIItem>();
    }

    void Start() {
        // Start runs once, so the listener stays until OnDestroy, across a disable and enable.
        ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.InGamePopupClose, OnPopupClose);
    }

    /// <summary>
    /// Reopens the toolbar buttons on any in-game popup close, but does nothing while
    /// LevelUpMediator or AddFriendMediator reports active.
    /// </summary>
    private void OnPopupClose() {
        if (!LevelUpMediator.isActive && !AddFriendMediator.isActive) {
            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
        }
    }

    /// <summary>
    /// Paired with the removal in OnDisable, so each enable leaves exactly one handler attached.
    /// </summary>
    void OnEnable() {
        if (uiItem != null) {
            uiItem.OnClick += UiItem_OnClick;
        }
    }

    void UiItem_OnClick() {
        // Clicks are ignored entirely while the tutorial is running.
        if (ServiceLocator.Get<TutorialController>().IsInTutorial) {
            return;
        }
        // With no current popup the click does nothing.
        if (ServiceLocator.Get<PopupController>().currentPopup != null)
        {
            // The progress-sync popup can only be closed here once its view sets allowToClose.
            if (ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.ProgressSync
                && ServiceLocator.Get<ProgressSyncPopupMediator>().view.allowToClose == false)
            {
                return;
            }
            else if (ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.CoffeeTimeFinish 
                || ServiceLocator.Get<LuckySpinStartMediator>().isSpinning 
                || ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.LuckySpinEnd 
                || ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.ProgressSyncConfirm
                || ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.ProgressSyncSuccess)
            {
                // Reached for the coffee-time finish, lucky-spin end, progress-sync confirm and
                // progress-sync success popups, or while a lucky spin is still spinning; the click
                // is swallowed and nothing closes.
                return;
            }
            
            // The state reset is skipped while level-up or add-friend is active, but the popup
            // itself still closes below.
            if (!LevelUpMediator.isActive && !AddFriendMediator.isActive) {
                ServiceLocator.Get<ButtonController>().OpenAllButton(true);
                ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.CloseButtonClick);
                // The state is set before ChangeGameState is dispatched, so listeners receive
                // Normal as the payload.
                ServiceLocator.Get<SignalManager>().gameState.currentState = GameState.Normal;
                ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.RoomUINormalState);
                ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.ChangeGameState, ServiceLocator.Get<SignalManager>().gameState.currentState);
            }
            ServiceLocator.Get<PopupController>().CloseCurrentPopup(true);
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.Room_11, false);
            // previousPopup is read after CloseCurrentPopup; leaving either MovingOn popup this
            // way dispatches MovingOnDiscard.
            if (ServiceLocator.Get<PopupController>().previousPopup.Name == GamePopup.MovingOnReady
                || ServiceLocator.Get<PopupController>().previousPopup.Name == GamePopup.MovingOnPreperation) {
                ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.MovingOnDiscard);
            }
        }
    }

    void OnDisable() {
        if (uiItem != null) {
            uiItem.OnClick -= UiItem_OnClick;
        }
    }

    /// <summary>
    /// Removes the listener added in Start.
    /// </summary>
    void OnDestroy() {
        ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.InGamePopupClose, OnPopupClose);
    }
}
