/*
 * Social action codes counting from zero and event codes starting at one, so zero names no event.
 */
using UnityEngine;



public enum ISN_SoomlaAction : int {
	UPDATE_STATUS = 0,
    UPDATE_STORY = 1,
    UPLOAD_IMAGE = 2,
	GET_CONTACTS = 3,
	GET_FEED = 4
}


public enum ISN_SoomlaEvent :int {

	STARTED	   = 1,
	FINISHED   = 2,
	CANCELLED  = 3,
	FAILED	   = 4
}
