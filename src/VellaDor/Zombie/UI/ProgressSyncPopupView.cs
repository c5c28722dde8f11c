/*
 * Holds the labels for the sync popup's local and cloud columns plus its buttons. The mediator
 * fills each column through SetLocalData or SetCloudData, both of which route to SetData.
 */
using VellaDor.Big;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Serializable so each column's labels can be assigned in the inspector.
    /// </summary>
    [System.Serializable]
    public class SyncDataView
    {
        public tk2dTextMesh lbLevel;
        public tk2dTextMesh lbGas;
        public tk2dTextMesh lbDiamond;
        public tk2dTextMesh lbSurvivor;
    }

    public class ProgressSyncPopupView : View
    {
        public tk2dUIItem btnCloudData;
        public tk2dUIItem btnLocalData;
        public SyncDataView localView;
        public SyncDataView cloudView;
        public tk2dUIItem btnClose;
        /// <summary>
        /// Set to false by the mediator while a fetch runs. AllowToClose restores it and shows the
        /// close button again.
        /// </summary>
        public bool allowToClose = true;
        
        public ProgressSyncPopupView() : base()
        {
        }

        internal void SetLocalData(string gas, int level, string survivor, string diamond)
        {
            SetData(gas, level, survivor, diamond, localView);
        }

        internal void SetCloudData(string gas, int level, string survivor, string diamond)
        {
            SetData(gas, level, survivor, diamond, cloudView);
        }

        /// <summary>
        /// Level arrives as an int and is formatted here, while the other values arrive already
        /// formatted.
        /// </summary>
        void SetData(string gas, int level, string survivor, string diamond, SyncDataView column)
        {
            column.lbDiamond.text = diamond;
            column.lbLevel.text = level.ToString();
            column.lbGas.text = gas;
            column.lbSurvivor.text = survivor;
        }

        public void AllowToClose()
        {
            allowToClose = true;
            btnClose.gameObject.SetActive(true);
        }
    }
}
