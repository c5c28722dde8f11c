using UnityEngine;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// References for the two states. StartObject is the ad offer and FinishObject is the result
	/// with the struck-out original.
	/// </summary>
	public class TripleRewardPopupView : View
	{
		public tk2dSprite rewardIcon;

		public TMPro.TMP_Text rewardText;
		public tk2dTextMesh originalRewardText;
		public TMPro.TMP_Text tripleRewardText;

		public tk2dUIItem watchAdsButton;
		public tk2dUIItem awesomeButton;
		/// <summary>
		/// Sized at run time by the mediator to match the width of originalRewardText.
		/// </summary>
		public tk2dSlicedSprite middleLine;

		public GameObject StartObject;
		public GameObject FinishObject;

	}
}
