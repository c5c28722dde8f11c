/*
 * Contract for a game timer that can be started, stopped and sped up by a float value.
 */
namespace VellaDor.Zombie
{
    public interface IGameTimer
    {
        void Start();
        void Stop();
        void SpeedUp(float value);
    }
}
