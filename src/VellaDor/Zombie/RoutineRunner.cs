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

        private RoutineRunnerBehaviour runnerBehaviour;

        [PostConstruct]
        public void PostConstruct()
        {
            // This must run before any start or stop call, because runnerBehaviour stays null until then.
            runnerBehaviour = contextView.AddComponent<RoutineRunnerBehaviour>();
            ServiceLocator.Set<RoutineRunner>(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return runnerBehaviour.StartCoroutine(routine);
        }

        public void StartCoroutine(string method)
        {
            runnerBehaviour.StartCoroutine(method);
        }

        public void StopCoroutine(string method)
        {
            runnerBehaviour.StopCoroutine(method);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            runnerBehaviour.StopCoroutine(routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            runnerBehaviour.StopCoroutine(routine);
        }

    }
}
