/*
 * A plain List of IRoomData given its own type name RoomList.
 */
using System.Collections.Generic;

namespace VellaDor.Zombie
{
	public class RoomList : List<IRoomData>
	{
		public RoomList()
		{
		}
	}
}
