using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using VellaDor.Zombie;
using Xunit;

namespace Game.Tests
{
    public class SignalContextTests
    {
        public class NameContextViewCommand : Command
        {
            [Inject(ContextKeys.CONTEXT_VIEW)]
            public GameObject contextView { get; set; }

            [Inject("greeting")]
            public string greeting { get; set; }

            public override void Execute()
            {
                contextView.name = greeting;
            }
        }

        private class GreetingContext : SignalContext
        {
            public GreetingContext(MonoBehaviour contextView) : base(contextView)
            {
            }

            protected override void mapBindings()
            {
                base.mapBindings();
                injectionBinder.Bind<string>().ToValue("launched").ToName("greeting");
                commandBinder.Bind<StartSignal>().To<NameContextViewCommand>();
            }
        }

        [Fact]
        public void LaunchRunsTheStartSignalCommandWithItsInjectedValues()
        {
            EngineHost.Reset();
            var root = new GameObject("Root");
            var view = root.AddComponent<ContextView>();
            view.context = new GreetingContext(view);
            Assert.Equal("launched", root.name);
        }
    }
}
