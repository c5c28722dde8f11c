/*
 * Waits one frame after start, then asks the server whether this player may push data, using fixed
 * id and token strings. The success callback logs the reply, and the failure callback logs the
 * error message.
 */
using UnityEngine;
using static VellaDor.Debugger;
using VellaDor.HTTP;
using System.Collections;
using VellaDor.Zombie.Service.Server;
using VellaDor.Zombie.Controller;

public class TestData : MonoBehaviour {

	public tk2dBaseSprite testSprite;
	// Use this for initialization
	private IEnumerator Start () {
		yield return null;
		var checkAvaiable = new CheckAvailableToPushDataRequest("PLAYER_ID",
			"PLAYER_TOKEN");
		checkAvaiable.Send().Success(delegate(CheckAvailableToPushDataResponse response) {
			Log.Invoke("Message From Server : " + response.message);
			// Only a true reply stores the flag; a false reply leaves any earlier stored value as
			// it was.
			if(response.message == true) {
				PlayerPrefs.SetInt(SaveGameKeyManager.ACCEPT_PUSH_DATA_TO_SERVER, 1);
			}
		}).Failure(delegate (int code, string message){
			Log.Invoke("Message From Server Failed: " + message);
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
