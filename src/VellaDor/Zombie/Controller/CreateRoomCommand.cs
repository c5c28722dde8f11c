/*
 * Builds the room stack at load. It instantiates one room prefab per index from
 * TotalRoomIDUnlocked down to 0, and marks those below TotalRoomIDUnlocked as unlocked with their
 * numbered sprite. The room at index TotalRoomIDUnlocked gets a view but is shown as not ready.
 * The HUD scroll area and top piece are then sized to the room count, and LoadDataSuccess is
 * dispatched. Views are stored back into roomViewModelList, so that list must hold an entry for
 * every index created.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.UI;
using UnityEngine;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using System;
using DG.Tweening;

namespace VellaDor.Zombie.Controller
{
    public class CreateRoomCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelList { get; set; }

		[Inject]
		public VellaDor.Utils.AlleyDateTime alleyDateTime{ get; set; }

		[Inject]
		public IPlayerData playerData{ get; set; }

        [Inject]
        public ISaveGame saveGame { get; set; }

        public override void Execute()
        {
			var _view = GameObject.FindObjectOfType<RoomHUDView>();
			UnityEngine.Object RoomPrefab = Resources.Load(ResourceConfig.RoomTemplate);

			try{
				// With nothing unlocked, every model is reset to defaults; any exception during
				// the reset is ignored and loading continues.
				if (playerData.Detail.TotalRoomIDUnlocked == 0) // new save
				{
					for (int i = 0; i < roomViewModelList.Count; i++)
					{
						roomViewModelList [i].model.SetToDefaultValue ();
					}
				}
			}catch(Exception) {}
			// For TotalRoomIDUnlocked 3, this creates rooms 3, 2, 1 and 0 at heights 41.4, 27.6,
			// 13.8 and 0; index 15 is never created.
			for(int i = playerData.Detail.TotalRoomIDUnlocked; i >= 0; i--)
            {
				if (i == 15) // make sure space is not unlocked
					continue;
				
				GameObject _instantiatedRoomObject = UnityEngine.Object.Instantiate(RoomPrefab) as GameObject;
                _instantiatedRoomObject.GetComponent<RoomView>().RoomID = i;
				_instantiatedRoomObject.transform.SetParent(_view.transform);
				_instantiatedRoomObject.transform.localPosition = new Vector3(0, 13.8f * i, 0);
				_instantiatedRoomObject.name = "RoomID_" + i;
				roomViewModelList[i].view = _instantiatedRoomObject.GetComponent<RoomView>();
                if (i < playerData.Detail.TotalRoomIDUnlocked)
                {
                    roomViewModelList[i].model.IsUnlocked = true;
                    // Sprite names use the one-based index padded to two digits, so room 0 gets
                    // floor_01.
                    roomViewModelList[i].view.roomSprite.SetSprite("floor_" + (i + 1).ToString("00"));
                }
                else
                {
                    roomViewModelList[i].view.roomSprite.SetSprite("floor_notReady");
                }
            }

			int _increaseRange = 1;
			// With 3 rooms unlocked, the top piece goes to 4 × 13.8 = 55.2 and the main object
			// moves down 39. The scroll length grows by 39, and the scroll constraint is set to
			// 42.5.
			int _count = (playerData.Detail.TotalRoomIDUnlocked == 15) ? 14 : playerData.Detail.TotalRoomIDUnlocked;
			if (playerData.Detail.TotalRoomIDUnlocked == 8) { // unlocked new room
				ServiceLocator.Get<RoomHUDMediator> ().view.instruction.gameObject.SetActive (true);
				ServiceLocator.Get<RoomHUDMediator> ().view.instruction.DoFadeIncludeChildren (1, 0.4f, 0.0f);

                _increaseRange = 1;
			}
			ServiceLocator.Get<RoomHUDMediator> ().view.blueprintInfo.gameObject.SetActive (false);
            ServiceLocator.Get<RoomHUDMediator>().view.Top.transform.localPosition = new Vector3(20.37f, ( _count+_increaseRange ) * 13.8f, 0);
            ServiceLocator.Get<RoomHUDMediator>().view.MainObject.localPosition += Vector3.down * _count * 13.0f;
			ServiceLocator.Get<RoomHUDMediator> ().view.RoomScrollView.ContentLength += _count*13;
            ServiceLocator.Get<RoomHUDMediator>().ScrollConstraintPoint = 3.50f + (_count * 13);
			ServiceLocator.Get<RoomHUDMediator> ().view.RoomScrollView.contentContainer.transform.localPosition = new Vector3 (18.37f, 3.5f + (_count * 13), 0);

			if (playerData.OtherInfo.IsUnlocked9thRoom)
				GenerateBluePrintSystem ();

            dispatcher.Dispatch(GameEvent.LoadDataSuccess);
        }

        void GenerateBluePrintSystem()
        {
        }
    }
}
