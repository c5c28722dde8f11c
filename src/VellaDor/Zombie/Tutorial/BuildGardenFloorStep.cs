/*
 * Tutorial step after Collect15GasStep: points at the garden floor (room two, whose price the 15
 * gas pays) until the player builds it, then starts Collect70GasStep.
 */
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Tutorial
{
	public class BuildGardenFloorStep : ITutorialStep
	{
		GameObject blinkRoomFX;

		public TutorialStepName StepName
		{
			get{ return TutorialStepName.BuildGardenFloor; }
		}

		public BuildGardenFloorStep ()
		{
		}

		public void Finished ()
		{
			new Collect70GasStep ().Start ();
		}

		public void Start ()
		{
			// Saves the step before the check, so it is stored even when the garden is already
			// built and the step ends at once.
			ServiceLocator.Get<TutorialController> ().SaveStep (GetType ().FullName);
			// Index 1 holds the garden, the room whose ID 2 OnRoomUnlockSuccess checks for, since
			// room IDs start at 1.
			RoomViewModel garden = ServiceLocator.Get<RoomViewModelCollection> ()[1];
			if (garden.model.IsUnlocked) {
				Finished ();
				return;
			}
			blinkRoomFX = ObjectPool.Spawn (TutorialResourceConfig.FXRoomRevenueBlink);
			blinkRoomFX.transform.SetParent (garden.view.gameObject.transform);
			blinkRoomFX.transform.localPosition = Vector3.zero;
			ServiceLocator.Get<SignalManager> ().roomUnlockSuccessSignal.AddListener (OnRoomUnlockSuccess);
		}

		void OnRoomUnlockSuccess (RoomMediator room, IRoomData data)
		{
			// Any other room built meanwhile leaves the listener and the blink effect in place.
			if (data.Info.ID != 2) return;
			ServiceLocator.Get<SignalManager> ().roomUnlockSuccessSignal.RemoveListener (OnRoomUnlockSuccess);
			ObjectPool.Recycle (blinkRoomFX);
			Finished ();
		}
	}
}
