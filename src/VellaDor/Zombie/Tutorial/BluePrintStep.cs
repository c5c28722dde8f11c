/*
 * Tutorial step started when the 9th room is first unlocked: once the game is idle with no popup
 * open, it tells the blueprint story. It saves no step and starts no next step.
 */
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Tutorial
{
	public class BluePrintStep : ITutorialStep
	{
		public TutorialStepName StepName
		{
			get{ return TutorialStepName.BluePrint; }
		}

		public BluePrintStep ()
		{
		}

		public void Finished ()
		{
		}

		public void Start ()
		{
			ServiceLocator.Get<RoutineRunner> ().StartCoroutine (StartRoutine ());
		}

		IEnumerator StartRoutine ()
		{
			while (ServiceLocator.Get<GameGlobalState> ().currentState != GameState.Normal || ServiceLocator.Get<PopupController> ().currentPopup != null)
				yield return null;
			ServiceLocator.Get<IGameStory> ().ShowStory (StoryName.BluePrint);
		}
	}
}
