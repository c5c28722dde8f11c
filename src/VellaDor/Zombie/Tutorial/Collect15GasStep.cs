/*
 * Runs the tutorial step where the player gathers 15 gas. Start saves progress and subscribes to
 * gas updates and room revenue countdowns. Each room that becomes ready gets a blink effect at its
 * local origin, which is recycled on the next gas change. When gas reaches 15, both listeners are
 * removed and Finished starts BuildGardenFloorStep.
 */
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Tutorial
{
	public class Collect15GasStep : ITutorialStep
	{
		/// <summary>
		/// The effect of the room that became ready last; each room's own effect is recycled.
		/// </summary>
		GameObject blinkRoomFX;

		#region ITutorialStep implementation
		public TutorialStepName StepName
		{
			get{ return TutorialStepName.Collect15Gas; }
		}
		#endregion

		public Collect15GasStep () 
		{
		}

		#region ITutorialStep implementation
		public void Finished ()
		{
			new BuildGardenFloorStep ().Start ();
		}

		public void Start ()
		{
			ServiceLocator.Get<TutorialController> ().SaveStep (GetType ().FullName);
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.UpdateGas, OnUpdateGas);
			ServiceLocator.Get<SignalManager> ().roomRevenueCountdownFinishedSignal.AddListener (OnRoomRevenueCountdownFinished);
		}

		void OnRoomRevenueCountdownFinished (RoomMediator room, IRoomData data)
		{
			blinkRoomFX = ObjectPool.Spawn (TutorialResourceConfig.FXRoomRevenueBlink);
			blinkRoomFX.transform.SetParent (room.gameObject.transform);
			blinkRoomFX.transform.localPosition = Vector3.zero;

			// Runs once, on the next gas change, and recycles this room's own effect.
			GameObject roomFX = blinkRoomFX;
			ServiceLocator.Get<SignalManager> ().changeGasSignal.AddOnce ((nextGas) => {
				ObjectPool.Recycle (roomFX);
			});
		}

		void OnUpdateGas ()
		{
			// The check is inclusive, so exactly 15 gas ends the step. It is evaluated on each
			// UpdateGas event.
			if (ServiceLocator.Get<SignalManager> ().playerData.Detail.Gas >= 15) {
				ServiceLocator.Get<SignalManager> ().roomRevenueCountdownFinishedSignal.RemoveListener (OnRoomRevenueCountdownFinished);
				ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.UpdateGas, OnUpdateGas);
				Finished ();
			}
		}

		void GenerateFX ()
		{
		}
		#endregion
	}
}
