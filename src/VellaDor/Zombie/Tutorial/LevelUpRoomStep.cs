/*
 * Shows the bottom-HUD overlay, saves the step, caches the models of the first two rooms and shows
 * the LevelUp story. When that mission ends, the level-up button is enabled and given a blink, all
 * buttons are opened and the bottom HUD slides to x = -20. Clicking the button tops gas up to 70,
 * disables the button and places a blink on each room's level-up control. It then listens for gas
 * updates and game-state changes. A return to the Normal state removes both listeners and the
 * effects, and Finished sets the level-up button flag and starts UpgradeRoomStep.
 */
using UnityEngine;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Big;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
namespace VellaDor.Zombie.Tutorial{
    public class LevelUpRoomStep : ITutorialStep {
        IButton levelUpButton;
        GameObject blinkButton, blinkButtonClose;
        GameObject levelUpBlinkRoomOne,levelUpBlinkRoomTwo;
        IRoomData mRoomOneData,mRoomTwoData;

        public LevelUpRoomStep(){
        }
        public void Finished(){
            // Sets the levelUpButton flag to true and calls Save before moving on.
            ServiceLocator.Get<ButtonEnableData>().levelUpButton = true;
            ServiceLocator.Get<ButtonEnableData>().Save();
            new UpgradeRoomStep().Start();
        }
        public void Start(){
            ServiceLocator.Get<UIHUDBottomButtonMediator>().view.ShowOverlayImage(true);
            ServiceLocator.Get<TutorialController>().SaveStep(GetType().FullName);
            // The models are cached so OnChangeGas can compare gas with each room's
            // NextUpgradePrice without looking the rooms up again.
            mRoomOneData = ServiceLocator.Get<RoomViewModelCollection>()[0].model;
            mRoomTwoData = ServiceLocator.Get<RoomViewModelCollection>()[1].model;
            ServiceLocator.Get<IGameStory>().ShowStory(StoryName.LevelUp);
            ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
        }
        public TutorialStepName StepName {
            get{ return TutorialStepName.LevelUp;}
        }
        void OnEndMission(int mission){ 
            levelUpButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.LevelUp);
            levelUpButton.IsEnable = true;
            levelUpButton.clickSignal.AddOnce(OnLevelUpButtonClick);
            blinkButton = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonBlink);
            blinkButton.transform.SetParent(levelUpButton.buttonObj.transform);
            // The blink sits slightly offset from the button's centre, at (0.1, -0.1, 0).
            blinkButton.transform.localPosition = new Vector3(0.1f,-0.1f,0);
            ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.LevelUp).IsEnable = true;
            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
            
            ServiceLocator.Get<UIHUDBottomButtonMediator>().view.transform.DOLocalMoveX(-20f,0.6f);
            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
        }
        void OnLevelUpButtonClick(){
            // For example, gas of 50 is raised to 70 and changeGasSignal is dispatched with 0,
            // while gas of 120 is left unchanged.
            if(ServiceLocator.Get<SignalManager>().playerData.Detail.Gas < 70)
            {
                ServiceLocator.Get<SignalManager>().playerData.Detail.Gas = 70;
                ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(0);
            }
            // The button stays disabled until OnChangeGas finds both room blinks hidden.
            levelUpButton.IsEnable = false;
            var roomOneLevelUpState = ServiceLocator.Get<RoomViewModelCollection>()[0].view.levelUpState;
            var roomTwoLevelUpState =  ServiceLocator.Get<RoomViewModelCollection>()[1].view.levelUpState;
            levelUpBlinkRoomOne =  ObjectPool.Spawn(TutorialResourceConfig.FXRoomLevelUpButtonBlink);
            levelUpBlinkRoomTwo = ObjectPool.Spawn(TutorialResourceConfig.FXRoomLevelUpButtonBlink);
            levelUpBlinkRoomOne.transform.SetParent(roomOneLevelUpState.transform);
            levelUpBlinkRoomOne.transform.localPosition = Vector3.zero;
            levelUpBlinkRoomTwo.transform.SetParent(roomTwoLevelUpState.transform);
            levelUpBlinkRoomTwo.transform.localPosition = Vector3.zero;
            ObjectPool.Recycle(blinkButton);
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.ChangeGameState,OnChangeGameState);
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.UpdateGas,OnChangeGas);
        }
        void OnChangeGas(){
            // For example, if room one's next upgrade price is 50 and gas drops from 70 to 20, its
            // blink is hidden; nothing here shows a blink again once hidden.
            if(ServiceLocator.Get<SignalManager>().playerData.Detail.Gas < mRoomOneData.NextUpgradePrice) levelUpBlinkRoomOne.SetActive(false);
            if(ServiceLocator.Get<SignalManager>().playerData.Detail.Gas < mRoomTwoData.NextUpgradePrice) levelUpBlinkRoomTwo.SetActive(false);
            // The null check on blinkButtonClose keeps the close blink from being spawned again on
            // later gas updates.
            if(!levelUpBlinkRoomOne.activeSelf && !levelUpBlinkRoomTwo.activeSelf && blinkButtonClose == null){
                levelUpButton.IsEnable = true;
                blinkButtonClose = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonCloseBlink);
                blinkButtonClose.transform.SetParent(levelUpButton.buttonObj.transform);
                blinkButtonClose.transform.localPosition = Vector3.zero;
            }
        }
        void OnChangeGameState(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad){
            // The event's data is cast to GameState, and only the Normal state ends the step;
            // other states leave every listener in place.
            var state = (GameState)payLoad.data;
            if(state == GameState.Normal){
                ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.ChangeGameState,OnChangeGameState);
                ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.UpdateGas,OnChangeGas);
                GameObject.DestroyImmediate(levelUpBlinkRoomOne);
                GameObject.DestroyImmediate(levelUpBlinkRoomTwo);
                ObjectPool.Recycle(blinkButtonClose);
                Finished();
            }
        }
    }
}
