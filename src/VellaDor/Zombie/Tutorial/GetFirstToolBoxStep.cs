/*
 * Guides the player from the upgrade button to the shop's tool box tab. Start runs a coroutine on
 * RoutineRunner that waits one second and then for the Normal game state, hooks the upgrade button
 * once and puts a blink on it. Clicking the button opens the shop on the tool box tab, puts a
 * blink on that tab and listens for tab changes and for an in-game popup closing. Picking the tool
 * box tab removes the tab blink and stores a PlayerPrefs flag. Closing the popup removes the
 * listeners and effects and calls Finished, which is empty, so no further step is started here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Controller;

namespace VellaDor.Zombie.Tutorial{
    public class GetFirstToolBoxStep : ITutorialStep {
        private GameObject upgradeBlinkButtonFx, ToolBoxTabBlinkFX,FXBlinkCloseButton;
        private GameObject toolBoxToggleObj;
        private IButton upgradeButton;
        private bool isChangedToToolBoxTab;
        public GetFirstToolBoxStep(){
        }
        public void Finished(){
        }
        public void Start(){
            ServiceLocator.Get<RoutineRunner>().StartCoroutine(GetFirstToolBoxDelay());
        }
        public TutorialStepName StepName {
            get{ return TutorialStepName.ToolBox;}
        }
        IEnumerator GetFirstToolBoxDelay(){
            // After the fixed one-second delay, the following loop re-checks the game state once
            // per frame until it is Normal.
            yield return new WaitForSeconds(1f);
            while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal) yield return null;
            upgradeButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.Upgrade);
            // AddOnce means a second click does not open the tab or spawn its blink again.
            upgradeButton.clickSignal.AddOnce(OnUpgradeButtonClick);
            upgradeBlinkButtonFx = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonBlink);
            upgradeBlinkButtonFx.transform.SetParent(upgradeButton.buttonObj.transform);
            GameUtils.ResetToDefaultValue(upgradeBlinkButtonFx.transform);
        }
        void OnUpgradeButtonClick(){
            ServiceLocator.Get<ShopViewToggleGroup>().ShowTab(ShopTabDefine.ToolBox);
            toolBoxToggleObj = ServiceLocator.Get<ShopViewToggleGroup>().GetTabObj(ShopTabDefine.ToolBox);
            ToolBoxTabBlinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXFirstToolBoxButtonBlink);
            ToolBoxTabBlinkFX.transform.SetParent(toolBoxToggleObj.transform);
            GameUtils.ResetToDefaultValue(ToolBoxTabBlinkFX.transform);
            // This subscription ends either in OnGroupChange, once the tool box tab is picked, or
            // in OnInGamePopupClose, if it never is.
            ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange += OnGroupChange;
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.InGamePopupClose,OnInGamePopupClose);
        }
        void OnInGamePopupClose(){
            // Both listeners are dropped first so that closing another popup later does not repeat
            // this cleanup or call Finished again.
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.InGamePopupClose,OnInGamePopupClose);
            ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange -= OnGroupChange;
            ObjectPool.Recycle(upgradeBlinkButtonFx);
            // The tab blink may already have been destroyed in OnGroupChange; Unity's bool test on
            // a destroyed object returns false, which skips the second destroy.
            if(ToolBoxTabBlinkFX)GameObject.DestroyImmediate(ToolBoxTabBlinkFX);
            if(isChangedToToolBoxTab && FXBlinkCloseButton != null)ObjectPool.Recycle(FXBlinkCloseButton);
            Finished();
        }
        void OnGroupChange(tk2dUIToggleButtonGroup toggleGroup){
            // The flag makes this run only once.
            if(toggleGroup.SelectedIndex == (int)ShopTabDefine.ToolBox && !isChangedToToolBoxTab){
                GameObject.DestroyImmediate(ToolBoxTabBlinkFX);
                isChangedToToolBoxTab = true;
                ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange -= OnGroupChange;
                ServiceLocator.Get<UIShopMediator>().shopView.diamondCollection.contentContainer.transform.localPosition = new Vector3(-36f,0f,-0.1f);
                // Stores 1 under the first-time tool box key.
                PlayerPrefs.SetInt(SaveGameKeyManager.FIRST_TIME_GET_TOOL_BOX,1);
            }   
        }
    }
}
