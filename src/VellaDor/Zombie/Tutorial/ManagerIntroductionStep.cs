/*
 * Shows the manager introduction story once the game is idle. Start launches a coroutine on the
 * shared routine runner, which re-checks every frame until the global state is Normal and no popup
 * is open. Finished is empty, so this step holds no listeners to remove.
 */
using VellaDor.Utils;
using UnityEngine;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using VellaDor.Big;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.framework.api;
using System.Collections;
using strange.extensions.signal.impl;

namespace VellaDor.Zombie.Tutorial
{
	public class ManagerIntroductionStep : ITutorialStep
	{
		public ManagerIntroductionStep()
		{
		}

		public void Finished()
		{
		}

		public void Start()
		{
			ServiceLocator.Get<RoutineRunner> ().StartCoroutine (StartRoutine ());
		}

		IEnumerator StartRoutine()
		{
			while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal || ServiceLocator.Get<PopupController>().currentPopup != null)
			{
				yield return null;
			}

			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.ManagerIntroduction);
		}


		public TutorialStepName StepName
		{
			get
			{
				return TutorialStepName.ManagerIntroduction;
			}
		}

	}
}
