/*
 * Plays the moving-on story. When it ends, the room view scrolls to the HUD's constraint point
 * over two seconds with scrolling disabled. After the tween completes, a blinking effect is
 * spawned on the Go button, destroyed on the first Go click, and scrolling is re-enabled.
 */
using System;
using VellaDor.Utils;
using UnityEngine;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using VellaDor.Big;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.framework.api;
using DG.Tweening;

namespace VellaDor.Zombie.Tutorial
{
	public class MovingOnStep : ITutorialStep
	{
		public MovingOnStep()
		{
		}

		public void Finished()
		{
		}


		public void Start()
		{
			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.MovingOn);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}
			
		void OnEndMission (int hashCode)
		{	
			// Scrolling stays off for the whole tween and is turned back on only in its completion
			// callback.
			ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = false;

			ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.contentContainer.transform.DOLocalMoveY(ServiceLocator.Get<RoomHUDMediator>().ScrollConstraintPoint, 2f).OnComplete(
				() => { 
					GoMediator goButton = ServiceLocator.Get<GoMediator>();
					UnityEngine.GameObject blinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXGoButtonBlink);
					blinkFX.transform.SetParent(goButton.transform);
					blinkFX.transform.ResetToDefaultValue();

					goButton.view.clickSignal.AddOnce( 
						() => 
						{ 
							UnityEngine.Object.Destroy(blinkFX);
						});

					ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = true;
				}
			);

			// Unsubscribing right after the first call means a later mission end does not replay
			// the scroll.
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}


		public TutorialStepName StepName
		{
			get
			{
				return TutorialStepName.MovingOn;
			}
		}
	}
}
