/*
 * Serializable in-app purchase catalogue data: each unit gives a product ID, description, icon and
 * item type, and the collection's list starts empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.Model
{
	[Serializable]
	public class IAPItemUnitInformation
	{
		public string productID;
		public string description;
		public string icon;

		public IAPItemType itemType;
	}

	[Serializable]
	public class IAPItemCollectionInformation
	{
		public List<IAPItemUnitInformation> itemCollection = new List<IAPItemUnitInformation>();
	}

}
