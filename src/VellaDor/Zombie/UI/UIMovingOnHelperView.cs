/*
 * Empty view that the helper mediator attaches to.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class UIMovingOnHelperView : View
	{
        public UIMovingOnHelperView () { }
	}
}
