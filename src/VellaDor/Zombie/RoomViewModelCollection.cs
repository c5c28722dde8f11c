/*
 * List of RoomViewModel entries; the first instance built while none is registered with
 * ServiceLocator becomes the registered one, and later instances are not registered.
 */
using System.Collections.Generic;
using VellaDor.Zombie.UI;
using VellaDor.Utils;

namespace VellaDor.Zombie
{
    public class RoomViewModelCollection: List<RoomViewModel>
    {
        public RoomViewModelCollection()
        {
            if(!ServiceLocator.IsSet<RoomViewModelCollection>())
            {
                ServiceLocator.Set<RoomViewModelCollection>(this);
            }
        }
    }
}
