/*
 * Video ad orientation choices and a gender list where None is -1 and Male takes 0.
 */
using UnityEngine;



	public enum VungleAdOrientation : int {
		AutoRotate = 0,
		MatchVideo = 1
	}
	
	
	
	public enum VungleGender : int {
        None   = -1,
		Male   = 0,
		Female = 1
	}
