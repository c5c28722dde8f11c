/*
 * Animates a tutorial banner. ShowMission sets the message and slides the banner from y 45 to a
 * target y, and ShowReward then pops the mission icon. The banner then slides up, shows the reward
 * text, slides back, and the reward icon flies to the diamond icon in the top bar before hiding.
 * MissionCompleted chains the two steps. Awake registers the instance in ServiceLocator and looks
 * up diamondIcon by tag.
 */
using DG.Tweening;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.UI
{
	public class TutorialRewards : MonoBehaviour 
	{
	    public Transform     notiRoot;

		public tk2dSprite rewardIcon;
		public tk2dSprite missionIcon;
		public tk2dTextMesh misstionText;
		public GameObject diamondIcon;
		public GameObject rewardIconHolder;
		void Awake ()
		{
			// Replaces any inspector value; it is null if no object has the tag.
			diamondIcon = GameObject.FindGameObjectWithTag("DiamondIcon");
			VellaDor.Utils.ServiceLocator.Set<TutorialRewards>(this);
		}

	    public void MissionCompleted(string message, int rewardNumber, System.Action completedHandler, int y)
	    {
            this.ShowMission(message, 1.3f, 0.1f, () =>
            {
                this.ShowReward(rewardNumber, completedHandler);
            }, y);
	    }

		/// <summary>
		/// Uses a fixed y of 36, the same resting height HideMission(false) moves to.
		/// </summary>
		public void MissionCompleted(string message, int rewardNumber, float startDelay, System.Action completedHandler)
		{
			this.ShowMission(message, 1.3f, startDelay, () =>
			{
				this.ShowReward(rewardNumber, completedHandler);
			}, 36);
		}

		public void HideMission(bool hide)
		{
			if(hide) {
				transform.DOLocalMoveY(54, 0.6f).SetEase(Ease.InBack);
			}
			else {
				transform.DOLocalMoveY(36, 0.6f).SetEase(Ease.OutBack);
			}
		}

		public void ShowMission(string message, float delay, float startDelay, System.Action completedHandler, int y)
		{
			rewardIcon.gameObject.SetActive(false);

			gameObject.SetActive(true);
			// DOKill(false) stops earlier moves without completing them, so their OnComplete
			// callbacks, including an earlier completedHandler, do not run.
			transform.DOKill(false);
		    transform.localPosition = Vector3.up * 45;
			misstionText.text = message;
			missionIcon.gameObject.SetActive(false);
			missionIcon.scale = Vector3.zero;


			// For example, with startDelay 0.1 the banner settles and completedHandler runs 0.6 s
			// after the call.
			transform.DOLocalMoveY(y, 0.5f).SetDelay(startDelay).SetEase(Ease.OutBack).OnComplete(()=> 
				{
					if (completedHandler != null)
					{
						completedHandler();
					}
				}).SetEase(Ease.OutBack);
		}
		/// <summary>
		/// Timeline: the mission icon pops in at 1 s, and the banner leaves from 2 s to 2.5 s
		/// before the reward part starts.
		/// </summary>
		public void ShowReward(int value, System.Action completedHandler)
		{
			rewardIcon.ChangeSortLayer(SortingLayer.UI);

			missionIcon.scale = Vector3.zero;

		    missionIcon.gameObject.SetActive(true);
			missionIcon.DOScale(Vector3.one * 0.4f, 0.2f).SetDelay(1).SetEase(Ease.OutBack);
			transform.DOLocalMoveY(53, 0.5f).SetDelay(2).SetEase(Ease.InBack).OnComplete(() => 
			{
		        missionIcon.gameObject.SetActive(false);
				rewardIcon.DOKill(false);
				rewardIcon.transform.SetParent (transform);
				rewardIcon.transform.position = rewardIconHolder.transform.position;
				rewardIcon.SortingOrder = -14;
				rewardIcon.scale = Vector3.one * 0.4f;
				// A value above 1 appends TID_TUTORIAL_REWARD_2, otherwise TID_TUTORIAL_REWARD_3.
				misstionText.text =  string.Format(I2.Loc.ScriptLocalization.Get("TID_TUTORIAL_REWARD_1"), value) 
					+ (value > 1 
						? I2.Loc.ScriptLocalization.Get("TID_TUTORIAL_REWARD_2") 
						: I2.Loc.ScriptLocalization.Get("TID_TUTORIAL_REWARD_3"));



				rewardIcon.gameObject.SetActive(true);
				transform.DOLocalMoveY(40, 0.5f).SetEase(Ease.OutBack).OnComplete(() => 
				{
					rewardIcon.SortingOrder = 100;
					rewardIcon.ChangeSortLayer(SortingLayer.TopBar);

					// Reparenting to notiRoot detaches the icon from the banner, which moves away
					// again below.
					rewardIcon.transform.SetParent(notiRoot);
					// After a 0.6 s delay the icon travels for 0.8 s, then bumps to 0.5 scale.
					rewardIcon.transform.DOLocalMove (diamondIcon.transform.position, 0.8f).SetDelay(0.6f).OnComplete (() => {
						rewardIcon.DOScale(Vector3.one * 0.5f, 0.2f).OnComplete(() =>
						{
							// The handler runs as the bump finishes, before the icon shrinks back
							// and hides.
							if (completedHandler != null)
							{
								completedHandler();
							}
							rewardIcon.DOScale(Vector3.one * 0.4f, 0.2f).OnComplete(()=>
							{
								rewardIcon.gameObject.SetActive(false);
							});
						});
					});
						
					// The banner leaves 2 s after settling, while the icon is still in flight.
					transform.DOLocalMoveY(53, 0.5f).SetDelay(2).SetEase(Ease.InBack);
				});
			});
		}
	}
}
