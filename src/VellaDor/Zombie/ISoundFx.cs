/*
 * Contract for a single sound effect that can be played and stopped.
 */
namespace VellaDor.Zombie
{
    public interface ISoundFx
    {
        void Play();
        void Stop();
    }
}
