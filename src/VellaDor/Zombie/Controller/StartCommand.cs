/*
 * Boots the game. It sets up the math helpers, cancels pending notifications, adds a GameLoop to
 * the context view and binds it as the IGameTimer, and finds the zombie root. It then initialises
 * ad mediation and forwards its video started, finished and skipped callbacks as game events. It
 * also writes a timestamp 24 hours ahead and reads it back into the date service's current time.
 */
using strange.extensions.command.impl;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using UnityEngine;
using VellaDor.Zombie.Service;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;
using strange.extensions.context.api;
using VellaDor.Utils;

namespace VellaDor.Zombie.Controller{
	public class StartCommand : Command {

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView{ get; set;}

		[Inject(ContextKeys.CONTEXT)]
		public IContext  context{ get; set;}

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		[Inject]
		public RoomViewModelCollection roomViewModels { get; set; }

		[Inject]
		public IAdMediation adServices { get; set; }

		[Inject]
		public GameObjectRoot root { get; set; }

		[Inject]
		public ButtonController buttonController { get; set; }

		[Inject]
		public SignalManager signalManager{ get; set; }

		[Inject]
		public INotificationService notificationService { get; set; }

		[Inject]
		public AlleyDateTime dateTime { get; set; }

		public override void Execute(){
            ZombieMath.Init();
            notificationService.CancelAllMessage();
			IGameTimer timer=contextView.AddComponent<GameLoop>();
			
			root.zombie = GameObject.FindGameObjectWithTag("ZombieRoot");
			
			// Binding by value makes this same GameLoop instance the one injected wherever
			// IGameTimer is requested afterwards.
			injectionBinder.Bind<IGameTimer>().ToValue(timer);
			ServiceLocator.Get<AdMediation>().Initialize();
			// Each callback passes the ad provider through as the event payload, so handlers
			// receive the provider that played the video.
			ServiceLocator.Get<AdMediation>().OnVideoStarted((IAdService adsProvider) =>
			{
                ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.VideoAdsStarted,adsProvider);
            });
            ServiceLocator.Get<AdMediation>().OnVideoFinished((IAdService adsProvider) =>
            {
                ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.VideoAdsFinished,adsProvider);
               
            });

            ServiceLocator.Get<AdMediation>().OnVideoSkipped((IAdService adsProvider) => {
                ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.VideoAdsSkipped, adsProvider);
            });
            
            // The value written and the value read both come from Now() plus 24 hours.
            AlleyDateTime.WriteTimestamp(dateTime.Now().AddHours(24));
            
            dateTime.CurrentTime = AlleyDateTime.ReadTimestamp(dateTime.Now().AddHours(24));
            
			ServiceLocator.Get<AdMediation>().InitEvent();
        }

	}
}
