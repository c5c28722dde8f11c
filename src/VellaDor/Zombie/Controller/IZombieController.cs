/*
 * Exposes a settable ZombieConfig and IRoutineRunner, both assignable after construction.
 */
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.Controller
{
    public interface IZombieController
    {
        ZombieConfig zombieData { get; set; }
        IRoutineRunner routineRunner { get; set; }
    }
}
