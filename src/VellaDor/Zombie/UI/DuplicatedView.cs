/*
 * Holds scene references to four blueprint part views, a transform used as the part slot, and a
 * text mesh for part info.
 */
using UnityEngine;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.UI
{
	public class DuplicatedView : MonoBehaviour
	{
		public BluePrintPartView partThree;
		public BluePrintPartView partFour;
		public BluePrintPartView partSix;
		public BluePrintPartView partEight;
		
		public Transform bluePrintPartSlot;
		public tk2dTextMesh lbPartInfo;
	}
}
