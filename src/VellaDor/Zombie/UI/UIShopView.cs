/*
 * Declares the shop view, with its scroll areas, close button and confirmation parts, and the
 * serializable settings group it contains. Each settings method switches one option on or off,
 * updating its sprite and its localized label. For sound and music, it also sets the sound engine
 * volume. The shop view can also open a support email prefilled with device and player details.
 */
using System;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;


namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// This is a plain serializable class, so its buttons and labels are assigned in the inspector
	/// as part of the shop view.
	/// </summary>
	[System.Serializable]
	public class PlayerSettingsView
	{
		// Settings Fields
		public tk2dUIItem btnSoundFX;
		public tk2dUIItem btnMusic;
		public tk2dUIItem btnNotification;
		public tk2dUIItem btnGameCenter;
		public tk2dUIItem btnRateUs;
		public tk2dUIItem btnContactUs;
		public tk2dUIItem btnSync;
		
		public tk2dBaseSprite spSound;
		public tk2dBaseSprite spMusic;
		public tk2dBaseSprite spNotification;
		
		public TMPro.TMP_Text lbSound;
		public TMPro.TMP_Text lbMusic;
		public TMPro.TMP_Text lbNotification;
		
		public tk2dTextMesh lbCloudInfo;

		public void SetSoundFXState(bool isOn)
		{
			if (isOn)
			{
				ServiceLocator.Get<ISoundEngine>().SetSFXVolume(1.0f);
				spSound.SetSprite(IconName.SoundFXOn);
				// Only sound effects save their state here, as "SFX" set to ON or OFF in
				// PlayerPrefs; these methods do not save music or notifications.
				PlayerPrefs.SetString("SFX", "ON");
				
				// The localized on or off word is passed as the format argument of the localized
				// sound label.
				lbSound.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_SETTING_SOUND"),I2.Loc.ScriptLocalization.Get("TID_SETTING_ON"));
			}
			else
			{
				ServiceLocator.Get<ISoundEngine>().SetSFXVolume(0f);
				spSound.SetSprite(IconName.SoundFXOff);
				PlayerPrefs.SetString("SFX", "OFF");
				
				lbSound.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_SETTING_SOUND"),I2.Loc.ScriptLocalization.Get("TID_SETTING_OFF"));
			}
		}

		public void SetNoficationState(bool isOn)
		{
			// Notifications change only the sprite and the label; no other setting is applied
			// here.
			if (isOn)
			{
				spNotification.SetSprite(IconName.NotificationOn);
				lbNotification.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_SETTING_NOTIFICATION"),I2.Loc.ScriptLocalization.Get("TID_SETTING_ON"));
			}
			else
			{
				spNotification.SetSprite(IconName.NotificationOff);
				lbNotification.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_SETTING_NOTIFICATION"),I2.Loc.ScriptLocalization.Get("TID_SETTING_OFF"));
			}
		}

		public void SetMusicState(bool isOn)
		{
			if (isOn)
			{
				// Music uses SetVolume and sound effects use SetSFXVolume, each set to either full
				// or silent.
				ServiceLocator.Get<ISoundEngine>().SetVolume(1f);
				spMusic.SetSprite(IconName.MusicOn);
				
				lbMusic.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_SETTING_MUSIC"),I2.Loc.ScriptLocalization.Get("TID_SETTING_ON"));
			}
			else
			{
				ServiceLocator.Get<ISoundEngine>().SetVolume(0f);
				spMusic.SetSprite(IconName.MusicOff);
				
				lbMusic.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_SETTING_MUSIC"),I2.Loc.ScriptLocalization.Get("TID_SETTING_OFF"));
			}
		}
	}

	public class UIShopView : strange.extensions.mediation.impl.View
	{

		// Shop Fields
		public tk2dUIScrollableArea gasCollection;
		public tk2dUIScrollableArea survivorCollection;
		public tk2dUIScrollableArea diamondCollection;

		public tk2dUIItem closeButton;

        public PlayerSettingsView settings;

		public GameObject BuyAll;
        public SurvivorConfirmPopup survivorConfirm;

		public TMPro.TextMeshPro lbToolBoxes;

		internal void SendEmail()
		{
			// The body is HTML: device ID, model, OS and player ID sit between dashed lines,
			// followed by two line breaks.
			string deviceId = SystemInfo.deviceUniqueIdentifier;
			string content = "----------------------" +
							"<br><strong style='color:#005986'> DeviceID: </strong><i>" + deviceId + "</i>" +
							"<br><strong style='color:#005986'> Model: </strong><i>" + SystemInfo.deviceModel + "</i>" +
							"<br><strong style='color:#005986'> OS: </strong><i>" + SystemInfo.operatingSystem + "</i>" +
							"<br><strong style='color:#005986'> UserID: </strong><i>" + ServiceLocator.Get<SignalManager>().playerData.OtherInfo.PlayerID + "</i>" +
							"<br>----------------------<br><br>";
			// The subject carries the app version from the native platform, and no image is
			// attached.
			UM_ShareUtility.SendMail("[FF Support] Final Fortress-v" + NativePlatform.Instance.GetAppVersion(), content, "support@studio-support.example", (Texture2D)null);
		}


        private string MyEscapeURL(string url)
        {
            return WWW.EscapeURL(url).Replace("+", "%20");
        }

	}
}
