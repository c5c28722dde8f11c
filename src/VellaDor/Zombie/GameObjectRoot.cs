/*
 * Holds a zombie GameObject reference; its PostConstruct hook, run by strange after injection,
 * does nothing.
 */
#region

using VellaDor.Utils;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.UI;
using UnityEngine;

#endregion

namespace VellaDor.Zombie
{
	public class GameObjectRoot
	{
		public GameObject zombie;
		public GameObjectRoot ()
		{
		}
		#region Utiltilies

		[PostConstruct]
		public void PostConstruct ()
		{
		}

		#endregion
	}
}
