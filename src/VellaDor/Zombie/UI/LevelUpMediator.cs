/*
 * Mediator that toggles a level-up mode from the level-up button. A click in Normal state switches
 * the room HUD into level-up mode, hides survivors, closes other buttons, sets the global state to
 * LevelUp and dispatches the room-UI and state-change events. A second click while active, or a
 * CloseFriend event, reverses those steps back to Normal. isActive is static, so it is shared by
 * all instances and reset to false on each registration.
 */
using VellaDor.Zombie.Common;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Zombie.Model;

using I2.Loc;



using strange.extensions.mediation.impl;

using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class LevelUpMediator : EventMediator
    {
        [Inject] public LevelUpView view { get; set; }
        [Inject] public IGlobalGameState state { get; set; }

        public static bool isActive;

        public override void OnRegister()
        {
            isActive = false;
            view.btnLevelUp.OnClick += OnClick;
            ServiceLocator.Set<LevelUpView>(view);
            // CloseFriend runs the same exit steps as a second click but skips the IsEnable and
            // isActive checks, so it forces Normal state whenever it fires.
            dispatcher.AddListener(GameEvent.CloseFriend, onChangeButtonState);
        }

        void onChangeButtonState()
        {
            ServiceLocator.Get<RoomHUDMediator>().DisableLevelUpState();
            ServiceLocator.Get<RoomHUDMediator>().ShowAllSurvivor(true);
            isActive = false;
            ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, true);
            ServiceLocator.Get<AddFriendView>().Appear(true);
            state.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.RoomUINormalState);
            dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
            view.ChangeButtonState(false);
        }

        #region Private and Protected Methods

        private void Start()
        {
            ServiceLocator.Set<LevelUpMediator>(this);
            view.clickSignal = new ButtonClickSignal();

			// Registers the view with the button controller under LevelUp, then applies the stored
			// enabled flag; a disabled button slides down through Appear(false).
			ServiceLocator.Get<ButtonController>().AddState(ButtonState.LevelUp, view);

			view.IsEnable = ServiceLocator.Get<ButtonEnableData>().levelUpButton;
				if (view.IsEnable)
					view.Appear (true);
				else
					view.Appear (false);
		}
        public void OnClick()
        {
            // A disabled button neither dispatches its click signal nor changes state.
            if (!view.IsEnable)
            {
                return;
            }

            view.clickSignal.Dispatch ();
            // The global state is set before both dispatches so listeners reading it already see
            // LevelUp; the same order holds when leaving the mode.
            if (state.currentState == GameState.Normal)
            {
                ServiceLocator.Get<RoomHUDMediator>().ActiveLevelUpState();
                ServiceLocator.Get<RoomHUDMediator>().ShowAllSurvivor(false);
                isActive = true;
                ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, false);
                state.currentState = GameState.LevelUp;
                dispatcher.Dispatch(GameEvent.RoomUILevelUpState);
                dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
                view.ChangeButtonState(true);
            }
            else if (isActive == true)
            {
                ServiceLocator.Get<RoomHUDMediator>().DisableLevelUpState();
                ServiceLocator.Get<RoomHUDMediator>().ShowAllSurvivor(true);
                isActive = false;
                ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, true);
                ServiceLocator.Get<AddFriendView>().Appear(true);
                state.currentState = GameState.Normal;
                dispatcher.Dispatch(GameEvent.RoomUINormalState);
                dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
                view.ChangeButtonState(false);
            }

        }
        #endregion
    }
}
