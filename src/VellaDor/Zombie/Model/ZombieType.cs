/*
 * Int-backed zombie kinds; Walker, being 0, is the default value.
 */
using VellaDor.Zombie.Common;
using UnityEngine;

namespace VellaDor.Zombie.Model
{
    public enum ZombieType : int
    {
        Walker = 0,
        Fly
    }
}
