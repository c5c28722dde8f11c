/*
 * Exposes the component's own transform as root.
 */
using UnityEngine;

namespace VellaDor.Zombie
{
    public class ZombieRootObject : MonoBehaviour
    {
        public Transform root { get { return transform; } }
    }
}
