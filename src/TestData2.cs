/*
 * Holder class that exposes a BluePrintCollection through a settable auto-property.
 */
using VellaDor.HTTP;
using VellaDor.Zombie;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Service.Server;

public class TestData2 {

	#region Blueprints
	public BluePrintCollection BluePrint{
		get;
		set;
	}
	#endregion
}
