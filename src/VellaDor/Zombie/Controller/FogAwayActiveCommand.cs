/*
 * Manages the fog-away boost timer and its profit multiplier. A start run only sets the remaining
 * time and starts a countdown. A user run also stamps the use time and counts it. It then either
 * restarts the countdown if the boost is already applied, or applies FogAwayProfitBonus to all
 * profit and every room's RoomRevenue. When the countdown ends, ResetFogAway divides the
 * multiplier back out once.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.Service;
using UnityEngine;

namespace VellaDor.Zombie.Controller

{
    public class FogAwayActiveCommand : Command
    {
        /// <summary>
        /// Copied from time so this instance's countdown coroutine waits that long.
        /// </summary>
        private int seconds;

        // The running countdown, whichever command started it.
        private static Coroutine countDown;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public int time { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModels { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public AlleyDateTime dateTime { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public bool isStartCommand { get; set; }

        public override void Execute()
        {
            if (isStartCommand)
            {
                // No multiplier is applied here; ResetFogAway will only undo one if IsApplyFogAway
                // is already true.
                playerData.Bonus.FogAwayTimeRemain = time;
                seconds = time;
                countDown = routineRunner.StartCoroutine(CountDown());
            }
            else
            {
                playerData.Detail.LastTimeUsedFogAway = dateTime.Now().Ticks;

                playerData.Bonus.FogAwayTimeRemain = time;
                seconds = time;
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.ClickOnButton, false, 1.0f);
                playerData.OtherInfo.TotalYoloBoostUsed++;
                // A repeat use restarts the timer instead of multiplying again, so with a bonus of
                // 2 revenue stays doubled rather than quadrupled.
                if (playerData.Bonus.IsApplyFogAway)
                {
                    // Stopping the previous countdown keeps it from ending the renewed boost
                    // early.
                    routineRunner.StopCoroutine(countDown);
                    countDown = routineRunner.StartCoroutine(CountDown());
                    dispatcher.Dispatch(GameEvent.ViewVideoFogAwayFinished);
                }
                else
                {
                    countDown = routineRunner.StartCoroutine(CountDown());
                    playerData.Bonus.IsApplyFogAway = true;
                    ZombieMath.IncreaseAllProfit(ZombieGameConstant.FogAwayProfitBonus, playerData);
                    for (int i = 0; i < roomViewModels.Count; i++)
                    {
                        roomViewModels[i].model.RoomRevenue *= ZombieGameConstant.FogAwayProfitBonus;
                    }
                    dispatcher.Dispatch(GameEvent.ViewVideoFogAwayFinished);
                    dispatcher.Dispatch(GameEvent.OnChangeRevenuerate);
                }
            }
        }

        private IEnumerator CountDown()
        {
            yield return new WaitForRealSeconds(seconds);
            ResetFogAway();
        }
        private void ResetFogAway()
        {
            // Guarded so the division runs only while the boost is applied: with a bonus of 2,
            // RoomRevenue goes from 10 to 20 on apply and back to 10 here.
            if (playerData.Bonus.IsApplyFogAway)
            {
                ZombieMath.IncreaseAllProfit(1 / ZombieGameConstant.FogAwayProfitBonus, playerData);
                for (int i = 0; i < roomViewModels.Count; i++)
                {
                    roomViewModels[i].model.RoomRevenue *= 1 / ZombieGameConstant.FogAwayProfitBonus;
                }
                playerData.Bonus.IsApplyFogAway = false;
                dispatcher.Dispatch(GameEvent.OnChangeRevenuerate);
            }
        }
    }
}
