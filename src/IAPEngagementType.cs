/*
 * Engagement display types, from NONE at zero to AUTOMATIC at three.
 */
using UnityEngine;


	
	public enum IAPEngagementType : int {
        NONE     = 0,
		OVERLAY  = 1,
		END_CARD = 2,
        AUTOMATIC = 3
	}
