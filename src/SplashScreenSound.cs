/*
 * Turns its game object off on wake unless the SFX preference is ON.
 */
using UnityEngine;

public class SplashScreenSound : MonoBehaviour {

	void Awake () {
		if(PlayerPrefs.GetString("SFX", "ON") != "ON") {
			gameObject.active = false;
		}
	}
}
