/*
 * Empty component whose only role is to host RoutineRunner's coroutines.
 */
using UnityEngine;

namespace VellaDor.Zombie
{
    public class RoutineRunnerBehaviour : MonoBehaviour
    {
    }
}
