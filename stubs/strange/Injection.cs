// StrangeIoC stand-in: the injection binder (bindings by type and name, singletons, values, cross-context bindings).
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.framework.api;

namespace strange.extensions.injector.impl
{
    /// <summary>One binding: its key types, its name, and what it gives (a type to make, a singleton or a value).</summary>
    public class InjectionBinding
    {
        internal readonly List<Type> keys = new List<Type>();
        internal object name;
        internal Type type;
        internal object value;
        internal bool hasValue;
        internal bool singleton;
        internal bool injected;
        private readonly InjectionBinder binder;

        internal InjectionBinding(InjectionBinder binder, Type key)
        {
            this.binder = binder;
            keys.Add(key);
        }

        public InjectionBinding Bind<T>()
        {
            keys.Add(typeof(T));
            return this;
        }

        public InjectionBinding To<T>()
        {
            type = typeof(T);
            return this;
        }

        public InjectionBinding ToValue(object o)
        {
            value = o;
            hasValue = true;
            return this;
        }

        public InjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public InjectionBinding ToName(object name)
        {
            this.name = name;
            return this;
        }

        /// <summary>Shares the binding with every context, so a later context gets what this one made.</summary>
        public InjectionBinding CrossContext()
        {
            binder.bindings.Remove(this);
            InjectionBinder.crossContextBindings.Add(this);
            return this;
        }
    }

    public class InjectionBinder : IInstanceProvider
    {
        internal static readonly List<InjectionBinding> crossContextBindings = new List<InjectionBinding>();

        internal readonly List<InjectionBinding> bindings = new List<InjectionBinding>();

        public InjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public InjectionBinding Bind(Type key)
        {
            InjectionBinding binding = new InjectionBinding(this, key);
            bindings.Add(binding);
            return binding;
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T), null);
        }

        public object GetInstance(Type key)
        {
            return GetInstance(key, null);
        }

        /// <summary>The later of two bindings for one key wins; this context's bindings come before the shared ones.</summary>
        internal InjectionBinding GetBinding(Type key, object name)
        {
            Predicate<InjectionBinding> match = b => b.keys.Contains(key) && Equals(b.name, name);
            int i = bindings.FindLastIndex(match);
            if (i >= 0)
            {
                return bindings[i];
            }
            i = crossContextBindings.FindLastIndex(match);
            return i >= 0 ? crossContextBindings[i] : null;
        }

        public object GetInstance(Type key, object name)
        {
            InjectionBinding binding = GetBinding(key, name);
            if (binding == null)
            {
                throw new InvalidOperationException("Nothing is bound to " + key + (name == null ? "" : " named " + name));
            }
            if (!binding.hasValue)
            {
                object made = Activator.CreateInstance(binding.type ?? binding.keys[0], true);
                if (!binding.singleton)
                {
                    Inject(made);
                    return made;
                }
                binding.value = made;
                binding.hasValue = true;
            }
            // A value or singleton is injected once, when first asked for; marked first so that a cycle ends.
            if (!binding.injected)
            {
                binding.injected = true;
                Inject(binding.value);
            }
            return binding.value;
        }

        /// <summary>Fills the [Inject] properties of target and calls its [PostConstruct] methods. An unnamed
        /// property whose type takes one of the given types gets the value beside it (a signal's or event's values,
        /// a mediator's view) instead of a binding.</summary>
        public void Inject(object target, Type[] givenTypes = null, object[] givenValues = null)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    InjectAttribute inject = p.GetCustomAttribute<InjectAttribute>();
                    if (inject == null)
                    {
                        continue;
                    }
                    int given = givenTypes == null || inject.name != null ? -1 : Array.FindIndex(givenTypes, g => p.PropertyType.IsAssignableFrom(g));
                    p.SetValue(target, given >= 0 ? givenValues[given] : GetInstance(p.PropertyType, inject.name));
                }
            }
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.IsDefined(typeof(PostConstructAttribute), true))
                {
                    m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            }
        }
    }
}
