/*
 * Turns in-game notification events and coffee-time activation into sliding messages on the
 * notification view.
 */
using UnityEngine;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace VellaDor.Zombie.UI
{
	public class UIIngameNotificationMediator : strange.extensions.mediation.impl.EventMediator
	{
		[Inject]
		public UIIngameNotificationView view { get; set; }
		
		public override void OnRegister()
		{
			dispatcher.AddListener(GameEvent.ShowIngameNotification, OnShowIngameNotification);
			dispatcher.AddListener(GameEvent.CoffeeTimeActivated, OnCoffeeTimeActivated);
		}

		public void OnCoffeeTimeActivated()
		{
			string message;
			// Only a bonus of exactly 2 reads x2; any other value reads x4.
			if (ZombieGameConstant.CoffeTimeProfitBonus == 2)
			{
				message = string.Format(I2.Loc.ScriptLocalization.Get("TID_ACTIVE_CF"), "x2");
			}
			else
			{
				message = string.Format(I2.Loc.ScriptLocalization.Get("TID_ACTIVE_CF"), "x4");
			}
			
			// The coffee-time message slides from y 52 to 36 after 0.5 s and stays for 20 s before
			// sliding back. Ordinary notifications below move from 55 to 26.8 and stay for 2 s.
			view.ShowMessage(message, Vector3.up * 52, Vector2.up * 36, 0.5f, 20f, IconName.CoffeeTimeFull);
		}

		private void OnShowIngameNotification(IEvent payLoad)
		{
			string message = (string)payLoad.data;
			view.ShowMessage(message,Vector3.up * 55,Vector2.up * 26.8f , 0.6f, 2, IconName.Gas);
		}
	}
}
