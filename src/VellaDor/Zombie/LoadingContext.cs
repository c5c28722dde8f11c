/*
 * StrangeIoC context for the loading scene: on top of the base SignalContext bindings it maps the
 * social service and three named analytics services as cross-context singletons, and routes
 * StartSignal to LoadingCommand.
 */
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.Service;
using strange.extensions.context.impl;
using UnityEngine;


namespace VellaDor.Zombie
{
    public class LoadingContext : SignalContext
    {
        public LoadingContext(MonoBehaviour contextView) : base(contextView)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();
            // One GooglePlayService instance serves both ISocialService and IGamePlaySocialService
            // under the GooglePlay name, and CrossContext makes it reachable from other contexts.
            injectionBinder.Bind<ISocialService>()
                .Bind<IGamePlaySocialService>()
                .To<GooglePlayService>()
                .ToSingleton()
                .ToName(SocialServiceProvider.GooglePlay)
                .CrossContext();
            // All three share IGameAnalyticsService, so consumers must inject by AnalyticProvider
            // name to get a specific one.
            injectionBinder.Bind<IGameAnalyticsService>().To<VellaDor.Service.GoogleAnalyticsService>().ToName(AnalyticProvider.Google).ToSingleton().CrossContext();
            injectionBinder.Bind<IGameAnalyticsService>().To<VellaDor.Service.Analytics.AdjustAnalyticsService>().ToName(AnalyticProvider.Adjust).ToSingleton().CrossContext();
            injectionBinder.Bind<IGameAnalyticsService>().To<VellaDor.Service.FluryAnalyticsService>().ToName(AnalyticProvider.Flury).ToSingleton().CrossContext();
            commandBinder.Bind<StartSignal>().To<LoadingCommand>();
        }

        protected override void postBindings()
        {
            base.postBindings();
        }
    }
}
