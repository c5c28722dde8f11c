/*
 * Tutorial step for the first click on the add-friend button: tells the friend story, then opens
 * the Facebook login popup, which that first click leaves closed, when no login has succeeded yet.
 */
using VellaDor.Utils;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Tutorial
{
	public class AddFriendStep : ITutorialStep
	{
		IButton addFriendButton;

		public TutorialStepName StepName
		{
			get{ return TutorialStepName.AddFriend; }
		}

		public AddFriendStep ()
		{
		}

		public void Finished ()
		{
			if (!ServiceLocator.Get<SignalManager> ().playerData.OtherInfo.FirstTimeLoginFacebookSucceed)
				ServiceLocator.Get<PopupController> ().Open (GamePopup.FacebookLogin);
		}

		public void Start ()
		{
			addFriendButton = ServiceLocator.Get<ButtonController> ().GetButtonByStateName (ButtonState.AddFriends);
			addFriendButton.clickSignal.AddOnce (OnClickAddFriendButton);
		}

		void OnClickAddFriendButton ()
		{
			ServiceLocator.Get<IGameStory> ().ShowStory (StoryName.Friend);
			ServiceLocator.Get<IGameStory> ().OnEndMission += OnEndMission;
		}

		void OnEndMission (int hashCode)
		{
			ServiceLocator.Get<IGameStory> ().OnEndMission -= OnEndMission;
			Finished ();
		}
	}
}
