/*
 * Drives the main tutorial and several side tutorials, and registers itself in ServiceLocator on
 * Awake. Unless isDisalbe is set, Start calls PreSetup, which arms the side tutorials and loads
 * the saved step name. On "Done" it unlocks all UI; otherwise it recreates that step by reflection
 * and unlocks UI by how far the step is. Side tutorials start at once or listen on the
 * SignalManager dispatcher and unsubscribe after firing. NextStep dequeues the next ITutorialStep,
 * saves its type name and starts it after a delay or a tap count, saving "Done" once the queue is
 * empty.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Tutorial;
using VellaDor.Zombie.UI;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
#endregion

namespace VellaDor.Zombie
{
    public class TutorialData
    {
        public string message;
        public int reward;
    }

    public class TutorialController : MonoBehaviour
    {
        /// <summary>
        /// Number of steps started through WaitToNextStep; above 3 the next step also waits for
        /// taps.
        /// </summary>
        public int currentIndex;
        public Queue<ITutorialStep> tutorials = new Queue<ITutorialStep>();
        ITutorialStep currentStep;
        public bool IsInTutorial = true;
        [SerializeField]
        int totalTap;
        public bool isDisalbe;
        public bool IsDone;
        public float timeFromLastTutorial;
        public int numberOfTapFromLastTutorial;
        public Action OnTutorialFinished;
        void Awake()
        {
            // Stays true until PreSetup finds the saved marker "Done".
            IsInTutorial = true;
            ServiceLocator.Set<TutorialController>(this);
        }

        IEnumerator Start()
        {
            // A disabled controller skips PreSetup entirely, so saved progress and side tutorials
            // are not applied.
            if (isDisalbe) yield break;
            PreSetup();
            yield return null;
        }

        void ParallelTutorialSetup()
        {
            // Steps whose flag is already set start right away; each of the others subscribes to
            // one event.
            if (ServiceLocator.Get<SignalManager>().playerData.OtherInfo.FirstTimeClickOnAddFriendButton)
                new AddFriendStep().Start();
            if (ServiceLocator.Get<SignalManager>().playerData.OtherInfo.FirstTimeClickOnLuckyWheelButton)
                new LuckyWheelStep().Start();
            // The blueprint step is armed only while its PlayerPrefs key is unset;
            // FirstUnlocked9thRoom sets that key.
            if (!PlayerPrefs.HasKey(SaveGameKeyManager.TUTORIAL_BLUEPRINT))
                ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.FirstUnlocked9thRoom, FirstUnlocked9thRoom);

            // This stays subscribed until both manager instructions have been shown.
            if (!ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedManagerInstruction ||
                !ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedWorkShopManagerInstruction)
                ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.BuyAnItemSuccess, OnBuyAnItemSuccess);
            if (ServiceLocator.Get<SignalManager>().playerData.OtherInfo.LifeTimeMovingOnFinished == 0)
                ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.MovingOnUnlocked, OnMovingOnUnlocked);
            // Armed while no TUTORIAL_STEP_SURVIVOR save exists.
            if (!IsShowSurvivorUpgrade())
                ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.UpdateSurvivor, OnUpdateSurvivor);
            if (PlayerPrefs.GetInt(SaveGameKeyManager.FIRST_TIME_GET_TOOL_BOX, 0) == 0)
                ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.FirstTimeGetToolBox, FirstTimeGetToolBox);

        }

        void FirstUnlocked9thRoom()
        {
            // The key is written and the listener removed before the step starts, so the step
            // fires once and is not armed again after a restart.
            PlayerPrefs.SetInt(SaveGameKeyManager.TUTORIAL_BLUEPRINT, 1);
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.FirstUnlocked9thRoom, FirstUnlocked9thRoom);
            new BluePrintStep().Start();
        }

        void FirstTimeGetToolBox()
        {
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.FirstTimeGetToolBox, FirstTimeGetToolBox);
            new GetFirstToolBoxStep().Start();
        }

        void OnBuyAnItemSuccess(IEvent payLoad)
        {
            ItemData itemData = (ItemData)payLoad.data;
            // Only AutoCollectProduction items count, and the first room ID picks the step: 3 for
            // the manager introduction, 7 for the workshop manager.
            if (itemData.ItemType == ItemType.AutoCollectProduction)
            {
                if (!ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedManagerInstruction && itemData.RoomID[0] == 3)
                {
                    // The flag is set before the step starts, so each instruction shows once for
                    // this player data.
                    ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedManagerInstruction = true;
                    new ManagerIntroductionStep().Start();
                }
                if (!ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedWorkShopManagerInstruction && itemData.RoomID[0] == 7)
                {
                    ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedWorkShopManagerInstruction = true;
                    new HireManagerToWorkShopStep().Start();
                }
                if (ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedManagerInstruction &&
                    ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedWorkShopManagerInstruction)
                {
                    // Unsubscribes only after both flags are set, so a purchase for room 3 alone
                    // keeps listening for room 7.
                    ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.BuyAnItemSuccess, OnBuyAnItemSuccess);
                }
            }
        }

        void OnMovingOnUnlocked()
        {
            new MovingOnStep().Start();
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.MovingOnUnlocked, OnMovingOnUnlocked);
        }

        void OnUpdateSurvivor()
        {
            // Compares the player's survivor count with the BigPrice of the first survivor shop
            // item. With a price of 50, 40 keeps waiting, while 50 starts the step and
            // unsubscribes.
            if (ServiceLocator.Get<SignalManager>().playerData.Detail.Survivor >= ServiceLocator.Get<UIShopMediator>().survivorItemViewCollection[0].itemData.BigPrice)
            {
                new SurvivorUpgradeStep().Start();
                ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.UpdateSurvivor, OnUpdateSurvivor);
            }
        }
        void PreSetup()
        {
            ServiceLocator.Get<UIHUDBottomButtonMediator>().view.ShowOverlayImage(false);
            ParallelTutorialSetup();
            string savedStep = LoadStep();
            // A finished tutorial spawns zombies and unlocks every shop tab and player-info
            // button.
            if (savedStep == "Done")
            {
                IsDone = true;
                IsInTutorial = false;
                ServiceLocator.Get<ZombieController>().GenerateZombie();
                ServiceLocator.Get<ShopViewToggleGroup>().ShowAllTabs(true);
                ServiceLocator.Get<PlayerInfoMediator>().ShowDiamondButton();
                ServiceLocator.Get<PlayerInfoMediator>().ShowSurvivorButton();
                ServiceLocator.Get<PlayerInfoMediator>().ShowInfoButton();
                ServiceLocator.Get<PlayerInfoMediator>().ShowGasButton();
                ServiceLocator.Get<UIHUDBottomButtonMediator>().view.ShowOverlayImage(true);
            }
            else
            {
                // savedStep is a full type name written by WaitToNextStep or taken from LoadStep's
                // default; GetInstance resolves it, and the type must implement ITutorialStep.
                this.currentStep = (ITutorialStep)GameUtils.GetInstance(savedStep);
                this.currentStep.Start();
                ServiceLocator.Get<ShopViewToggleGroup>().ShowAllTabs(false);
                ServiceLocator.Get<ShopViewToggleGroup>().ShowTab(ShopTabDefine.GasUpgrade, true);
                // The checks below order steps by comparing the hash codes of step names, so they
                // rely on those codes rising with tutorial progress. Each milestone passed unlocks
                // the UI it introduced.
                if (this.currentStep.StepName.GetHashCode() > TutorialStepName.BuildBedroom.GetHashCode())
                    ServiceLocator.Get<PlayerInfoMediator>().ShowGasButton();
                if (this.currentStep.StepName.GetHashCode() > TutorialStepName.LevelUp.GetHashCode())
                    ServiceLocator.Get<UIHUDBottomButtonMediator>().view.ShowOverlayImage(true);

                if (this.currentStep.StepName.GetHashCode() > TutorialStepName.KillZombie.GetHashCode())
                    ServiceLocator.Get<ZombieController>().GenerateZombie();

                // Past CoffeeTime, all tabs and the survivor button show and the method returns,
                // skipping the HUD moves below. Otherwise, past AlmightyFinger, only the diamond
                // tab is added.
                if (this.currentStep.StepName.GetHashCode() > TutorialStepName.CoffeeTime.GetHashCode())
                {
                    ServiceLocator.Get<ShopViewToggleGroup>().ShowAllTabs(true);
                    ServiceLocator.Get<PlayerInfoMediator>().ShowSurvivorButton();
                    return;
                }
                else if (this.currentStep.StepName.GetHashCode() > TutorialStepName.AlmightyFinger.GetHashCode())
                {
                    ServiceLocator.Get<ShopViewToggleGroup>().ShowTab(ShopTabDefine.DiamondUpgrade, true);
                }
                // The HUD bottom buttons slide to X -27.5 after UpgradeRoom, or to -20 after
                // LevelUp, over 0.1 s.
                if (this.currentStep.StepName.GetHashCode() > TutorialStepName.UpgradeRoom.GetHashCode())
                {
                    ServiceLocator.Get<UIHUDBottomButtonMediator>().view.transform.DOLocalMoveX(-27.5f, 0.1f);
                }
                else if (this.currentStep.StepName.GetHashCode() > TutorialStepName.LevelUp.GetHashCode())
                {
                    ServiceLocator.Get<UIHUDBottomButtonMediator>().view.transform.DOLocalMoveX(-20f, 0.1f);
                }
            }

        }

        public string currentStepName
        {
            get
            {
                // Reports "Done" when no step is set, the same marker that NextStep saves at the
                // end.
                if (currentStep != null)
                    return currentStep.StepName.ToString();
                else
                    return "Done";
            }
        }

        void OnTap(RoomMediator room, IRoomData data)
        {
            // Taps count only in the Normal game state while coffee time is inactive; any other
            // tap resets the count.
            if (ServiceLocator.Get<SignalManager>().gameState.currentState == GameState.Normal && !ServiceLocator.Get<SignalManager>().playerData.Bonus.IsCoffeeTimeActivated)
                totalTap++;
            else
                totalTap = 0;
        }

        public void DisableTutorial()
        {
            Dictionary<ButtonState, IButton> buttons = ServiceLocator.Get<ButtonController>().buttonCollection;
            foreach (var keyPair in buttons)
            {
                // Re-enables every registered button, whatever state a step left it in.
                keyPair.Value.IsEnable = true;
            }
        }
        void OnEndMission(int mission)
        {
            Debug.Log("Mission " + mission);
            // Only mission 1 reacts. It unsubscribes from GameStory and starts the next queued
            // step directly, without WaitToNextStep's save or delay.
            if (mission == 1)
            {
                ServiceLocator.Get<GameStory>().OnEndMission -= OnEndMission;
                if (tutorials.Count > 0)
                {
                    currentStep = tutorials.Dequeue();
                    currentStep.Start();
                }
            }
        }

        public void Stop()
        {

        }

        public void Play()
        {

        }

        IEnumerator ShowSaleManText()
        {
            while (ServiceLocator.Get<SignalManager>().gameState.currentState != GameState.Normal || totalTap < 10) yield return null;
            // Reached once play is in the Normal state with at least 10 counted taps.
            ServiceLocator.Get<GameStory>().ShowMission(TutorialMission.SaleMan);
        }

        public void NextStep()
        {
            // An empty queue marks the tutorial finished by saving "Done", which PreSetup reads on
            // the next launch.
            if (tutorials.Count > 0)
            {
                currentStep = null;
                currentStep = tutorials.Dequeue();
                StartCoroutine(WaitToNextStep());
            }
            else
                SaveStep("Done");
        }

        IEnumerator WaitToNextStep()
        {
            // Type.ToString gives the namespace-qualified name that LoadStep's default uses and
            // GetInstance resolves. Saving it here means a restart resumes at this step even
            // before it starts.
            if (currentStep != null)
                SaveStep(currentStep.GetType().ToString());
            yield return new WaitForSeconds(1f);
            // Steps started while currentIndex is 0 to 3 begin two seconds after NextStep. From
            // the fifth onward, each step waits one second and then for 30 counted taps.
            if (currentIndex > 3)
            {
                while (totalTap < 30) yield return null;
                currentStep.Start();
                totalTap = 0;
                currentIndex++;
            }
            else
            {
                yield return new WaitForSeconds(1f);
                currentStep.Start();
                totalTap = 0;
                currentIndex++;
            }
        }

        public void SaveShowSurvivorUpgrade()
        {
            // Later only the key's existence is checked, so the stored value does not matter.
            SaveGame.Instance.Save(true, SaveGameKeyManager.TUTORIAL_STEP_SURVIVOR);
        }

        public bool IsShowSurvivorUpgrade()
        {
            if (SaveGame.Instance.Exists(SaveGameKeyManager.TUTORIAL_STEP_SURVIVOR))
                return true;
            return false;
        }

        public void SaveStep(string currentStep)
        {
            SaveGame.Instance.Save(currentStep, SaveGameKeyManager.TUTORIAL_STEP);
        }

        string LoadStep()
        {

            if (SaveGame.Instance.Exists(SaveGameKeyManager.TUTORIAL_STEP))
                return SaveGame.Instance.Load<string>(SaveGameKeyManager.TUTORIAL_STEP);
            // A save with no tutorial step begins at BuildBedRoomStep.
            return "VellaDor.Zombie.Tutorial.BuildBedRoomStep";
        }
    }
}
