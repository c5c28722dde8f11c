/*
 * Lets code that is not a MonoBehaviour run Unity coroutines. After StrangeIoC injects the context
 * view, PostConstruct attaches an empty RoutineRunnerBehaviour to it and registers this instance
 * in ServiceLocator. Every start and stop call is then forwarded to that component, so the
 * coroutines live on, and stop with, the context view's GameObject.
 */
using strange.extensions.context.api;
using UnityEngine;
using System.Collections;
using VellaDor.Utils;

namespace VellaDor.Zombie
{
    public class RoutineRunner : IRoutineRunner
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        private RoutineRunnerBehaviour mb;

        [PostConstruct]
        public void PostConstruct()
        {
            // This must run before any start or stop call, because mb stays null until then.
            mb = contextView.AddComponent<RoutineRunnerBehaviour>();
            ServiceLocator.Set<RoutineRunner>(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return mb.StartCoroutine(routine);
        }

        public void StartCoroutine(string method)
        {
            mb.StartCoroutine(method);
        }

        public void StopCoroutine(string method)
        {
            mb.StopCoroutine(method);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            mb.StopCoroutine(routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            mb.StopCoroutine(routine);
        }

    }
}
