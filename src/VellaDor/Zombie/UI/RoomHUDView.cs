/*
 * Holds the scene transforms and scrollable area of the room HUD that its mediator moves, fades
 * and resizes during unlocks and moving on, with the serialized scroll area exposed read-only as
 * RoomScrollView.
 */
using VellaDor.Utils;
using UnityEngine;

using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class RoomHUDView : EventView
    {


        public float lastRoomHUDPosition = 3.5f; 
        [SerializeField]
        private tk2dUIScrollableArea scrollView;
        public Transform Top;
        public Transform Ground;
        public Transform MainObject;
        public Transform blueprintInfo;
        public Transform scrollContent;
        public Transform instruction;
        public tk2dUIItem btnBluePrintInfo;

        public tk2dUIScrollableArea RoomScrollView
        {
            get
            {
                return this.scrollView;
            }
        }
    }
}
