/*
 * Groups injected signals, player data, game state, the context's event dispatcher and three
 * analytics services on one object. After injection, PostConstruct hands the instance to
 * ServiceLocator.Set, so code outside the injection graph can reach them through one shared
 * object. Most members are filled by the container through [Inject]. The exception is
 * playerDataResponse, which has no [Inject] and stays null until other code assigns it. Callers
 * should only read these properties after PostConstruct has run.
 */
using VellaDor.Zombie.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Big;
using UnityEngine;
using VellaDor.Zombie.Service.Server;
using VellaDor.Utils;

namespace VellaDor.Zombie
{
	public class SignalManager
	{
		/// <summary>
		/// Not injected; remains null until assigned elsewhere.
		/// </summary>
		public PlayerDataResponse playerDataResponse { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public TapSignal tapSignal { get; set; }

		[Inject]
		public DailyDoubleSignal dailyDoubleSignal { get; set; }


		[Inject]
		public ChangeGasSignal changeGasSignal { get; set; }

		[Inject]
		public FacebookExtendTimeSignal facebookExtendTimeSignal{ get; set;}


		[Inject]
		public ChangeLuckySpinSignal changeLuckySpinSignal { get; set; }

		[Inject]
		public ChangeToolboxSignal changeToolboxSignal { get; set; }

		[Inject]
		public ChangeDiamondSignal changeDiamondSignal { get; set; }

		[Inject]
		public ChangeSurvivorSignal changeSurvivorSignal { get; set; }

		[Inject]
		public CollectGasSignal collectGasSignal { get; set; }

		[Inject]
		public RoomRevenueCountdownFinishedSignal roomRevenueCountdownFinishedSignal { get; set; }


		/// <summary>
		/// Named binding: the container supplies the context-level dispatcher, not an arbitrary
		/// IEventDispatcher.
		/// </summary>
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		[Inject]
		public RoomUnlockSuccessSignal roomUnlockSuccessSignal { get; set; }
		 

		[Inject]
		public RoomLevelUpSignal roomLevelUpSignal{ get; set; }

		[Inject]
		public BuyItemSignal buyItemSignal{ get; set; }

		[Inject]
		public AddFacebookFriendFinishedSignal addFriendSignal{ get; set; }

		[Inject]
		public IGlobalGameState gameState{ get; set; }

		[Inject]
		public FogAwayActiveSignal fogAwayActiveSignal { get; set; }

		[Inject]
		public CoffeeTimeActiveSignal coffeeTimeSignal { get; set; }

		[Inject]
		public ViewVideoAdFinishedSignal viewVideoFinishedSignal { get; set; }



		/// <summary>
		/// The three analytics properties share one interface type and are told apart only by their
		/// AnalyticProvider binding key.
		/// </summary>
		[Inject(AnalyticProvider.Google)]
		public IGameAnalyticsService googleAnalytics{ get; set; }

		[Inject(AnalyticProvider.Flury)]
		public IGameAnalyticsService fluryAnalytics { get; set; }

		[Inject(AnalyticProvider.Adjust)]
		public IGameAnalyticsService adjustAnalytics { get; set; }

		[Inject]
		public PauseSignal pauseSignal { get; set; }

		[Inject]
		public ResumeSignal resumeSignal { get; set; } 

		[Inject]
		public QuitGameSignal QuitGameSignal { get; set; }

		/// <summary>
		/// Runs after every [Inject] property has been set, so the instance shared through
		/// ServiceLocator is already fully wired.
		/// </summary>
		[PostConstruct]
		public void PostConstruct()
		{
			VellaDor.Utils.ServiceLocator.Set (this);
		}
	}
}
