/*
 * Base context of the game's scenes: its command binder binds signals to commands, and it launches
 * by dispatching StartSignal, so the commands bound to StartSignal start the scene.
 */
using strange.extensions.context.impl;
using UnityEngine;

namespace VellaDor.Zombie
{
    public class SignalContext : Context
    {
        public SignalContext(MonoBehaviour contextView) : base(contextView)
        {
        }

        public override void Launch()
        {
            base.Launch();
            injectionBinder.GetInstance<StartSignal>().Dispatch();
        }
    }
}
