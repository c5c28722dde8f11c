/*
 * A tutorial walker that always enters from the right and stays put once it is within 0.1 of the
 * root's centre.
 */
using strange.extensions.signal.impl;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Zombie;
using System;
using Random = UnityEngine.Random;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie
{ 
	public class TutorialWalker : Walker
	{
		public override void Appear()
		{
			From(false);
		}

		override public void Update()
		{
			if (transform.localPosition.magnitude < 0.1f)
				return;
			
			base.Update();
		}
	}
}
