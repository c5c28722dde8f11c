/*
 * Handles the purchase of one ItemData. It checks the player's balance in the item's currency,
 * spends the price by dispatching a negative change signal for that currency, and then applies the
 * item's effect. The switch reads the balance into current before anything is spent, and the later
 * check compares that same value against the price, so the effect runs exactly when the spend
 * signal was sent. CalculateBonus routes each ItemType to one Apply method, which changes player
 * bonuses or room models in the injected collection and recomputes derived values through
 * ZombieMath. Success is announced with BuyAnItemSuccess, carrying the item.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using UnityEngine;

namespace VellaDor.Zombie.Controller
{
    public class BuyItemCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public ItemData itemData { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public ChangeGasSignal changeGasSignal { get; set; }

        [Inject]
        public ChangeDiamondSignal changeDiamondSignal { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        [Inject]
        public ChangeSurvivorSignal changeSurvivorSignal { get; set; }

        public override void Execute()
        {
            // Stays zero for an unlisted payment type, so such an item is applied only when its
            // price is zero or less.
            BigDouble current = new BigDouble(0);
            Debug.Log("Item ID :" + itemData.Description);
            switch (itemData.paymentType)
            {
                case PaymentType.Gas:
                    current = playerModel.Detail.Gas;
                    // The price is taken off by dispatching its negative. The player data is
                    // changed by whatever handles the signal, not here.
                    if (current >= itemData.Price)
                    {
                        ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SpendGas);
                        changeGasSignal.Dispatch(-itemData.Price);
                    }
                    break;
                case PaymentType.Survivor:
                    current = playerModel.Detail.Survivor;
                    if (current >= itemData.Price)
                    {
                        ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SpendSurvivors);
                        changeSurvivorSignal.Dispatch(-itemData.Price);
                    }
                    break;
                case PaymentType.Diamond:
                    current = playerModel.Detail.Diamond;
                    if (current >= itemData.Price)
                    {
                        ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.SpendDiamonds);
                        changeDiamondSignal.Dispatch(-itemData.Price);
                    }
                    break;
                default:
                    break;
            }

            // current holds the balance read before spending, so this repeats the affordability
            // check from the case above rather than testing what is left.
            if (current >= itemData.Price)
            {
                // OneBox purchases are not added to BoughtItemIDCollection; every other type is
                // added, once per purchase.
                if (itemData.ItemType != ItemType.OneBox)
                {
                    playerModel.Detail.BoughtItemIDCollection.Add(itemData.ID);
                }

                CalculateBonus(itemData);
                dispatcher.Dispatch(GameEvent.BuyAnItemSuccess, itemData);
            }
        }

        /// <summary>
        /// Applies one effect per ItemType, and unlisted types change nothing. Items paid with
        /// diamonds, except the special blueprint box, also raise RewardItem after the effect.
        /// </summary>
        void CalculateBonus(ItemData data)
        {
            switch (data.ItemType)
            {
                case ItemType.AutoCollectProduction:
                    ApplyForAutoCollectProduction(data);
                    break;
                case ItemType.CollectSurvivorWithoutRestart:
                    ApplyForCollectSurvivorWithoutRestart(data);
                    break;
                case ItemType.ProfitBonus:
                    ApplyForProfitBonus(data);
                    break;
                case ItemType.LoadingTimeBonus:
                    ApplyForLoadingTimeBonus(data);
                    break;
                case ItemType.SurvivorProductiveBonus:
                    ApplySurvivorProductiveBonus(data);
                    break;
                case ItemType.RoomLeveUpBonus:
                    ApplyRoomLeveUpBonus(data);
                    break;
                case ItemType.MoveClock:
                    ApplyMoveClock(data);
                    break;
                case ItemType.TapUpgrade:
                    ApplyTapUpgrade(data);
                    break;
                case ItemType.CarUpgrade:
                    ApplyCarUpgrade(data);
                    break;
                case ItemType.ThreeBoxes:
                    ApplyThreeBoxes();
                    break;
                case ItemType.SpecialBluePrintBox:
                    ApplySpecialBluePrintBox();
                    break;
                case ItemType.OneBox:
                    ApplyOneBoxByGas();
                    break;
                case ItemType.RateDisplay:
                    ApplyRateDisplay(data);
                    break;
                default:
                    break;
            }

            if (data.paymentType == PaymentType.Diamond && data.ItemType != ItemType.SpecialBluePrintBox)
            {
                dispatcher.Dispatch(GameEvent.RewardItem, data);
            }
        }

        /// <summary>
        /// Only counts the opening; the box contents are left to whatever handles BuySpecialBox.
        /// </summary>
        void ApplySpecialBluePrintBox()
        {
            Debugger.Log("SpecialBox");
            playerModel.OtherInfo.TotalSpecialBoxOpened ++;
            dispatcher.Dispatch(GameEvent.BuySpecialBox);
        }

        /// <summary>
        /// Adds three toolboxes through the shared SignalManager rather than through an injected
        /// signal.
        /// </summary>
        void ApplyThreeBoxes()
        {
            ServiceLocator.Get<SignalManager>().changeToolboxSignal.Dispatch(3);
        }
        void ApplyOneBoxByGas()
        {
            ServiceLocator.Get<SignalManager>().changeToolboxSignal.Dispatch(1);
            playerModel.OtherInfo.TotalOneBoxGasOpened++;
        }

        /// <summary>
        /// Multiplies each listed room's profit bonus by ItemValue and recomputes its revenue; for
        /// example, a bonus of 2 with ItemValue 1.5 becomes 3. Every listed ID is expected to match
        /// a room in the collection, because the result of Find is used directly.
        /// </summary>
        void ApplyRateDisplay(ItemData data)
        {
            for (int i = 0; i < data.RoomID.Count; i++)
            {
                RoomViewModel viewModel = roomViewModelCollection.Find(e => e.model.Info.ID == data.RoomID[i]);
                viewModel.model.ProfitBonus *= data.ItemValue;
                viewModel.model.RoomRevenue = ZombieMath.RoomRevenue(viewModel.model, playerModel);
            }

            dispatcher.Dispatch(GameEvent.ShowRevenueRate, data);
        }

        /// <summary>
        /// The survivor bonus is additive: ItemValue is added, and the total is then recomputed
        /// from the whole player.
        /// </summary>
        void ApplySurvivorProductiveBonus(ItemData data)
        {
            playerModel.Bonus.SurvivorProfitBonus += data.ItemValue;
            playerModel.Bonus.TotalSurivorProfitBonus = ZombieMath.TotalSurvivorProfitBonus(playerModel);
        }

        /// <summary>
        /// Adds ItemValue to each listed room's level-up price bonus, then refreshes that room's
        /// next upgrade price from it.
        /// </summary>
        void ApplyRoomLeveUpBonus(ItemData data)
        {
            for (int i = 0; i < data.RoomID.Count; i++)
            {
                RoomViewModel viewModel = roomViewModelCollection.Find(e => e.model.Info.ID == data.RoomID[i]);
                viewModel.model.LevelUpPriceUpgradeBonus += data.ItemValue;
                viewModel.model.NextUpgradePrice = ZombieMath.RoomNextLevelUpgradePrice(viewModel.model);
            }
        }

        /// <summary>
        /// Car level rises by one per purchase, while the distance bonus compounds by
        /// multiplication.
        /// </summary>
        void ApplyCarUpgrade(ItemData data)
        {
            playerModel.Car.Level++;
            playerModel.Car.DistanceBonus *= data.ItemValue;
        }

        /// <summary>
        /// The tap bonus is replaced by ItemValue rather than accumulated, then doubled while
        /// IsApplyFogAway is set; for example, ItemValue 3 with fog away gives 6.
        /// </summary>
        void ApplyTapUpgrade(ItemData data)
        {
            playerModel.Tap.Level++;
            playerModel.Tap.ProfitBonus = data.ItemValue;
            if (playerModel.Bonus.IsApplyFogAway)
            {
                playerModel.Tap.ProfitBonus *= 2f;
            }
        }

        /// <summary>
        /// A first room ID of -1 means all rooms: the player-wide loading-time bonus is multiplied
        /// and every room's total loading time is recomputed. Otherwise each listed room's own
        /// bonus is multiplied, and only those rooms are recomputed.
        /// </summary>
        void ApplyForLoadingTimeBonus(ItemData data)
        {
            if (data.RoomID[0] == -1)
            {
                playerModel.Bonus.LoadingTimeBonus *= data.ItemValue;

                for (int i = 0; i < roomViewModelCollection.Count; i++)
                {
                    RoomViewModel viewModel = roomViewModelCollection[i];
                    viewModel.model.TotalLoadingTime = ZombieMath.TotalRoomLoadingTime(viewModel.model, playerModel);
                }
            }
            else
            {
                for (int i = 0; i < data.RoomID.Count; i++)
                {
                    RoomViewModel viewModel = roomViewModelCollection.Find(e => e.model.Info.ID == data.RoomID[i]);
                    viewModel.model.LoadingTimeBonus *= data.ItemValue;
                    viewModel.model.TotalLoadingTime = ZombieMath.TotalRoomLoadingTime(viewModel.model, playerModel);
                }
            }
        }

        /// <summary>
        /// Only the first listed room is affected. The model flag is set even when the room has no
        /// view; view animations and the signal run only when a view exists.
        /// </summary>
        void ApplyForAutoCollectProduction(ItemData data)
        {
            RoomViewModel viewModel = roomViewModelCollection.Find(e => e.model.Info.ID == data.RoomID[0]);
            viewModel.model.AutoCollectProduction = true;

            if (viewModel.view != null)
            {
                viewModel.view.ShowCharacter(true);
                viewModel.view.FirstEnableSurvivorAnimation();
                viewModel.view.autoCollectProductionSignal.Dispatch();
            }
        }

        /// <summary>
        /// Dispatches the number of survivors that can be collected now as a positive survivor
        /// change.
        /// </summary>
        void ApplyForCollectSurvivorWithoutRestart(ItemData data)
        {
            changeSurvivorSignal.Dispatch(ZombieMath.NumberOfSurvivorCanBeCollected(playerModel));
        }

        /// <summary>
        /// Profit items paid with diamonds raise the permanent bonus additively. Other profit items
        /// multiply the player or room profit bonus, using the same rule that -1 means all rooms as
        /// for loading time.
        /// </summary>
        void ApplyForProfitBonus(ItemData data)
        {
            if (data.paymentType == PaymentType.Diamond)
            {
                // While the permanent bonus is exactly 1, ItemValue - 1 is added so the result
                // equals ItemValue: 1 with ItemValue 2 becomes 2, not 3. After that the full
                // ItemValue is added, so 2 plus 2 gives 4.
                playerModel.Bonus.PermamentProfitBonus += playerModel.Bonus.PermamentProfitBonus == 1f ? data.ItemValue - 1f : data.ItemValue;
                ZombieMath.ReCalculatedAllRoomRevenue(roomViewModelCollection, playerModel);
                dispatcher.Dispatch(GameEvent.PermamentProfitBonus);
            }
            else
            {
                if(data.RoomID[0] == -1)
                {
                    playerModel.Bonus.ProfitBonus *= data.ItemValue;
                    for (int i = 0; i < roomViewModelCollection.Count; i++)
                    {
                        RoomViewModel viewModel = roomViewModelCollection[i];
                        viewModel.model.RoomRevenue = ZombieMath.RoomRevenue(viewModel.model, playerModel);
                    }
                }
                else
                {
                    for (int i = 0; i < data.RoomID.Count; i++)
                    {
                        RoomViewModel viewModel = roomViewModelCollection.Find(e => e.model.Info.ID == data.RoomID[i]);
                        viewModel.model.ProfitBonus *= data.ItemValue;
                        viewModel.model.RoomRevenue = ZombieMath.RoomRevenue(viewModel.model, playerModel);
                    }
                }
                dispatcher.Dispatch(GameEvent.OnChangeRevenuerate);
            }
        }

        /// <summary>
        /// Advances the production clock of every unlocked room by ItemValue hours. A room without
        /// auto-collect stops at one full cycle holding one revenue's worth. An auto-collect room
        /// banks one revenue for each whole cycle passed and keeps the remainder on its clock.
        /// </summary>
        void ApplyMoveClock(ItemData data)
        {
            // ItemValue is cut to whole hours before it becomes seconds, so 2.7 gives 7200.
            int totalSeconds = (int)data.ItemValue * 60 * 60;

            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].model.IsUnlocked == false)
                {
                    continue;
                }

                RoomViewModel viewModel = roomViewModelCollection[i];
                float current = totalSeconds + viewModel.model.CurrentLoadingTime;

                if (viewModel.model.AutoCollectProduction == false)
                {
                    // Example: total 60 s, current 50 s and 3600 s added gives 3650 ≥ 60, so the
                    // room is filled to one cycle and the extra time is dropped.
                    if (viewModel.model.TotalLoadingTime <= current)
                    {
                        viewModel.model.CurrentRoomRevenue = viewModel.model.RoomRevenue;
                        viewModel.model.CurrentLoadingTime = viewModel.model.TotalLoadingTime;
                        if (viewModel.view != null)
                            viewModel.view.SetGasProduction(ZombieMath.ConvertToWackyString(viewModel.model.CurrentRoomRevenue, 2));
                    }
                    else
                    {
                        viewModel.model.CurrentLoadingTime = current;
                    }
                }
                else
                {
                    // Example: total 60 s and current 3650 s give floor(60.83) = 60 revenues
                    // added, with 3650 % 60 = 50 s left on the clock.
                    viewModel.model.CurrentRoomRevenue += viewModel.model.RoomRevenue * Mathf.Floor(current / viewModel.model.TotalLoadingTime);
                    viewModel.model.CurrentLoadingTime = current % viewModel.model.TotalLoadingTime;
                    if (viewModel.view != null)
                        viewModel.view.SetGasProduction(ZombieMath.ConvertToWackyString(viewModel.model.CurrentRoomRevenue, 2));
                }
            }
        }
    }
}
