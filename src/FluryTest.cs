using UnityEngine;
using Prime31;

public class FluryTest : MonoBehaviour {


	// Use this for initialization
	void Start () {
		FlurryAnalytics.startSession("FLURRY_API_KEY",true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
