/*
 * Opens a configured popup when the attached tk2d button is clicked. Clicks are ignored while any
 * popup is already shown or before the tutorial is done.
 */
using UnityEngine;
using VellaDor.Zombie.UI;
using VellaDor.Utils;
using VellaDor.Zombie;

public class UIOpenPopup : MonoBehaviour {
	public GamePopup gamePopup; 

	tk2dUIItem btn;
	public bool closeCurrentPopup = true;
	// Use this for initialization
	public void Start () {
		btn = this.GetComponent<tk2dUIItem>();
		btn.OnClick += Btn_OnClick;
		
	}
	
	void Btn_OnClick ()
	{

		if(ServiceLocator.Get<PopupController>().currentPopup != null)
			return;
		else
		{
			// Reached only when no popup is current.
			if(closeCurrentPopup)
				ServiceLocator.Get<PopupController>().CloseCurrentPopup();
		}
        if (ServiceLocator.Get<TutorialController>().IsDone == true)
		    ServiceLocator.Get<PopupController>().Open( gamePopup);
    }
}
