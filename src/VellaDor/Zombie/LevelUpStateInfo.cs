/*
 * Drives the level-up state's info panel and shows achievements on it. Start fills the localized
 * texts, looks up the room collection and achievement config, listens for state changes, and
 * registers the panel in ServiceLocator so that others can call ShowAchievement.
 * SetLevelUpDescription uses a default text. Once exactly 15 rooms are unlocked, it instead names
 * the next achievement level above the lowest room's level. Entering the LevelUp state refreshes
 * that text and slides the panel to Y 35.1; any other state slides it to Y 58.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie
{
	public class LevelUpStateInfo : MonoBehaviour
	{
		public TMPro.TMP_Text info;
		public TMPro.TMP_Text levelUpDescription;
		public TMPro.TMP_Text allRoomAchievement;
		public tk2dSprite achievementIcon;
        public RoomLevelUpAchievementConfig roomAchievement;
		public RoomViewModelCollection roomViewModelCollection;

		private void Start()
		{
			info.text = I2.Loc.ScriptLocalization.Get("TID_LEVELUP_1");
			roomViewModelCollection = ServiceLocator.Get<RoomViewModelCollection>();
			roomAchievement = ServiceLocator.Get<RoomLevelUpAchievementConfig>();
			SetLevelUpDescription();
			ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.ChangeGameState,OnChangeGameState);
			ServiceLocator.Set(this);
		}

		private void SetLevelUpDescription()
		{
			levelUpDescription.text = I2.Loc.ScriptLocalization.Get("TID_LEVELUP_2");
			if (ServiceLocator.Get<IPlayerData>().Detail.TotalRoomIDUnlocked == 15)
			{
				// Starts high so that the first room's level replaces it. With an empty collection
				// it stays at 100000, and the search below never runs, so the default text
				// remains.
				int minRoomLevel = 100000;
				for (int i = 0; i < roomViewModelCollection.Count; i++)
				{
					if (minRoomLevel > roomViewModelCollection[i].model.Level)
					{
						minRoomLevel = roomViewModelCollection[i].model.Level;
					}
				}
				Debugger.Log("------smallest level------ : " +  minRoomLevel);
				minRoomLevel++;
				// The search is bounded by 5555. If no key is found below that bound, the default
				// description stays. Example: if the lowest room is level 7 and AllRoom has keys 8
				// and 10, the search starts at 8 and uses AllRoom[8].
				while(minRoomLevel < 5555)
				{
					if (!roomAchievement.AllRoom.ContainsKey(minRoomLevel))
					{
						minRoomLevel++;
						continue;
					}
					levelUpDescription.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_LEVELUP_3"),roomAchievement.AllRoom[minRoomLevel].Level);
					break;
				}
			}
		}

		public void ShowAchievement(string message, string iconName)
		{
			allRoomAchievement.text = I2.Loc.ScriptLocalization.Get( message);
			Debugger.Log("----------"+iconName);
			achievementIcon.SetSprite(iconName);
			allRoomAchievement.DOTMPFade(1f,0.5f);
			achievementIcon.DOFade(1, 0.5f);
			levelUpDescription.DOTMPFade(0f, 0.4f);
			allRoomAchievement.DOTMPFade(0f, 0.5f).SetDelay(5f);
			achievementIcon.DOFade(0, 0.5f).SetDelay(5f);
			levelUpDescription.DOTMPFade(1f, 0.4f).SetDelay(5f);
			// Fades the description out for 0.4 s and refreshes it after 1 s while it is hidden,
			// so it reappears with current text when the 5 s delayed fade brings it back.
			Invoke("SetLevelUpDescription",1f);
		}

		private void OnChangeGameState(IEvent payLoad)
		{
			GameState state = (GameState)payLoad.data;
			if (state == GameState.LevelUp)
			{
				SetLevelUpDescription();
				transform.DOLocalMoveY(35.1f, 0.6f).SetEase(Ease.OutBack);
			}
			else
			{
				transform.DOLocalMoveY(58f, 0.6f).SetEase(Ease.InBack);
			}
		}
	}
}
