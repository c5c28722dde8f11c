/*
 * Test component that logs "Click" from OnClick and, on start, logs a BigDouble built from a fixed
 * value and passed through RoundSmall(200).
 */
using UnityEngine;
using System.Collections;
using VellaDor.Big;
using System.Collections.Generic;
using VellaDor.HTTP;

public class TestClick : MonoBehaviour {

	public tk2dUIItem item;
	private System.TimeSpan time;
	private double gas = 3.4823423423423425e+60;
	void OnClick(){
		Debug.Log("Click");
	}

	/// <summary>
	/// Runs for 100 frames, yielding once per frame and then logging a random number from 0 to 99.
	/// </summary>
	private IEnumerator Save(){
		int count = 0;

		while(count < 100){
			count++;
			yield return null;
			Debug.Log(" Number " + Random.Range(0,100));
		}
		}

	// Use this for initialization
	void Start () {
		BigDouble b = new BigDouble(35.477482937428974);
		Debug.Log(b.RoundSmall(200));

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
