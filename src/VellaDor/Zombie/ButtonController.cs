/*
 * Keeps a registry of IButton objects keyed by ButtonState and shows or hides them, either all
 * together or one at a time. PostConstruct puts the instance in ServiceLocator, which is how the
 * mediators and UI scripts reach it. The first button added for a state stays; later adds for that
 * state are dropped.
 */
using System.Collections.Generic;
using VellaDor.Utils;

namespace VellaDor.Zombie
{
	public class ButtonController
	{
		public Dictionary<ButtonState, IButton> buttonCollection = new Dictionary<ButtonState, IButton> ();
		
		public void AddState (ButtonState state, IButton button)
		{
			if (!buttonCollection.ContainsKey (state)) {
				buttonCollection.Add (state, button);
			}
		}

		/// <summary>
		/// Returns null for a state that was never added.
		/// </summary>
		public IButton GetButtonByStateName (ButtonState state)
		{
			if (buttonCollection.ContainsKey (state)) {
				return buttonCollection[state];
			}

			return null;
		}
		
		/// <summary>
		/// Buttons are compared by reference, and every other entry gets Appear(isOn), which
		/// defaults to false.
		/// </summary>
		public void CloseAllButtonExcept (IButton button, bool isOn = false)
		{
			foreach (var each in buttonCollection) {
				if (each.Value == button) {
					continue;
				}
				each.Value.Appear (isOn);
			}
		}

        public void OpenAllButton(bool isOn = true)
        {
            foreach (var each in buttonCollection)
            {
                each.Value.Appear(isOn);
            }
        }

        public void EnableAllButton()
        {
            foreach (var each in buttonCollection)
            {
                each.Value.IsEnable = true;
            }
        }

		/// <summary>
		/// Only the first entry holding this button is affected; an unregistered button changes
		/// nothing.
		/// </summary>
		public void OpenButton (bool isOn, IButton button) 
		{
			foreach (var each in buttonCollection) {
				if (each.Value == button) {
					each.Value.Appear (isOn);
					break;
				}
			}			
		}

		public void OpenButton (bool isOn, ButtonState state) 
		{
			foreach (var each in buttonCollection) {
				if (each.Key == state) {
					each.Value.Appear (isOn);
					break;
				}
			}			
		}

		[PostConstruct]
		public void PostConstruct()
		{
			Debugger.Log("Button controller setup");
			// ServiceLocator.Get<ButtonController> finds this instance only after injection has
			// run this method.
			ServiceLocator.Set<ButtonController>(this);
		}
	}
}
