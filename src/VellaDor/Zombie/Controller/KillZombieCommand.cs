/*
 * Handles a zombie hit: a living zombie only plays the hit sound. A dead one plays the death
 * sound, raises its own die signal, dispatches KilledZombie with itself and bumps the lifetime
 * kill count. Flying zombies are also counted separately and announced with KilledFlyingZombie
 * before the general event.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace VellaDor.Zombie.Controller
{
    public class KillZombieCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IZombie zombie { get; set; }

        [Inject]
        public ZombieConfig zombieData { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            if (!zombie.IsAlive)
            {
                if (zombie.Data.Type == ZombieType.Fly)
                {
                    playerData.OtherInfo.TotalFlyingZombieKilled++;
                    dispatcher.Dispatch(GameEvent.KilledFlyingZombie);
                }
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.ZombieDie, false, 1.0f);
                zombie.zombieDieSignal.Dispatch();
                dispatcher.Dispatch(GameEvent.KilledZombie, zombie);
                // The lifetime count rises after the KilledZombie dispatch, so listeners of that
                // event still see the previous count.
                playerData.OtherInfo.LifeTimeZombiesKilled++;
            }
            else
            {
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.HittingZombie, false, 1.0f);
            }
        }
    }
}
