/*
 * Static flag that FFCheat checks before wiring its cheat button.
 */
using UnityEngine;

namespace VellaDor.Zombie
{
	public class GlobalSettings
	{
		public static bool allowCheat = true;
	}
}
