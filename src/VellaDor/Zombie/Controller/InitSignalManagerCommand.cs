/*
 * Hooks purchase handling to IAPService.OnPurchaseSucceed. On each successful purchase, the
 * handler bumps the counter for the pack matching the product's coin amount and credits that
 * amount as diamonds. It then dispatches IAPService with the product, plus BuySaleOff for sale
 * items.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;
using VellaDor.Service;
using VellaDor.Zombie.UI;
using VellaDor.Utils;
using DG.Tweening;
using UnityEngine;
using VellaDor.Zombie.Model;
using VellaDor.Big;
using VellaDor.Zombie.Service;

namespace VellaDor.Zombie.Controller
{
    public class InitSignalManagerCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public SignalManager signalManager { get; set; }

        [Inject]
        public ButtonController buttonController { get; set; }

        [Inject]
        public ChangeDiamondSignal changeDiamondSignal { get; set; }

        [Inject]
        public GoogleAchievementHandler googleAchievementHandler { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            // The event is static, so each run adds another handler, and each purchase is then
            // handled once per run.
            IAPService.OnPurchaseSucceed += OnPurchaseSucceed;
        }
			
		private void OnPurchaseSucceed(IAPProduct product)
		{
			// Coin amounts other than these four still credit diamonds but update no pack counter.
			switch (product.coin) {
			case 200:
				playerData.OtherInfo.NumberOfSmallPackBought++;
				break;
			case 600:
				playerData.OtherInfo.NumberOfMediumPackBought++;
				break;
			case 4000:
				playerData.OtherInfo.NumberOfBestValueBought++;
				break;
			case 1500:
				playerData.OtherInfo.NumberOfPopularPackBought++;
				break;
			}
			changeDiamondSignal.Dispatch((BigDouble)(double)product.coin);
			dispatcher.Dispatch(GameEvent.IAPService, product);
			if (product.saleoff) {
				dispatcher.Dispatch (GameEvent.BuySaleOff);
			}
		}
	}
}
