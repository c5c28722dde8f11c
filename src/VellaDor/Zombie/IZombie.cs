/*
 * Contract for a tappable enemy: Init takes its ZombieData, its GameObject and a root object,
 * TotalTap holds a tap count, IsAlive is read-only, and zombieDieSignal is a StrangeIoC Signal for
 * listeners.
 */
using UnityEngine;
using VellaDor.Zombie.Model;
using strange.extensions.signal.impl;

namespace VellaDor.Zombie
{
    public interface IZombie
    {
        GameObject obj { get; set; }
        bool IsAlive { get; }
        void Appear();
        void Init(ZombieData data, GameObject obj, GameObject root);
        int TotalTap { get; set; }
        ZombieData Data { get; set; }
        Signal zombieDieSignal { get; set; }
        void Destroy();
    }
}
