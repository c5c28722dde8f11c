/*
 * Int-backed choice of image source when picking a picture.
 */
using UnityEngine;

	    	
public enum ISN_ImageSource : int {
	Library, //< Saved Photos Album
	Album,   //< Image picker array with all available albms <- contains Library
	Camera   //< Devices camera
} 
