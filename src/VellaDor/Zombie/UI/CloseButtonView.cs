/*
 * Holds the close item whose OnClick CloseButtonMediator subscribes to.
 */
using UnityEngine;

using strange.extensions.mediation.impl;


namespace VellaDor.Zombie.UI
{
	public class CloseButtonView : View 
	{
		public tk2dUIItem closeItem;

		protected override void Awake ()
		{
			base.Awake ();
	
		}
	}
}
