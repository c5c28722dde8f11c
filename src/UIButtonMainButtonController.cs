using UnityEngine;

/// <summary>
/// Empty MonoBehaviour with an explicit empty constructor; it holds no behavior.
/// </summary>
public class UIButtonMainButtonController : MonoBehaviour 
{
    public UIButtonMainButtonController()
    {
    }

    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
