/*
 * Unity entry view for the loading scene; Awake creates the LoadingContext, which performs the
 * bindings, before Start runs.
 */
using VellaDor.Zombie.Common;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace VellaDor.Zombie
{
    public class LoadingGameRoot : ContextView
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher { get; set; }


        void Awake()
        {
            context = new LoadingContext(this);
        }

        private System.Collections.IEnumerator Start()
        {
            yield return null;
        }
    }
}
