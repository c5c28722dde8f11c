/*
 * Turn-based match participant status, match status and outcome; participant values skip 3 between
 * Declined and Active.
 */
using UnityEngine;


public enum UM_TBM_ParticipantStatus {
	   Unknown = 0,
	   Invited = 1,
	   Declined = 2,
	   Active = 4,
	   Done = 5
	   
}

public enum UM_TBM_MatchStatus {
	Unknown = 0,
	Active = 1,
	Ended = 2,
	Matching = 3
}

public enum UM_TBM_Outcome {
	None = 0,
	Won = 1,
	Lost = 2,
	Tied = 3,
	Disconnected = 4
}
