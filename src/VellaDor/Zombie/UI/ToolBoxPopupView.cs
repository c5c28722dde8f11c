/*
 * References for the tool box popup, filled in the inspector and grouped into a blueprint section
 * and a congratulations section.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using VellaDor.Zombie.Model;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;
using VellaDor.Zombie.Common;
using DG.Tweening;
using VellaDor.Big;
using VellaDor.Utils;
using I2.Loc;
using VellaDor.Zombie.Service;

namespace VellaDor.Zombie.UI
{
    public class ToolBoxPopupView : View 
    {
        public BluePrintViewElement bluePrintView;
        public CongratsOpenToolBoxElement congratsView;
        public tk2dTextMesh lbTitle;
        public CongratView congratsObject;
        public GameObject bluePrintViewObject;
    }

	/// <summary>
	/// Marked Serializable so that Unity shows these fields as a group inside ToolBoxPopupView.
	/// </summary>
	[System.Serializable]
	public class BluePrintViewElement
	{
		public tk2dUIItem btnNextRoom;
		public tk2dUIItem btnPreviousRoom;
		public tk2dUIScrollableArea scrollToolBoxView;
		public tk2dUIItem btnBuyABox;
		public tk2dUIItem btnOpenABox;
		public GameObject BluePrintContent;
		public tk2dTextMesh lbCompletedText;
		public tk2dTextMesh lbTotalBluePrint;
		public tk2dTextMesh lbBuildItOrUpgrade;
		public tk2dTextMesh lbUnlockedPrice;
		/// <summary>
		/// Unity does not serialize Dictionary fields, so this field is not set from the inspector
		/// and stays null until code assigns it.
		/// </summary>
		public Dictionary<IRoomData, BluePrintPartView> bluePrinPartViewCollection;
		public tk2dTextMesh lbUpgradeOrBuildRoom;
        public GameObject openABoxIconObj;
        public GameObject buildFloorIconObj;
	}

	/// <summary>
	/// Serializable for the same reason, holding just the congratulations button.
	/// </summary>
	[System.Serializable]
	public class CongratsOpenToolBoxElement{
		public tk2dUIItem btnAwesome;
	}
}
