// StrangeIoC stand-in: contexts (their binders, the core bindings, start-up) and the ContextView that holds one.
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    public interface IContext
    {
    }

    /// <summary>Names of the bindings every context makes: itself, its GameObject and its event dispatcher.</summary>
    public enum ContextKeys
    {
        CONTEXT,
        CONTEXT_VIEW,
        CONTEXT_DISPATCHER
    }
}

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }

        protected virtual void OnDestroy()
        {
            Context made = context as Context;
            if (made != null)
            {
                made.OnRemove();
            }
        }
    }

    /// <summary>Made by its ContextView, a context binds its core values, runs mapBindings and postBindings, injects
    /// the ContextView, registers the views below it and launches.</summary>
    public class Context : IContext
    {
        private static readonly List<Context> contexts = new List<Context>();

        private readonly MonoBehaviour contextView;

        public InjectionBinder injectionBinder { get; private set; }

        public CommandBinder commandBinder { get; private set; }

        public MediationBinder mediationBinder { get; private set; }

        public Context(MonoBehaviour contextView)
        {
            this.contextView = contextView;
            // Cross-context bindings live as long as some context does.
            if (contexts.Count == 0)
            {
                InjectionBinder.crossContextBindings.Clear();
            }
            contexts.Add(this);
            IEventDispatcher dispatcher = new EventDispatcher();
            injectionBinder = new InjectionBinder();
            injectionBinder.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT);
            injectionBinder.Bind<GameObject>().ToValue(contextView.gameObject).ToName(ContextKeys.CONTEXT_VIEW);
            injectionBinder.Bind<IEventDispatcher>().ToValue(dispatcher).ToName(ContextKeys.CONTEXT_DISPATCHER);
            commandBinder = new CommandBinder(injectionBinder, dispatcher);
            mediationBinder = new MediationBinder(injectionBinder);
            mapBindings();
            postBindings();
            injectionBinder.Inject(contextView);
            View.RegisterTree(contextView.transform);
            Launch();
        }

        protected virtual void mapBindings()
        {
        }

        protected virtual void postBindings()
        {
        }

        public virtual void Launch()
        {
        }

        internal void OnRemove()
        {
            contexts.Remove(this);
        }

        /// <summary>The context whose view is the nearest up the parent chain, else the first one alive.</summary>
        internal static Context Find(Transform t, bool orFirst = true)
        {
            for (; t != null; t = t.parent)
            {
                foreach (Context context in contexts)
                {
                    if (context.contextView != null && context.contextView.transform == t)
                    {
                        return context;
                    }
                }
            }
            return orFirst && contexts.Count > 0 ? contexts[0] : null;
        }
    }
}
