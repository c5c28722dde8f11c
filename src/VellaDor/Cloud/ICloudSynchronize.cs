/*
 * Contract that takes player data and the room collection together in one cloud synchronization
 * call.
 */
using VellaDor.Zombie;

namespace VellaDor.Cloud
{
    public interface ICloudSynchronize
    {
        void Synchronize(IPlayerData data, RoomViewModelCollection roomData);
    }
}
