/*
 * StrangeIoC context for the game scene: maps the models, configs and services as singletons, binds
 * every game signal (and the GameEvents that commands answer) to its commands, pairs each view with
 * its mediator, and starts the game through the StartSignal chain.
 */
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.UI;
using VellaDor.Utils;
using UnityEngine;

namespace VellaDor.Zombie
{
    /// <summary>
    /// The StrangeIoC start-up calls mapBindings before Launch, so every binding below exists by
    /// the time Launch resolves anything.
    /// </summary>
    public class GameContext : SignalContext
    {
        /// <summary>
        /// Adds nothing to the base constructor; all bindings come from mapBindings.
        /// </summary>
        public GameContext(MonoBehaviour contextView) : base(contextView)
        {
        }

        /// <summary>
        /// GetInstance needs the IZombieController binding made in mapBindings. The object it
        /// returns is dropped here, but the singleton binding keeps it, so every later injection of
        /// IZombieController gets that same object.
        /// </summary>
        public override void Launch()
        {
            // The zombie controller only answers the game's events and nothing injects it, so the context makes it
            // before the start chain runs.
            injectionBinder.GetInstance<IZombieController>();
            base.Launch();
        }

        /// <summary>
        /// base.mapBindings runs first so the base class's own bindings are in place before these
        /// are added.
        /// </summary>
        protected override void mapBindings()
        {
            base.mapBindings();

            // Models, configs and services
            injectionBinder.Bind<IPlayerData>().To<PlayerData>().ToSingleton();
            injectionBinder.Bind<IGlobalGameState>().To<GameGlobalState>().ToSingleton();
            // ToValue binds an object that already exists: SaveGame.Instance is read once, when
            // the bindings are mapped, and the binder never builds a SaveGame itself.
            injectionBinder.Bind<ISaveGame>().ToValue(SaveGame.Instance);
            injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
            injectionBinder.Bind<IGlobalGameConfig>().To<GlobalGameConfig>().ToSingleton();
            // A Bind without To maps the type to itself, so these are injected by their concrete
            // class rather than through an interface.
            injectionBinder.Bind<RoomViewModelCollection>().ToSingleton();
            injectionBinder.Bind<TotalItemData>().ToSingleton();
            injectionBinder.Bind<AlleyDateTime>().ToSingleton();
            injectionBinder.Bind<SignalManager>().ToSingleton();
            injectionBinder.Bind<IPopupController>().To<PopupController>().ToSingleton();
            injectionBinder.Bind<ButtonController>().ToSingleton();
            injectionBinder.Bind<GameObjectRoot>().ToSingleton();
            injectionBinder.Bind<EffectManager>().ToSingleton();
            injectionBinder.Bind<GoogleAchievementHandler>().ToSingleton();
            injectionBinder.Bind<ZombieConfig>().ToSingleton();
            injectionBinder.Bind<RoomLevelUpAchievementConfig>().ToSingleton();
            // The server response type is bound like a model, so everything that injects it shares
            // the one instance.
            injectionBinder.Bind<VellaDor.Zombie.Service.Server.PlayerDataResponse>().ToSingleton();
            // This is the binding that Launch resolves ahead of the start chain.
            injectionBinder.Bind<IZombieController>().To<ZombieController>().ToSingleton();
            injectionBinder.Bind<IAdMediation>().To<AdMediation>().ToSingleton();
            injectionBinder.Bind<INotificationService>().To<NotificationService>().ToSingleton();
            // A named binding: only an injection that asks for ISocialService with the name
            // SocialServiceProvider.Facebook gets FacebookService, and an unnamed request does not
            // match it.
            injectionBinder.Bind<ISocialService>().To<FacebookService>().ToSingleton().ToName(SocialServiceProvider.Facebook);

            // Signals that only carry news, without a command of their own
            injectionBinder.Bind<ViewVideoAdFinishedSignal>().ToSingleton();
            injectionBinder.Bind<ViewVideoAdSkippedSignal>().ToSingleton();

            // Start chain: the signal manager and the game loop first (the rooms' mediators take the game timer),
            // then the saved game and the rooms
            commandBinder.Bind<StartSignal>()
                .To<InitSignalManagerCommand>()
                .To<StartCommand>()
                .To<LoadDataCommand>()
                .To<CreateRoomCommand>()
                .InSequence()
                .Once();

            // Unlike the start chain, these bindings have no Once, so the command runs on every
            // dispatch.
            commandBinder.Bind<PauseSignal>().To<PauseCommand>();
            commandBinder.Bind<ResumeSignal>().To<ResumeCommand>();
            // These two commands are not InSequence: one dispatch runs both in binding order, and
            // ExportDataToJsonCommand does not wait if QuitGameCommand retains itself.
            commandBinder.Bind<QuitGameSignal>().To<QuitGameCommand>().To<ExportDataToJsonCommand>();

            // Rooms, zombies and resources
            commandBinder.Bind<TapSignal>().To<TapCommand>().To<PlayerLevelUpCommand>();
            // The IZombie the signal carries is injected by type into both commands, so each one
            // sees the same tapped zombie.
            commandBinder.Bind<TapOnZombieSignal>().To<TapOnZombieCommand>().To<KillZombieCommand>();
            commandBinder.Bind<CollectGasSignal>().To<CollectGasCommand>();
            commandBinder.Bind<RoomRevenueCountdownFinishedSignal>().To<RoomRevenueCountdownFinishedCommand>();
            commandBinder.Bind<RoomUnlockSignal>().To<RoomUnlockCommand>();
            commandBinder.Bind<RoomUnlockSuccessSignal>().To<RoomUnlockSuccessComand>();
            commandBinder.Bind<RoomLevelUpSignal>().To<RoomLevelUpCommand>();
            commandBinder.Bind<ReCalculateRoomRevenueSignal>().To<ReCalculateRoomRevenueCommand>();
            commandBinder.Bind<FirstUnlocked9thRoomSignal>().To<FirstUnlocked9thRoomCommand>();
            // The BigDouble amount of the gas, diamond and survivor signals reaches its command by
            // type; ChangeToolboxSignal carries an int instead.
            commandBinder.Bind<ChangeGasSignal>().To<ChangeGasCommand>();
            commandBinder.Bind<ChangeDiamondSignal>().To<ChangeDiamondCommand>();
            commandBinder.Bind<ChangeSurvivorSignal>().To<ChangeSurvivorCommand>();
            commandBinder.Bind<ChangeToolboxSignal>().To<ChangeToolboxCommand>();
            commandBinder.Bind<ChangeLuckySpinSignal>().To<ChangeLuckySpinCommand>();
            commandBinder.Bind<GatherSurvivorSignal>().To<GatherSurvivorCommand>();
            commandBinder.Bind<ToolboxBonusSignal>().To<ToolboxBonusCommand>();
            commandBinder.Bind<YoloBoostAnimationSignal>().To<YoloBoostAnimationCommand>();

            // Shop, lucky wheel and blueprints
            commandBinder.Bind<BuyItemSignal>().To<BuyItemCommand>();
            // GetLuckySpinSignal carries a bool and an int, and both are injected into
            // GetLuckySpinCommand by their types.
            commandBinder.Bind<GetLuckySpinSignal>().To<GetLuckySpinCommand>();
            commandBinder.Bind<OpenBluePrintBoxSignal>().To<OpenBluePrintBoxCommand>();
            commandBinder.Bind<UpgradeRoomWithBluePrintSignal>().To<UpgradeRoomWithBluePrintCommand>();

            // Boosts, offers, moving on and Facebook
            commandBinder.Bind<CoffeeTimeActiveSignal>().To<CoffeeTimeActiveCommand>();
            // FogAwayActiveSignal carries a bool and an int for FogAwayActiveCommand, in the same
            // way as the lucky spin signal.
            commandBinder.Bind<FogAwayActiveSignal>().To<FogAwayActiveCommand>();
            commandBinder.Bind<DailyDoubleSignal>().To<DailyDoubleCommand>();
            commandBinder.Bind<FacebookExtendTimeSignal>().To<FacebookExtendTimeCommand>();
            commandBinder.Bind<MovingOnStartSignal>().To<MovingOnStartCommand>();
            commandBinder.Bind<AddFacebookFriendFinishedSignal>().To<AddFacebookFriendFinishedCommand>();

            // GameEvents that commands answer
            commandBinder.Bind(GameEvent.VideoAdsFinished).To<ViewVideoAdFinishedCommand>();
            commandBinder.Bind(GameEvent.VideoAdsSkipped).To<ViewVideoAdsSkippedCommand>();
            commandBinder.Bind(GameEvent.NotEnoughGas).To<NotEnoughGasCommand>();

            // Views and their mediators
            mediationBinder.Bind<RoomView>().To<RoomMediator>();
            mediationBinder.Bind<RoomHUDView>().To<RoomHUDMediator>();
            mediationBinder.Bind<PlayerInfoView>().To<PlayerInfoMediator>();
            mediationBinder.Bind<UIUpgradeView>().To<UIUpgradeMediator>();
            mediationBinder.Bind<LevelUpView>().To<LevelUpMediator>();
            mediationBinder.Bind<AddFriendView>().To<AddFriendMediator>();
            mediationBinder.Bind<UIHUDBottomButtonView>().To<UIHUDBottomButtonMediator>();
            mediationBinder.Bind<GoView>().To<GoMediator>();
            mediationBinder.Bind<CloseButtonView>().To<CloseButtonMediator>();
            mediationBinder.Bind<UIIngameNotificationView>().To<UIIngameNotificationMediator>();
            mediationBinder.Bind<CommingBackPopupView>().To<CommingBackPopupMediator>();
            // Walker, FlyPig and TutorialWalker are mediated like the other views even though
            // their names lack the View suffix.
            mediationBinder.Bind<Walker>().To<WalkerMediator>();
            mediationBinder.Bind<FlyPig>().To<FlyPigMediator>();
            mediationBinder.Bind<TutorialWalker>().To<TutorialWalkerMediator>();
            mediationBinder.Bind<UIShopView>().To<UIShopMediator>();
            // Each UIItemElementView instance gets its own UIItemElementMediator, since mediators
            // are made per view, not per type.
            mediationBinder.Bind<UIItemElementView>().To<UIItemElementMediator>();
            mediationBinder.Bind<SpendSurvivorConfirmView>().To<SpendSurvivorConfirmMediator>();
            mediationBinder.Bind<UIPopupPanelView>().To<UIPopupPanelMediator>();
            mediationBinder.Bind<SaleOffPopUpView>().To<SaleOffPopUpMediator>();
            mediationBinder.Bind<UIButtonSaleOffView>().To<UIButtonSaleOffMediator>();
            mediationBinder.Bind<UIButtonLuckyWheelView>().To<UIButtonLuckyWheelMediator>();
            mediationBinder.Bind<LuckyWheelOverviewView>().To<LuckyWheelOverviewMediator>();
            mediationBinder.Bind<LuckySpinStartView>().To<LuckySpinStartMediator>();
            mediationBinder.Bind<LuckySpinEndView>().To<LuckySpinEndMediator>();
            mediationBinder.Bind<ToolBoxPopupView>().To<ToolBoxPopupMediator>();
            mediationBinder.Bind<OpenBlueBoxView>().To<OpenBlueBoxMediator>();
            mediationBinder.Bind<OpenBlueBoxPopupView>().To<OpenBlueBoxPopupMediator>();
            mediationBinder.Bind<BluePrintPopupView>().To<BluePrintPopupMediator>();
            mediationBinder.Bind<BluePrintUnavailablePopupView>().To<BluePrintUnavailablePopupMediator>();
            mediationBinder.Bind<CoffeeTimeView>().To<CoffeeTimeMediator>();
            mediationBinder.Bind<CoffeeTimeStartPopupView>().To<CoffeeTimeStartPopupMediator>();
            mediationBinder.Bind<CoffeeTimeFinishPopupView>().To<CoffeeTimeFinishPopupMediator>();
            mediationBinder.Bind<FogAwayView>().To<FogAwayMediator>();
            mediationBinder.Bind<FogAwayStartPopupView>().To<FogAwayStartPopupMediator>();
            mediationBinder.Bind<FogAwayFinishPopupView>().To<FogAwayFinishPopupMediator>();
            mediationBinder.Bind<PaydayPopupStartView>().To<PaydayPopupStartMediator>();
            mediationBinder.Bind<PaydayPopupFinishView>().To<PaydayPopupFinishMediator>();
            mediationBinder.Bind<TripleRewardPopupView>().To<TripleRewardPopupMediator>();
            mediationBinder.Bind<MovingOnPreperationPopupView>().To<MovingOnPreparationPopupMediator>();
            mediationBinder.Bind<MovingOnReadyPopupView>().To<MovingOnReadyPopupMediator>();
            mediationBinder.Bind<MovingOnFinishedPopupView>().To<MovingOnFinishedPopupMediator>();
            mediationBinder.Bind<UIMovingOnHelperView>().To<UIMovingOnHelperMediator>();
            mediationBinder.Bind<RestartMovingOnElementView>().To<RestartMovingOnElementMediator>();
            mediationBinder.Bind<SurvivorInfoPopupView>().To<SurvivorInfoPopupMediator>();
            mediationBinder.Bind<FacebookLoginPopupView>().To<FacebookLoginPopupMediator>();
            mediationBinder.Bind<UIFacebookCountDownView>().To<UIFacebookCountDownMediator>();
            mediationBinder.Bind<UIFacebookExtendTimePopupView>().To<UIFacebookExtendTimePopupMediator>();
            mediationBinder.Bind<ProgressSyncPopupView>().To<ProgressSyncPopupMediator>();
            mediationBinder.Bind<ProgressSyncSuccessPopupView>().To<ProgressSyncSuccessPopupMediator>();
            mediationBinder.Bind<ProgressSyncConfirmPopupView>().To<ProgressSyncConfirmPopupMediator>();
            mediationBinder.Bind<PlayerInfoPopupView>().To<PlayerInfoPopupMediator>();
            mediationBinder.Bind<RateUsPopupView>().To<RateUsPopupMediator>();
            // The order of this list has no effect; each mediator attaches only when its view
            // registers.
            mediationBinder.Bind<NoInternetPopupView>().To<NoInternetPopupMediator>();
        }
    }
}
