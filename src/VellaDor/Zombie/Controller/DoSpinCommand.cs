/*
 * Grants the lucky spin reward named by rewardType. Diamonds and survivors are granted by
 * dispatching SignalManager signals, while toolboxes and fog-away time are written straight into
 * player data. Survivor rewards scale with the current survivor count.
 */
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using System;
using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller
{
    public class DoSpinCommand : Command
    {
        [Inject]
        public LuckyRewardType rewardType { get; set; }

        [Inject]
        public SignalManager signalManager { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            // Counted before the switch, so a reward type with no case still counts as a spin.
            playerData.OtherInfo.TotalLuckySpinUsed++;
            switch (rewardType)
            {
                case LuckyRewardType.TenDiamonds:
                    {
                        PlusDiamonds(10);
                        break;
                    }
                case LuckyRewardType.OneToolBox:
                    {
                        PlusToolBox(1);
                        break;
                    }
                case LuckyRewardType.Survivors:
                    {
                        // Adds 50 plus 2% of current survivors rounded up: 1010 survivors gives 50
                        // + ceil(20.2) = 71.
                        PlusSurvivor((BigDouble)(50 + Math.Ceiling(BigDouble.ToDouble(playerData.Detail.Survivor) * 0.02f)));
                        break;
                    }
                case LuckyRewardType.FogAway:
                    {
                        PlusFogAway(ZombieGameConstant.FogAwayOneHour);
                        break;
                    }
                case LuckyRewardType.ThreeDiamonds:
                    {
                        PlusDiamonds(3);
                        break;
                    }
                case LuckyRewardType.SuperCoffeeTime:
                    {
                        SuperCoffeeTime();
                        break;
                    }
                case LuckyRewardType.TwoLuckySpin:
                    break;
                case LuckyRewardType.TwentySurvivors:
                    {
                        // Adds 20 plus 0.5% of current survivors rounded up: 1000 survivors gives
                        // 20 + 5 = 25.
                        PlusSurvivor((BigDouble)(20 + Math.Ceiling(BigDouble.ToDouble(playerData.Detail.Survivor) * 0.005f)));
                        break;
                    }
                case LuckyRewardType.FifteenDiamonds:
                    {
                        PlusDiamonds(15);
                        break;
                    }
            }
        }
        public void PlusPayDay(int seconds)
        {
            playerData.Bonus.FacebookTimeRemain += seconds;
        }
        public void PlusUpgrade()
        {
        }
        public void PlusFogAway(int seconds)
        {
            // The TimeSpan round trip yields the plain sum of seconds. If that sum passes
            // FogAwaySecond, the remaining time is set to exactly that cap; otherwise the seconds
            // are added.
            if (TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain + seconds).TotalSeconds > ZombieGameConstant.FogAwaySecond)
            {
                playerData.Bonus.FogAwayTimeRemain = ZombieGameConstant.FogAwaySecond;
            }
            else
            {
                playerData.Bonus.FogAwayTimeRemain += seconds;
            }
        }
        public void SuperCoffeeTime()
        {
        }
        public void PlusDiamonds(int value)
        {
            // Unlike toolboxes, diamonds are not added here; the value is dispatched on
            // changeDiamondSignal.
            signalManager.changeDiamondSignal.Dispatch((BigDouble)value);
        }
        public void PlusToolBox(int value)
        {
            // Written directly, without the UpdateToolbox event that ChangeToolboxCommand
            // dispatches.
            playerData.Detail.Toolbox += value;

        }
        public void PlusSurvivor(BigDouble value)
        {
            signalManager.changeSurvivorSignal.Dispatch(value);
        }

    }
}
