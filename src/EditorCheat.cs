/*
 * Cheat helper that marks every room's blueprint as fully collected by replacing each room model's
 * blueprint list with the full run of part numbers.
 */
using System.Collections.Generic;

using VellaDor.Zombie;
using VellaDor.Zombie.UI;

using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;

using I2.Loc;



using strange.extensions.signal.impl;

public class EditorCheat : MonoBehaviour {

    void Start () {
    
    }

    public void OpenAllBluePrintBox ()
    {
        RoomViewModelCollection roomViewModelCollection = ServiceLocator.Get<RoomViewModelCollection>();
        for (int i = 0; i < roomViewModelCollection.Count; ++i) {
            // Rooms with an ID above 9 get their unlock condition's blueprint count and others get
            // 3, so a room with ID 4 receives parts 1, 2 and 3. Only rooms above 9 are flagged
            // buildable with blueprints.
            int totalSquareBlueprintNumber = roomViewModelCollection[i].model.Info.ID > 9 ? roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber : 3;
            roomViewModelCollection[i].model.BluePrint.Data = new List<int>();
            for (int j = 1; j <= totalSquareBlueprintNumber; ++j) {
                roomViewModelCollection[i].model.BluePrint.Data.Add(j);
            }
            roomViewModelCollection[i].model.IsAbleToBuildWithBluePrint = roomViewModelCollection[i].model.Info.ID > 9;
        }
    }


}
