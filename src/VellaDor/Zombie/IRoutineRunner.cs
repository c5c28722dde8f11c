/*
 * Contract matching Unity's coroutine calls, starting and stopping a routine by enumerator, by
 * method name or by Coroutine handle.
 */
using System.Collections;
using UnityEngine;

namespace VellaDor.Zombie
{
    public interface IRoutineRunner
    {
        Coroutine StartCoroutine(IEnumerator method);
        void StartCoroutine(string method);
        void StopCoroutine(string method);
        void StopCoroutine(IEnumerator routine);
        void StopCoroutine(Coroutine routine);
    }
}
