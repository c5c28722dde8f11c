/*
 * Dialogue panel that plays a named story from a JSON StoryConfig resource, one conversation per
 * background click. Awake runs Init, which parses the config, hooks the background button, hides
 * the panel and registers this component as IGameStory. ShowStory fades in a backdrop, looks up
 * the story and shows its first conversation. Each click advances the index; after the last entry
 * the panel animates out and OnEndMission fires. The mission callbacks receive the hash code of
 * the story's name, and OnNextStory receives the new conversation index.
 */
#region

using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using I2.Loc;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using TMPro;

#endregion

namespace VellaDor.Zombie.Tutorial
{
    public class FFGameStory : MonoBehaviour, IGameStory
    {
        public tk2dBaseSprite spCharacter;
        public TMP_Text textConversation;
        public tk2dBaseSprite spFadeBG;
        public tk2dUIItem btnBackground;
        public Transform root;
        public Transform textBoxObj;
        public tk2dBaseSprite specialIcon;
        public BoxCollider bgBigCollider;
        public GameObject fadeBG;
        bool isNextStoryEnable;
        BoxCollider bgCollider;
        int count;

        public System.Action<int> OnStartMission
        {
            get;
            set;
        }

        public System.Action<int> OnEndMission
        {
            get;
            set;
        }

        public System.Action<int> OnNextStory
        {
            get;
            set;
        }

        Story mCurrentStory;

        public Story CurrentStory
        {
            get
            {
                return mCurrentStory;
            }
        }

        int mCurrentConversationIndex;

        public int CurrentConversationIndex
        {
            get
            {
                return mCurrentConversationIndex;
            }
        }

        public void Init()
        {
            StoryData = Newtonsoft.Json.JsonConvert.DeserializeObject<StoryConfig>(Resources.Load<TextAsset>(ResourceConfig.Data_StoryConfig).text);
            btnBackground.OnClick += OnBackGroundClick;
            bgCollider = btnBackground.GetComponent<BoxCollider>();
            root.gameObject.SetActive(false);
            ServiceLocator.Set<IGameStory>(this);
        }

        public void ShowStory(StoryName name)
        {
            fadeBG.SetActive(true);
            fadeBG.transform.DoFadeIncludeChildren(0.45f, 1f, 0f);
            // -1 so that the first ShowNextConversationInCurrentStory call moves to index 0.
            mCurrentConversationIndex = -1;
            mCurrentStory = StoryData.Config.Find(e => e.Name == name);

            // If no story matches, the backdrop stays faded in and nothing else happens.
            if (mCurrentStory != null)
            {
                if (OnStartMission != null)
                    OnStartMission(mCurrentStory.Name.GetHashCode());
                StartStoryAnimation();
                ShowNextConversationInCurrentStory();
            }
        }

        public StoryConfig StoryData { get; set; }

        void Awake()
        {
            Init();
        }

        void OnBackGroundClick()
        {
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.ClickOnButton, false, 0.45f);
            ShowNextConversationInCurrentStory();
        }

        private void StartStoryAnimation()
        {
            textBoxObj.DOPunchRotation(new Vector3(0.25f, 0.25f, 0.25f), 0.4f, 5, 0.6f);
            root.gameObject.SetActive(true);
            // The panel slides to local Y 26 with an overshoot ease; EndStoryAnimation moves it
            // back to 70 with InBack.
            root.DOLocalMoveY(26, 0.5f, false).SetEase(Ease.OutBack);
            // Both colliders are enabled here and disabled again in EndStoryAnimation.
            bgBigCollider.enabled = true;
            bgCollider.enabled = true;
        }

        private void EndStoryAnimation()
        {
            fadeBG.transform.DoFadeIncludeChildren(0f, 1f, 0f);
            // The coroutine runs on the shared RoutineRunner. DisableFadeBG waits one second, the
            // same value passed as the fade's second argument, then deactivates the backdrop.
            ServiceLocator.Get<RoutineRunner>().StartCoroutine(DisableFadeBG());
            root.DOLocalMoveY(70f, 0.5f, false).SetEase(Ease.InBack);
            bgBigCollider.enabled = false;
            bgCollider.enabled = false;
        }

        IEnumerator DisableFadeBG()
        {
            yield return new WaitForSeconds(1f);
            fadeBG.SetActive(false);
        }

        void ShowNextConversationInCurrentStory()
        {
            if (mCurrentStory == null) return;
            // With three conversations, clicks show indices 0, 1 and 2, and the next click ends
            // the story. The story and index are not cleared, so any later call ends it again.
            if (mCurrentConversationIndex + 1 >= mCurrentStory.Data.Count)
            {
                EndStoryAnimation();
                if (OnEndMission != null)
                    OnEndMission(mCurrentStory.Name.GetHashCode());
            }
            else
            {
                mCurrentConversationIndex++;
                var convInfo = mCurrentStory.Data[mCurrentConversationIndex];
                textConversation.text = ScriptLocalization.Get(convInfo.Message);
                // OnComplete restores zero rotation, and below unit scale, so the next punch
                // starts from rest.
                textBoxObj.DOPunchRotation(new Vector3(0.25f, 0.25f, 0.25f), 0.4f, 5, 0.6f).OnComplete(delegate
                {
                    textBoxObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
                });
                textConversation.transform.DOPunchScale(Vector3.one * 0.12f, 0.3f, 5, 0.3f).OnComplete(delegate
                {
                    textConversation.transform.localScale = Vector3.one;
                });
                // The sprite name is "character_" followed by the entry's Character value.
                spCharacter.SetSprite("character_" + convInfo.Character);
                if (OnNextStory != null)
                    OnNextStory(mCurrentConversationIndex);

                // The special icon shows only on the second conversation of the GameIntroduction
                // story and is hidden otherwise.
                if (mCurrentConversationIndex == 1 && mCurrentStory.Name == StoryName.GameIntroduction)
                {
                    specialIcon.gameObject.SetActive(true);
                }
                else
                {
                    specialIcon.gameObject.SetActive(false);
                }
            }

        }
    }
}
