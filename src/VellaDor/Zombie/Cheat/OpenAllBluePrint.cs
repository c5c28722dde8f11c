/*
 * Cheat button that, when clicked, replaces every room's blueprint list with part numbers 1 to N.
 * N is 3 for room IDs up to 9 and the room's UnlockCondition.BlueprintNumber otherwise. Only rooms
 * above ID 9 are then marked as buildable with blueprints.
 */
using System.Collections.Generic;
using UnityEngine;
using VellaDor.Zombie;
using VellaDor.Utils;

namespace VellaDor.Zombie.Cheat
{
	public class OpenAllBluePrint : MonoBehaviour
	{

		public tk2dUIItem button;

		void Start()
		{
			button = GetComponent<tk2dUIItem>();
			button.OnClick += OnClick;
		}

		void OnClick()
		{
			OpenAllBluePrintBox();
		}

		public void OpenAllBluePrintBox()
		{
			var roomsData = ServiceLocator.Get<RoomViewModelCollection>();

			for (int i = 0; i < roomsData.Count; i++)
			{
				// Example: room 12 needing 6 blueprints gets [1..6], and room 4 gets [1, 2, 3].
				int numberOfBluePrint = roomsData[i].model.Info.ID <= 9 ? 3 : roomsData[i].model.UnlockCondition.BlueprintNumber;
				roomsData[i].model.BluePrint.Data = new List<int>();
				for (int bluePrintIndex = 1; bluePrintIndex <= numberOfBluePrint; bluePrintIndex++)
				{
					roomsData[i].model.BluePrint.Data.Add(bluePrintIndex);
				}
				if (roomsData[i].model.Info.ID > 9)
				{
					roomsData[i].model.IsAbleToBuildWithBluePrint = true;
				}
				else
				{
					roomsData[i].model.IsAbleToBuildWithBluePrint = false;
				}
			}

		}
	}
}
