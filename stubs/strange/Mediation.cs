// StrangeIoC stand-in: views, mediators and the mediation binder (a view type bound to the mediators made for it).
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        public virtual void OnEnabled()
        {
        }

        public virtual void OnDisabled()
        {
        }
    }

    public class EventMediator : Mediator
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    }

    /// <summary>Registers with its context when it wakes or starts: the context of the nearest ContextView up the
    /// parent chain, else (only when it starts) the first context alive. Registering injects it, makes its mediators and registers the
    /// views below it, inactive ones too.</summary>
    public class View : MonoBehaviour
    {
        // Kept outside the component, so that a copy made by Instantiate registers anew.
        private static readonly Dictionary<View, List<Mediator>> registered = new Dictionary<View, List<Mediator>>(ReferenceEqualityComparer.Instance);

        protected virtual void Awake()
        {
            RegisterTree(transform, false);
        }

        protected virtual void Start()
        {
            RegisterTree(transform);
        }

        protected virtual void OnEnable()
        {
            List<Mediator> mediators;
            if (registered.TryGetValue(this, out mediators))
            {
                mediators.ForEach(m => m.OnEnabled());
            }
        }

        protected virtual void OnDisable()
        {
            List<Mediator> mediators;
            if (registered.TryGetValue(this, out mediators))
            {
                mediators.ForEach(m => m.OnDisabled());
            }
        }

        protected virtual void OnDestroy()
        {
            List<Mediator> mediators;
            if (registered.Remove(this, out mediators))
            {
                mediators.ForEach(m => m.OnRemove());
            }
        }

        internal static void RegisterTree(Transform root, bool orFirst = true)
        {
            foreach (View view in root.GetComponentsInChildren<View>(true))
            {
                if (registered.ContainsKey(view))
                {
                    continue;
                }
                Context context = Context.Find(view.transform, orFirst);
                if (context == null)
                {
                    return;
                }
                List<Mediator> mediators = new List<Mediator>();
                registered[view] = mediators;
                // As each view registers on its own in Unity, one that fails doesn't stop the others.
                try
                {
                    context.mediationBinder.Mediate(view, mediators);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class EventView : View
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    }

    public class MediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        public MediationBinding To<T>() where T : Mediator
        {
            mediators.Add(typeof(T));
            return this;
        }
    }

    public class MediationBinder
    {
        private readonly InjectionBinder injectionBinder;
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        public MediationBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        public MediationBinding Bind<T>() where T : View
        {
            MediationBinding binding;
            if (!bindings.TryGetValue(typeof(T), out binding))
            {
                bindings[typeof(T)] = binding = new MediationBinding();
            }
            return binding;
        }

        /// <summary>Injects the view, then puts each bound mediator on its GameObject (the one there already, if a
        /// copy brought it), injects it with the view and calls OnRegister.</summary>
        internal void Mediate(View view, List<Mediator> mediators)
        {
            injectionBinder.Inject(view);
            MediationBinding binding;
            if (!bindings.TryGetValue(view.GetType(), out binding))
            {
                return;
            }
            foreach (Type type in binding.mediators)
            {
                Mediator mediator = (Mediator)view.gameObject.components.FirstOrDefault(type.IsInstanceOfType) ?? (Mediator)view.gameObject.AddComponent(type, false);
                injectionBinder.Inject(mediator, new[] { view.GetType() }, new object[] { view });
                mediators.Add(mediator);
                mediator.OnRegister();
            }
        }
    }
}
