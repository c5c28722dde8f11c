/*
 * Shows the result of a lucky-wheel spin and applies the reward. LuckySpinStartMediator sets
 * rewardType before this popup opens. Open resets the wheel's spinning flag, slides the panel in
 * and runs SpinReward, which plays a sound, fills the labels, raises a signal or changes player
 * data, and spawns an effect after a delay. The buttons then either reopen the wheel for the
 * TwoLuckySpin reward, return the game to the normal state, or start coffee time. Close slides the
 * panel out and sends the effect back to the pool.
 */
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.mediation.impl;
using System.Collections;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class LuckySpinEndMediator : EventMediator, IPopupView
    {
        public LuckyRewardType rewardType;

        [Inject]
        public LuckySpinEndView view { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public SignalManager signalManager { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModel { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        private GameObject mRewardFxObj;

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.LuckySpinEnd, this);
            // Registering with the ServiceLocator lets LuckySpinStartMediator find this instance
            // to set rewardType before opening it.
            ServiceLocator.Set<LuckySpinEndMediator>(this);
            view.btnAwesome.OnClick += OnBtnAwesomeClick;
            // Stays hidden until the popup controller opens it.
            gameObject.SetActive(false);
            view.CoffeeTimeRewardsActiveButton.OnClick += OnCoffeeTimeRewardsActiveButtonClick;
            view.btnSaveIt.OnClick += View_btnSaveIt_OnClick;
        }

        /// <summary>
        /// Leaves the coffee-time panel without activating it; IsSuperCoffeeTimeAvailable, set in
        /// SuperCoffeeTime, is not cleared here.
        /// </summary>
        private void View_btnSaveIt_OnClick()
        {
            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
            gameState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            ServiceLocator.Get<PopupController>().CloseCurrentPopup();
        }

        /// <summary>
        /// Passes false to OpenAllButton, where the other handlers pass true. The CoffeTime state
        /// is set and dispatched before the popup closes and the coffee-time effect and signal
        /// start.
        /// </summary>
        private void OnCoffeeTimeRewardsActiveButtonClick()
        {
            ServiceLocator.Get<ButtonController>().OpenAllButton(false);
            gameState.currentState = GameState.CoffeTime;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            popupController.CloseCurrentPopup();
            ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeActivated();
            ServiceLocator.Get<SignalManager>().coffeeTimeSignal.Dispatch();
        }

        private void OnBtnAwesomeClick()
        {
            // For the TwoLuckySpin reward the wheel popup opens again at once so the new spins can
            // be used, and the game state is left unchanged.
            if (rewardType == LuckyRewardType.TwoLuckySpin)
            {
                ServiceLocator.Get<PopupController>().CloseCurrentPopup(false);
                ServiceLocator.Get<PopupController>().Open(GamePopup.LuckySpinStart);
            }
            else
            {
                ServiceLocator.Get<ButtonController>().OpenAllButton(true);
                gameState.currentState = GameState.Normal;
                dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
                ServiceLocator.Get<PopupController>().CloseCurrentPopup();
            }
        }

        /// <summary>
        /// Reward types without a case do nothing. Diamond amounts are 10, 5 and 25 for
        /// TenDiamonds, ThreeDiamonds and FifteenDiamonds; because PlusDiamonds uses the smaller
        /// effect only below 5, all three show the larger one.
        /// </summary>
        private void SpinReward(LuckyRewardType rewardType)
        {
            switch (rewardType)
            {
                case LuckyRewardType.TenDiamonds:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup1);
                    PlusDiamonds(10);
                    break;
                case LuckyRewardType.OneToolBox:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup5);
                    PlusToolBox(1);
                    break;
                case LuckyRewardType.Survivors:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup2);
                    // 50 plus 2% of current survivors, rounded up: 1000 survivors give 50 + 20 =
                    // 70, which PlusSurvivor shows with the large effect.
                    PlusSurvivor(50d + System.Math.Ceiling(BigDouble.ToDouble(playerData.Detail.Survivor) * 0.02f));
                    break;
                case LuckyRewardType.FogAway:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup2);
                    PlusFogAway(ZombieGameConstant.FogAwayOneHour);
                    break;
                case LuckyRewardType.ThreeDiamonds:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup3);
                    PlusDiamonds(5);
                    break;
                case LuckyRewardType.SuperCoffeeTime:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup5);
                    SuperCoffeeTime();
                    break;
                case LuckyRewardType.TwoLuckySpin:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup1);
                    PlusLuckySpin(2);
                    break;
                case LuckyRewardType.TwentySurvivors:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup2);
                    // 20 plus 0.5% of current survivors, rounded up: 1000 survivors give 20 + 5 =
                    // 25, which is below 30 and gets the small effect.
                    PlusSurvivor(20d + System.Math.Ceiling(BigDouble.ToDouble(playerData.Detail.Survivor) * 0.005f));
                    break;
                case LuckyRewardType.FifteenDiamonds:
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup2);
                    PlusDiamonds(25);
                    break;
            }
        }

        private void PlusLuckySpin(int number)
        {
            StartCoroutine(CreateFX(ResourceConfig.FXLuckySpinExtraSpin));
            view.lbrewardNumber.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_20"), number.ToString()) + (number > 1 ? I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_21") : I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_21"));
            // A positive count adds spins; LuckySpinStartMediator dispatches -1 on the same signal
            // to spend one.
            signalManager.changeLuckySpinSignal.Dispatch(number);
        }

        private void PlusPayDay(int seconds)
        {
            StartCoroutine(CreateFX(ResourceConfig.FXLuckySpinExtraSpin));
            view.lbrewardNumber.text = string.Empty;
            playerData.Bonus.FacebookTimeRemain += seconds;
        }

        /// <summary>
        /// Sets every room's level-up price factor to 0.5 for 20 seconds, then sets it back to 1.
        /// </summary>
        private IEnumerator PlusUpgradeRoutine()
        {
            for (int i = 0; i < roomViewModel.Count; i++)
            {
                roomViewModel[i].model.LevelUpPriceReduceTemp = 0.5f;
            }
            yield return new WaitForSeconds(20f);
            for (int i = 0; i < roomViewModel.Count; i++)
            {
                roomViewModel[i].model.LevelUpPriceReduceTemp = 1f;
            }
        }

        public void PlusUpgrade()
        {
            StartCoroutine(CreateFX(ResourceConfig.FXLuckySpinLevelUpDiscount));
            view.lbrewardNumber.text = I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_23");
            view.lbrewardInfo.text = I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_14");
            // Started through routineRunner rather than on this popup's own coroutines.
            routineRunner.StartCoroutine(PlusUpgradeRoutine());
        }

        public void PlusFogAway(int seconds)
        {
            gameState.currentState = GameState.Normal;
            StartCoroutine(CreateFX(ResourceConfig.FXLuckySpinYoloBoost));
            view.lbrewardNumber.text = string.Empty;
            view.lbrewardInfo.text = I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_12");

            // If fog-away is not running, the signal starts it for one hour. Otherwise the
            // remaining time is extended, and any total above FogAwaySecond is set to exactly
            // FogAwaySecond.
            if (!playerData.Bonus.IsApplyFogAway)
            {
                ServiceLocator.Get<SignalManager>().fogAwayActiveSignal.Dispatch(false, ZombieGameConstant.FogAwayOneHour);
            }
            else
            {
                if (ZombieGameConstant.FogAwaySecond < System.TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain + seconds).TotalSeconds)
                {
                    playerData.Bonus.FogAwayTimeRemain = ZombieGameConstant.FogAwaySecond;
                }
                else
                {
                    playerData.Bonus.FogAwayTimeRemain += seconds;
                }
            }
        }

        public void SuperCoffeeTime()
        {
            view.lbrewardNumber.text = string.Empty;
            view.lbrewardInfo.text = string.Empty;
            // Swaps to the coffee-time panel so its activate and save buttons replace btnAwesome's
            // panel.
            view.ShowCoffeeTimeRewards();
            // Zeroes the coffee countdown and marks super coffee time as available before
            // GetSuperCoffeeTime is dispatched.
            playerData.Detail.MakingCoffeeTimeCountDown = 0;
            playerData.Bonus.IsSuperCoffeeTimeAvailable = true;
            dispatcher.Dispatch(GameEvent.GetSuperCoffeeTime);
        }

        public void PlusDiamonds(int value)
        {
            if (value < 5)
            {
                StartCoroutine(CreateFX(ResourceConfig.FXLuckySpin3Diamonds));
            }
            else
            {
                StartCoroutine(CreateFX(ResourceConfig.FXLuckySpin10Diamonds));
            }
            view.lbrewardNumber.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_24"), value.ToString());
            signalManager.changeDiamondSignal.Dispatch(value);
        }

        public void PlusToolBox(int value)
        {
            StartCoroutine(CreateFX(ResourceConfig.FXLuckySpinToolbox));
            // Shows the count followed by a localized term chosen by whether the count is above 1.
            view.lbrewardNumber.text = value + (value > 1 ? I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_25") : I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_26"));
            signalManager.changeToolboxSignal.Dispatch(value);
        }

        public void PlusSurvivor(BigDouble value)
        {
            if (value < 30)
            {
                StartCoroutine(CreateFX(ResourceConfig.FXLuckySpin20Survivors));
            }
            else
            {
                StartCoroutine(CreateFX(ResourceConfig.FXLuckySpin100Survivors));
            }
            view.lbrewardNumber.text = BigString.ToString(value, 2) + I2.Loc.ScriptLocalization.Get("TID_LUCKYWHEEL_27");
            signalManager.changeSurvivorSignal.Dispatch(value);
        }

        #region IPopupView implementation
        public void Open()
        {
            // The normal panel is shown first; SpinReward may then switch to the coffee-time
            // panel. lbrewardInfo is cleared so only rewards that set it, such as FogAway, show
            // info text.
            view.ShowNormalRewards();
            dispatcher.Dispatch(GameEvent.UseLuckySpin);
            ServiceLocator.Get<LuckySpinStartMediator>().isSpinning = false;
            // Starts 70 units to the left and slides to the centre over 0.6 s; Close slides it out
            // to the right.
            gameObject.transform.localPosition = Vector3.left * 70;
            PopupController.OpenWithAnimate(transform, Vector3.zero, 0.6f);
            view.lbrewardInfo.text = string.Empty;
            SpinReward(rewardType);
        }

        private IEnumerator CreateFX(string effectName)
        {
            // The 0.6 s wait matches the open slide, so the effect appears once the panel is in
            // place.
            yield return new WaitForSeconds(0.6f);
            // Only the most recent effect is kept in mRewardFxObj, and it is the one DisableFX
            // recycles.
            mRewardFxObj = ObjectPool.Spawn(effectName);
            mRewardFxObj.transform.SetParent(view.effectRoot.transform);
            GameUtils.ResetToDefaultValue(mRewardFxObj.transform);
        }

        public void Close()
        {
            PopupController.OpenWithAnimate(transform, Vector3.right * 70, 0.8f);
            StartCoroutine(DisableFX());
        }

        private IEnumerator DisableFX()
        {
            // Waits 0.6 s while the panel starts sliding out before the effect returns to the
            // pool.
            yield return new WaitForSeconds(0.6f);
            if (mRewardFxObj != null)
            {
                ObjectPool.Recycle(mRewardFxObj);
            }
        }

        public GamePopup Name
        {
            // This is the key that OnRegister uses in PopupDict.
            get { return GamePopup.LuckySpinEnd; }
        }
        #endregion
    }
}
