/*
 * Blueprint state for rooms: BluePrintData pairs a position with an opened flag, and
 * BluePrintCollection keeps a list of integer blueprint entries whose count gives the total.
 */
using System.Collections.Generic;
using System;

namespace VellaDor.Zombie
{
    public class BluePrintData
    {
        public BluePrintData ()
        {
        }

        public int Position
        {
            get;
            set;
        }

        public bool HasOpened
        {
            get;
            set;
        }
    }

    [Serializable]
    public class BluePrintCollection 
    {
		public BluePrintCollection()
		{
			this.Data = new List<int>();
		}

		/// <summary>
		/// Reports 0 instead of throwing when Data has been set to null through its public setter.
		/// </summary>
		public int TotalBluePrint{
			get{
				if (this.Data != null) {
					return this.Data.Count;
				} else {
					return 0;
				}
			}
		}

		public List<int> Data {
			get;
			set;
		}

		public void Reset()
		{
            Data.Clear();
		}
    }
}
