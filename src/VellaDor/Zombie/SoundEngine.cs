/*
 * Implements ISoundEngine by forwarding calls to the static SoundManager, and each new instance
 * registers itself in ServiceLocator as the ISoundEngine. Music and effects volumes are set
 * through separate calls. The SoundFxName overloads pass the enum member's name as the clip name,
 * so enum names must match the clip names.
 */
using VellaDor.Utils;
using UnityEngine;

namespace VellaDor.Zombie
{
	public class SoundEngine : ISoundEngine
	{
		public SoundEngine ()
		{
			ServiceLocator.Set<ISoundEngine>(this);	
		}

		public void Add(){

		}
		/// <summary>
		/// Mutes the current music source at once and does nothing when SoundManager reports no
		/// current source.
		/// </summary>
		public void CrossOutMusic(float duration = 2f){
			var currentMusic = SoundManager.GetCurrentAudioSource();
			if (currentMusic != null) {
				currentMusic.mute = true;
			}
		}

		/// <summary>
		/// Undoes CrossOutMusic by unmuting the current music source, if there is one.
		/// </summary>
		public void CrossInMusic(float duration = 2f){
			if (SoundManager.GetCurrentAudioSource() != null) {
				SoundManager.GetCurrentAudioSource().mute = false;
			}
		}

		public void Play(SoundFxName clipName){

		}

		public AudioSource PlaySFX(string clipName, bool loop = false, float volume = 1){
			return SoundManager.PlaySFX(clipName, loop, volume, null);
		}

		public AudioSource PlaySFX(SoundFxName clipName, bool loop = false, float volume = 1){
			return SoundManager.PlaySFX(clipName.ToString(), loop, volume, null);
		}

		public AudioSource PlaySFX(SoundFxName clipName, System.Action callback, bool loop = false, float volume = 1){
			return SoundManager.PlaySFX(clipName.ToString(), loop, volume, callback);
		}

		public AudioSource PlaySFX(string clipName, System.Action callback, bool loop = false, float volume = 1){
			return SoundManager.PlaySFX(clipName, loop, volume, callback);
		}

		public void StopSFX(AudioSource source){
			SoundManager.StopSFXObject(source);
		}

		/// <summary>
		/// Sets the music volume to zero instead of setting a mute flag, so a later SetVolume call
		/// brings the sound back.
		/// </summary>
		public void Mute(){
			SoundManager.SetVolumeMusic(0f);
		}

		public void SetVolume(float volume){
			SoundManager.SetVolumeMusic(volume);
		}

		public void Add(string clipName){

		}

		public void MuteSFX(){
			SoundManager.SetVolumeSFX(0f);
		}

		public void SetSFXVolume(float volume){
			SoundManager.SetVolumeSFX(volume);
		}

	}

}
