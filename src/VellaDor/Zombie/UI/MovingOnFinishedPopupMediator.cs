/*
 * Fills and shows the popup that follows a completed moving-on. The view only holds label, button
 * and sprite references. On registration, the mediator adds itself to the popup controller under
 * MovingOnFinish, hides its object and listens for the MovingOnFinished event. That event fills
 * the survivor total, the previous-survivor bonus and the total bonus percentage, then asks the
 * popup controller to open it. The Awesome button closes the current popup. Close resets room 0,
 * destroys every other room's view, dispatches UpdateGas and sends the toolbox bonus signal.
 */
using System;
using VellaDor.Big;
using strange.extensions.mediation.impl;
using I2.Loc;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.UI
{
	public class MovingOnFinishedPopupView : View
	{
		public tk2dTextMesh lbTotalSurvivors;
		public tk2dTextMesh lbTotalSurvivorsBonus;
		public tk2dUIItem btnAwesome;
        public tk2dTextMesh lbPreviousSurvivorBonus;
        public tk2dSlicedSprite middleLine;
	}

	public class MovingOnFinishedPopupMediator : EventMediator, IPopupView
	{
		[Inject]
		public MovingOnFinishedPopupView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public RoomViewModelCollection roomViewModelCollection { get; set; }
		[Inject]
		public ToolboxBonusSignal toolBoxBonusSignal { get; set; }
		public override void OnRegister()
		{
			dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);
			view.btnAwesome.OnClick += OnAwesomeButtonClick;
			popupController.PopupDict.Add(GamePopup.MovingOnFinish, this);
			// Hidden at registration; Open reactivates it when the popup controller shows it.
			gameObject.SetActive(false);
			ServiceLocator.Set(this);
		}

		private void OnMovingOnFinished()
		{
			ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.Unlocked);
			view.lbTotalSurvivors.text = string.Format("{0}", ZombieMath.ConvertToWackyString(playerData.Detail.Survivor, 2));
			if (playerData.Detail.PreviousSurvivor > 0)
			{
				view.middleLine.gameObject.SetActive(true);
				// The percentage is PreviousSurvivor times SurvivorProfitBonus times 100. For
				// example, 10 survivors at a 0.02 bonus give 20, which is rounded and formatted
				// before the localized suffix is appended.
				view.lbPreviousSurvivorBonus.text = string.Format("{0} % {1}", ZombieMath.ConvertToWackyString((playerData.Detail.PreviousSurvivor * playerData.Bonus.SurvivorProfitBonus * 100).RoundSmall(), 2), I2.Loc.ScriptLocalization.Get("TID_MOVINGON_8"));
                // The line's width follows the text length at 14.8 units per character, less 11
                // when the text has a dot. An 8-character text gives 118.4 wide, or 107.4 with a
                // dot.
                if (view.lbPreviousSurvivorBonus.text.Contains("."))
                {
                    view.middleLine.dimensions = new Vector2(view.lbPreviousSurvivorBonus.text.Length * 14.8f-11, 2);
                }
                else
                {
                    view.middleLine.dimensions = new Vector2(view.lbPreviousSurvivorBonus.text.Length * 14.8f , 2);
                }
                
			}
			else
			{
				// With no previous survivors, the line is hidden and the label is blanked so no
				// stale value from an earlier opening remains.
				view.middleLine.gameObject.SetActive(false);
				view.lbPreviousSurvivorBonus.text = string.Empty;
			}
			// TotalSurivorProfitBonus is a fraction scaled to percent; for example, 0.35 is shown
			// as 35.
			view.lbTotalSurvivorsBonus.text = string.Format("{0} % {1}", ZombieMath.ConvertToWackyString((playerData.Bonus.TotalSurivorProfitBonus * 100).RoundSmall(), 2), I2.Loc.ScriptLocalization.Get("TID_MOVINGON_8"));
			popupController.Open(this);
		}

		private void OnAwesomeButtonClick()
		{
			popupController.CloseCurrentPopup(true);
		}

		public void Open()
		{
			gameObject.SetActive(true);
			PopupController.OpenWithAnimate(transform);
		}

		/// <summary>
		/// Resets room 0 to its pre-move layout, then destroys the object of every other room, so the
		/// room list keeps its models but only room 0 has a view.
		/// </summary>
		public void Close()
		{
			var room1ViewModel = roomViewModelCollection[0];

			// Hides room 0's character and survivor animation, then puts the animation back at
			// 0.62 scale under the parent and position the room view saved.
			room1ViewModel.view.ShowCharacter(false);
			
			room1ViewModel.view.normalUI.survivorAnimation.gameObject.SetActive(false);
			room1ViewModel.view.normalUI.survivorAnimation.Sprite.scale = Vector3.one * 0.62f;
			room1ViewModel.view.normalUI.survivorAnimation.transform.SetParent(room1ViewModel.view.survivorOriginalParent);
			room1ViewModel.view.normalUI.survivorAnimation.transform.localPosition = room1ViewModel.view.survivorOriginalPosition;
			room1ViewModel.view.SetBuildFloorActiveState(true);
			// Re-initialises room 0's view from its model after the reset above.
			roomViewModelCollection[0].view.Init(roomViewModelCollection[0].model);
			dispatcher.Dispatch(GameEvent.UpdateGas);
			// Starts at 1 so that room 0 keeps its view. Rooms whose view is already null are
			// skipped, so a second Close does nothing to them.
			for (int i = 1; i < roomViewModelCollection.Count; i++)
			{
				if (roomViewModelCollection[i].view!=null)
				{
					roomViewModelCollection[i].view.gameObject.SetActive(false);
					// Destroyed immediately, in this frame. The reference is then nulled so later
					// null checks see that the room has no view.
					GameObject.DestroyImmediate(roomViewModelCollection[i].view.gameObject);
					roomViewModelCollection[i].view = null;
				}
			}
			PopupController.CloseWithAnimate(transform);

            //for toolbox
            toolBoxBonusSignal.Dispatch(ScriptLocalization.Get("TID_TOOLBOXRW_3"), 25f);
		}

		public GamePopup Name
		{
			get
			{
				return GamePopup.MovingOnFinish;
			}
		}
	}
}
