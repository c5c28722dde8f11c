/*
 * Shows a level-up banner with the new level, its name and the diamond reward whenever
 * PlayerLevelUp is dispatched. OnPlayerLevelUp starts Delay, which waits until the game is back in
 * normal state with no coffee time running. It then fills the texts and schedules every tween at
 * once, using delays instead of yields. A diamond icon flies from the banner to the HUD diamond
 * found by tag in Start, and after 3 s the banner and backdrop shrink, fade and turn off.
 */
using UnityEngine;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;
using DG.Tweening;
using VellaDor.Zombie.Model;
namespace VellaDor.Zombie
{
    public class PlayerLevelUpPopup : MonoBehaviour
    {

        public GameObject levelUpPopup;
        public tk2dSprite fadeBG;
        public GameObject diamondIcon;
        public tk2dTextMesh textLevel;
        public tk2dTextMesh diamondNumber;
        public tk2dTextMesh textLevelName;
        GameObject diamondRoot;
        void Start()
        {
            diamondRoot = GameObject.FindGameObjectWithTag(GameObjectTag.DiamondIcon);
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.PlayerLevelUp, OnPlayerLevelUp);
        }

        IEnumerator Delay()
        {
            // Reaching level 2 adds a one-second pause before the state check.
            if(ServiceLocator.Get<SignalManager>().playerData.Detail.Level == 2){
                yield return new WaitForSeconds(1f);
            }
            bool isWaitForNormalState = false;
            while (ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal || ServiceLocator.Get<SignalManager>().playerData.Bonus.IsCoffeeTimeActivated)
            {
                isWaitForNormalState = true;
                yield return null;
            }
            // If the banner had to wait for normal state, it shows one second after that state
            // returns.
            if (isWaitForNormalState)
            {
                yield return new WaitForSeconds(1f);
            }
            // Every tenth level shows the larger reward: level 20 uses RewardOnEach10Level, while
            // level 21 uses RewardOnEachLevel.
            if (ServiceLocator.Get<SignalManager>().playerData.Detail.Level % 10 == 0)
            {
                diamondNumber.text = "+" + ServiceLocator.Get<FFDiamondConfig>().RewardOnEach10Level.ToString();
            }
            else
            {
                diamondNumber.text = "+" + ServiceLocator.Get<FFDiamondConfig>().RewardOnEachLevel.ToString();
            }
            fadeBG.DOFade(0.66f, 0.4f);
            levelUpPopup.transform.localScale = Vector3.zero;
            levelUpPopup.SetActive(true);
            levelUpPopup.transform.DoFadeIncludeChildren(0, 0.1f, 0);
            levelUpPopup.transform.DoFadeIncludeChildren(1, 0.6f, 0.2f);
            fadeBG.gameObject.SetActive(true);
            textLevel.text = ServiceLocator.Get<SignalManager>().playerData.Detail.Level.ToString();

            textLevelName.text = ServiceLocator.Get<LevelNameData>().ConvertToRealName(ServiceLocator.Get<SignalManager>().playerData.Detail.Level);
            levelUpPopup.transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutBack,0.3f,0.2f);
            diamondIcon.gameObject.SetActive(true);
            // Reparented under this popup so the local position below places the icon on the
            // banner; it stays parented here after its flight.
            diamondIcon.transform.SetParent(transform);
            diamondIcon.GetComponent<tk2dBaseSprite>().DOFade(1, 0.25f);
            diamondIcon.transform.localPosition = new Vector3(4f, -19.5f, 0);
            diamondIcon.transform.localScale = Vector3.one*0.8f;
            diamondIcon.transform.localScale = Vector3.zero;
            diamondIcon.transform.DOScale(Vector3.one * 0.4f, 0.4f).SetDelay(0.5f);
            levelUpPopup.transform.DOLocalMoveY(0, 0.45f).SetDelay(0.2f).SetEase(Ease.OutBack);
            // Timeline from this frame: the flight starts at 1.4 s and lasts 1.2 s, then comes a
            // pulse to 0.5 and back to 0.4 and a 0.3 s fade, so the icon turns off at about 3.4 s.
            diamondIcon.transform.DOMove(diamondRoot.transform.position,1.2f).SetDelay(1.4f).SetEase(Ease.InBack,0.3f,0.4f).OnComplete(()=>
            {
                diamondIcon.transform.DOScale(Vector3.one*0.5f, 0.2f).OnComplete(()=>
                {
                    diamondIcon.transform.DOScale(Vector3.one * 0.4f, 0.3f).OnComplete(()=>
                    {
                        diamondIcon.GetComponent<tk2dBaseSprite>().DOFade(0, 0.3f).OnComplete(() =>
                        {
                            diamondIcon.SetActive(false);
                        });
                    });
                });
            });

            
            // Closing starts 3 s after the banner appears, while the icon is still on its way; the
            // banner and the backdrop each turn off when their last tween ends.
            levelUpPopup.transform.DoFadeIncludeChildren(0, 0.4f, 3);
            levelUpPopup.transform.DOLocalMoveY(15, 0.45f).SetDelay(3).SetEase(Ease.InBack,0.2f,0.3f);
            levelUpPopup.transform.DOScale(Vector3.zero, 0.6f).SetDelay(3).OnComplete(()=>
            {
                levelUpPopup.SetActive(false);
            });
            fadeBG.DOFade(0, 0.6f).SetDelay(3).OnComplete(()=>
            {
                fadeBG.gameObject.SetActive(false);
            });
        }

        void OnPlayerLevelUp()
        {
            StartCoroutine(Delay());
        }
    }

}
