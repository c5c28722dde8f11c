/*
 * First step of the tutorial, the one TutorialController loads on a clean start. Once the game is
 * idle it tells the game introduction story, then points at the locked bedroom (room one) until
 * the player builds it, and starts Collect15GasStep.
 */
using System.Collections;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Tutorial
{
	public class BuildBedRoomStep : ITutorialStep
	{
		GameObject blinkRoomFX;

		public TutorialStepName StepName
		{
			get{ return TutorialStepName.BuildBedroom; }
		}

		public BuildBedRoomStep ()
		{
		}

		public void Finished ()
		{
			new Collect15GasStep ().Start ();
		}

		public void Start ()
		{
			ServiceLocator.Get<TutorialController> ().SaveStep (GetType ().FullName);
			ServiceLocator.Get<RoutineRunner> ().StartCoroutine (StartRoutine ());
		}

		IEnumerator StartRoutine ()
		{
			yield return new WaitForSeconds (1f);
			while (ServiceLocator.Get<GameGlobalState> ().currentState != GameState.Normal) yield return null;
			ServiceLocator.Get<IGameStory> ().ShowStory (StoryName.GameIntroduction);
			ServiceLocator.Get<IGameStory> ().OnEndMission += OnEndMission;
		}

		void OnEndMission (int hashCode)
		{
			ServiceLocator.Get<IGameStory> ().OnEndMission -= OnEndMission;
			RoomViewModel bedroom = ServiceLocator.Get<RoomViewModelCollection> ()[0];
			// Built while the story was showing: nothing left to point at.
			if (bedroom.model.IsUnlocked) {
				Finished ();
				return;
			}
			blinkRoomFX = ObjectPool.Spawn (TutorialResourceConfig.FXRoomRevenueBlink);
			blinkRoomFX.transform.SetParent (bedroom.view.gameObject.transform);
			blinkRoomFX.transform.localPosition = Vector3.zero;
			ServiceLocator.Get<SignalManager> ().roomUnlockSuccessSignal.AddListener (OnRoomUnlockSuccess);
		}

		void OnRoomUnlockSuccess (RoomMediator room, IRoomData data)
		{
			ServiceLocator.Get<SignalManager> ().roomUnlockSuccessSignal.RemoveListener (OnRoomUnlockSuccess);
			ObjectPool.Recycle (blinkRoomFX);
			Finished ();
		}
	}
}
