/*
 * Global registry of one instance per type, read everywhere with Get<T>(). Each type's instance
 * lives in its own ServiceWrapper<T> slot; Set keeps that slot's wrapper so Unset can clear it.
 * Get returns default (null) for a type nothing has set.
 */
using System;
using System.Collections.Generic;

namespace VellaDor.Utils
{
    public static class ServiceLocator
    {
        private static readonly Dictionary<Type, IServiceWrapper> wrappers = new Dictionary<Type, IServiceWrapper>();

        public static T Get<T>()
        {
            return ServiceWrapper<T>.instance;
        }

        /// <summary>
        /// Replaces any instance set before for T.
        /// </summary>
        public static void Set<T>(T instance)
        {
            ServiceWrapper<T>.instance = instance;
            if (!wrappers.ContainsKey(typeof(T)))
                wrappers.Add(typeof(T), new ServiceWrapper<T>());
        }

        public static void Unset<T>()
        {
            IServiceWrapper wrapper;
            if (wrappers.TryGetValue(typeof(T), out wrapper))
                wrapper.Unset();
        }

        public static bool IsSet<T>()
        {
            return ServiceWrapper<T>.instance != null;
        }
    }
}
