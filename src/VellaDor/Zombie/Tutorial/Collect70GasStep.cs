/*
 * Runs the tutorial step in which the player collects gas until they have at least 70, then starts
 * LevelUpRoomStep. Start saves the step and spawns two blink effects, parented to the first and
 * second rooms in RoomViewModelCollection. Both start hidden, and only the first is shown at once,
 * when that room already holds revenue. After that, a finished revenue countdown turns a room's
 * blink on and collecting its gas turns it off. Every UpdateGas event checks the threshold, and
 * Finished undoes all three subscriptions before destroying the effects.
 */
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
namespace VellaDor.Zombie.Tutorial{
    public class Collect70GasStep : ITutorialStep {
        private GameObject blinkRoomFX1, blinkRoomFX2;
        public Collect70GasStep(){
        }
        public void Finished(){
            ServiceLocator.Get<SignalManager>().collectGasSignal.RemoveListener(OnCollectGas);
            ServiceLocator.Get<SignalManager>().roomRevenueCountdownFinishedSignal.RemoveListener(OnRoomRevenueCountdownFinished);
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.UpdateGas,OnUpdateGas);
            GameObject.DestroyImmediate(blinkRoomFX1);
            GameObject.DestroyImmediate(blinkRoomFX2);
            // Listeners are removed before this call, so a later gas update of 70 or more cannot
            // run Finished again and start a second LevelUpRoomStep.
            new LevelUpRoomStep().Start();
        }
        public void Start(){
            ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);
            blinkRoomFX1 = ObjectPool.Spawn(TutorialResourceConfig.FXRoomRevenueBlink);
            blinkRoomFX2 = ObjectPool.Spawn(TutorialResourceConfig.FXRoomRevenueBlink);
            blinkRoomFX1.SetActive(false);
            blinkRoomFX2.SetActive(false);
            blinkRoomFX1.transform.SetParent(ServiceLocator.Get<RoomViewModelCollection>()[0].view.gameObject.transform);
            blinkRoomFX1.transform.localPosition = Vector3.zero;
            blinkRoomFX2.transform.SetParent(ServiceLocator.Get<RoomViewModelCollection>()[1].view.gameObject.transform);
            blinkRoomFX2.transform.localPosition = Vector3.zero;
            // Only the first room is checked here; the second room's blink waits for a
            // countdown-finished event.
            if (ServiceLocator.Get<RoomViewModelCollection>()[0].model.CurrentRoomRevenue > 0)
            {
                blinkRoomFX1.SetActive(true);
            }
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.UpdateGas,OnUpdateGas);
            ServiceLocator.Get<SignalManager>().roomRevenueCountdownFinishedSignal.AddListener(OnRoomRevenueCountdownFinished);
            ServiceLocator.Get<SignalManager>().collectGasSignal.AddListener(OnCollectGas);
        }
        void OnRoomRevenueCountdownFinished(RoomMediator room, IRoomData data){
            if(data.Info.ID == 1){
                blinkRoomFX1.SetActive(true);
            }else{
                blinkRoomFX2.SetActive(true);
            }
        }
        void OnCollectGas(RoomMediator room, IRoomData data){
            if(data.Info.ID == 1){
                blinkRoomFX1.SetActive(false);
            }else if(data.Info.ID == 2){
                blinkRoomFX2.SetActive(false);
            }
        }
        void OnUpdateGas() {
            // For example, gas 69 leaves the step running, and gas 70 or more ends it.
            if(ServiceLocator.Get<SignalManager>().playerData.Detail.Gas >= 70){
                Finished();
            }
        }
        void GenerateFX(){
        }
        public TutorialStepName StepName {
            get{ return TutorialStepName.Collect70Gas;}
        }
    }
}
