/*
 * Saves the step and, after 15 seconds and the Normal game state, shows the Zombie story. When
 * that story's mission ends, it scrolls the room view to the HUD's constraint point, spawns a
 * tutorial zombie and waits for a kill. The first KilledZombie event spawns a regular zombie,
 * removes its own listener and starts CoffeTimeStep through Finished.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.UI;
namespace VellaDor.Zombie.Tutorial{
    public class KillZombieStep : ITutorialStep {
        public KillZombieStep(){
        }
        public void Finished(){
            new CoffeTimeStep().Start();
        }
        public void Start(){
            ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);
            ServiceLocator.Get<RoutineRunner>().StartCoroutine(KillZombieDelay());
        }
        IEnumerator KillZombieDelay(){
            yield return new WaitForSeconds(15f);
            while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal) yield return null;
            ServiceLocator.Get<IGameStory>().ShowStory(StoryName.Zombie);
            // The handler is attached after ShowStory and removes itself when it runs, so only the
            // first mission end after this is handled.
            ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
        }
        void OnEndMission(int hashCode){
            // Scrolling stays disabled for the two-second tween toward ScrollConstraintPoint and
            // is turned back on in OnComplete, so the scroll view cannot move the container
            // mid-tween.
            ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = false;
            ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.contentContainer.transform.DOLocalMoveY(ServiceLocator.Get<RoomHUDMediator>().ScrollConstraintPoint, 2f).OnComplete(()=>{
                ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = true;
            });
            ServiceLocator.Get<ZombieController>().GenerateTutorialZombie();
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.KilledZombie,OnKillZombie);
            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
        }
        void OnKillZombie(){
            ServiceLocator.Get<ZombieController>().GenerateZombie();
            // Removing the listener here means later kills neither spawn extra zombies nor start
            // CoffeTimeStep again.
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.KilledZombie,OnKillZombie);
            Finished();
        }
        public TutorialStepName StepName {
            get{ return TutorialStepName.KillZombie; }
        }
    }
}
