/*
 * Named list type holding IRoomData entries, with no members of its own.
 */
using System.Collections.Generic;

namespace VellaDor.Zombie
{
    public class RoomDataCollection : List<IRoomData>
    {
    }
}
