/*
 * Shows an animated loading screen with localized tips, checks the app version with the server,
 * then either opens the update popup or loads the main scene on top of this one. Start reads the
 * tip and loading-text keys, plays the intro tweens, and sends the version request only when the
 * main icon's intro tween completes. A failed request or any error also loads the main scene.
 * While loading, a coroutine advances the loading text as progress passes steps of 0.16. When the
 * load is done, the outro tweens hide this screen and make MainNewUI the active scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Service.Server;
using DG.Tweening;
using I2.Loc;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
	public TMP_Text lbLoading;

	public TMP_Text lbTips;

	public tk2dUIItem nextTips;

	public TMP_Text lbTipsNumber;

	public tk2dBaseSprite character;

	public tk2dBaseSprite loadingIcon;

	public tk2dBaseSprite mainIcon;

	public GameObject tipsObj;

	public GameObject loadingObj;

	public GameObject loadingEffect;

	public VellaDor.Zombie.UI.UpdatePopup updatePopup;

	public tk2dBaseSprite bg;

	public tk2dBaseSprite building;

	private AsyncOperation loadScene;

	public List<string> tipsCollection;

	public List<string> loadingTextCollection;

	private int currentTipsIndex;

	private int currentLoadingTextIndex;

	private float lastTimeClick;

	private float lastDownTime;

	private int nextIndex;

	private void Start()
	{
		// LoadData must run first, because DoStart indexes both lists with the random indices it
		// picks, so each list needs at least one entry.
		LoadData();
		// The callback runs when mainIcon's 0.8 s intro tween completes, so the version request
		// waits for the intro animation.
		DoStart(delegate
		{
			new AppVersionRequest().Send().Success(delegate(AppVersionResponse response)
			{
				try
				{
					// Any parse failure, and any exception from the checks below, falls through to
					// loading the main scene, so a malformed version never blocks play.
					// Versions compare part by part (1.10 is after 1.9), read the same in every locale.
					Version appVersion = new Version(NativePlatform.Instance.GetAppVersion());
					// The latest version is formatted with one to four decimals in invariant
					// culture, because Version needs at least two parts: 2 becomes "2.0", so app
					// version 1.2 is below it and the update popup opens.
					if (appVersion >= new Version(response.message.latestVersion.ToString("0.0###", System.Globalization.CultureInfo.InvariantCulture)))
					{
						LoadMainScene();
					}
					else
					{
						updatePopup.Show();
					}
				}
				catch (Exception)
				{
					LoadMainScene();
				}
			}).Failure(delegate
			{
				LoadMainScene();
			});
		});
	}

	private void LoadMainScene()
	{
		lastTimeClick = Time.realtimeSinceStartup;
		lastDownTime = lastTimeClick;
		// An additive load keeps this screen alive over the new scene until DoEnd hides it.
		loadScene = SceneManager.LoadSceneAsync("MainNewUI", LoadSceneMode.Additive);
		StartCoroutine(DoWait());
	}

	private void DoStart(Action callback)
	{
		nextTips.OnDown += NextTips_OnDown;
		nextTips.OnRelease += NextTips_OnRelease;
		RotateLoadingIcon();
		// Start positions for the slide-in tweens; DoEnd tweens mainIcon and loadingObj back to
		// these same Y values.
		mainIcon.transform.localPosition = Vector3.up * 60f;
		character.transform.localPosition = Vector3.up * -120f;
		loadingObj.transform.localPosition = new Vector3(-4.83f, -70f, 0f);
		character.transform.DOLocalMoveY(-63f, 0.8f).SetEase(Ease.OutBack, 0.3f, 0.3f);
		loadingObj.transform.DOLocalMoveY(-60.5f, 0.5f).SetEase(Ease.OutBack);
		mainIcon.transform.DOLocalMoveY(10f, 0.8f).SetEase(Ease.OutBack, 0.3f, 0.3f).OnComplete(delegate
		{
			if (callback != null)
			{
				callback();
			}
		});
		lbTipsNumber.text = ScriptLocalization.Get("TID_TIP_1") + (currentTipsIndex + 1);
		lbTips.text = ScriptLocalization.Get(tipsCollection[currentTipsIndex]);
		if (loadingTextCollection[currentLoadingTextIndex].Length >= 27)
		{
			lbLoading.text = ScriptLocalization.Get(loadingTextCollection[currentLoadingTextIndex]);
		}
		else
		{
			lbLoading.text = ScriptLocalization.Get(loadingTextCollection[currentLoadingTextIndex]);
		}
	}

	private void NextTips_OnRelease()
	{
		lastDownTime = Time.realtimeSinceStartup;
	}

	private void NextTips_OnDown()
	{
		// Wraps to the first tip: with 5 tips at index 4, the index is set to -1 and then
		// incremented to 0, which shows as tip number 1.
		if (currentTipsIndex + 1 == tipsCollection.Count)
		{
			currentTipsIndex = -1;
		}
		currentTipsIndex++;
		lbTipsNumber.text = ScriptLocalization.Get("TID_TIP_1") + (currentTipsIndex + 1);
		lbTips.text = ScriptLocalization.Get(tipsCollection[currentTipsIndex]);
		lastTimeClick = Time.realtimeSinceStartup;
	}

	private void RotateLoadingIcon()
	{
		// Incremental loops add 30° every 0.3 s with no end (-1); DoEnd stops the rotation with
		// DOKill.
		loadingIcon.transform.DORotate(new Vector3(0f, 0f, 30f), 0.3f, RotateMode.Fast).SetLoops(-1, LoopType.Incremental);
	}

	private void DoEnd()
	{
		loadingIcon.transform.DOKill();
		ShortcutExtensionsTk2d.DOFade(character, 0f, 0.4f);
		loadingObj.transform.DOLocalMoveY(-70f, 0.5f).SetEase(Ease.InBack);
		mainIcon.transform.DOLocalMoveY(60f, 0.8f).SetEase(Ease.InBack, 0.3f, 0.25f).OnComplete(delegate
		{
			base.transform.gameObject.SetActive(false);
			// This runs only after DoWait has seen the load finish, so MainNewUI is loaded when it
			// is made active.
			loadScene.allowSceneActivation = true;
			SceneManager.SetActiveScene(SceneManager.GetSceneByName("MainNewUI"));
		});
		bg.transform.DoFadeIncludeChildren(0f, 8f, 0f);
		tipsObj.transform.DOLocalMoveX(70f, 0.5f).SetEase(Ease.InBack);
		ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup2);
	}

	private void LoadData()
	{
		tipsCollection = JsonConvert.DeserializeObject<List<string>>(Resources.Load<TextAsset>(ResourceConfig.TipsData).text);
		loadingTextCollection = JsonConvert.DeserializeObject<List<string>>(Resources.Load<TextAsset>(ResourceConfig.LoadingData).text);
		// Integer Random.Range excludes its maximum, so the index is a valid position in a
		// non-empty list.
		currentTipsIndex = UnityEngine.Random.Range(0, tipsCollection.Count);
		currentLoadingTextIndex = UnityEngine.Random.Range(0, loadingTextCollection.Count);
	}

	private IEnumerator DoWait()
	{
		while (!loadScene.isDone)
		{
			// The text advances at most one step per frame while progress exceeds 0.16 ×
			// nextIndex: at progress 0.5 it steps on four frames (thresholds 0, 0.16, 0.32, 0.48)
			// and then waits until progress passes 0.64.
			if (loadScene != null && loadScene.progress > 0.16 * nextIndex)
			{
				nextIndex++;
				currentLoadingTextIndex++;
				if (currentLoadingTextIndex >= loadingTextCollection.Count)
				{
					currentLoadingTextIndex = 0;
				}
				lbLoading.text = ScriptLocalization.Get(loadingTextCollection[currentLoadingTextIndex]);
			}
			yield return new WaitForEndOfFrame();
		}
		DoEnd();
	}
}
