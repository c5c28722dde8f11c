/*
 * Waits in a coroutine, checking each frame, until the game state is Normal and no popup is open.
 * It then shows the HireManagerToWorkShop story. Finished is empty and no listener is added, so
 * this class starts no later step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
namespace VellaDor.Zombie.Tutorial{
    public class HireManagerToWorkShopStep : ITutorialStep {
        public HireManagerToWorkShopStep(){
        }
        public void Finished(){
        }
        public void Start(){
            ServiceLocator.Get<RoutineRunner>().StartCoroutine(StartRoutine());
        }
        IEnumerator StartRoutine(){
            while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal || ServiceLocator.Get<PopupController>().currentPopup != null) yield return null; 
            ServiceLocator.Get<IGameStory>().ShowStory(StoryName.HireManagerToWorkShop);
        }
        public TutorialStepName StepName {
            get{ return TutorialStepName.WorkShopManagerIntroduction;}
        }
    }
}
