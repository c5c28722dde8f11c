using UnityEngine;

/// <summary>
/// Empty MonoBehaviour. The triple reward logic is in TripleRewardPopupMediator.
/// </summary>
public class TripbleRewardsPopup : MonoBehaviour 
{
    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
