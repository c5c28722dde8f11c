/*
 * Contract for music and sound effects: cross-fading music in and out, registering clips by name,
 * and playing effects by SoundFxName or string, with optional loop, volume and callback. PlaySFX
 * returns the AudioSource so the caller can later hand it to StopSFX.
 */
using System;
using UnityEngine;

namespace VellaDor.Zombie
{
    public interface ISoundEngine
    {
        /// <summary>
        /// Both music fades default to two seconds when no duration is given.
        /// </summary>
        void CrossInMusic(float duration = 2f);
        void CrossOutMusic(float duration = 2f);
        void Add(string clipName);
        void Play(SoundFxName clipName);
        AudioSource PlaySFX(SoundFxName clipName, bool loop = false, float volume = 1f);
        AudioSource PlaySFX(SoundFxName clipName, Action callback, bool loop = false, float volume = 1f);
        AudioSource PlaySFX(string clipName, bool loop = false, float volume = 1f);
        AudioSource PlaySFX(string clipName, Action callback, bool loop = false, float volume = 1f);
        void StopSFX(AudioSource source);
        void Mute();
        void MuteSFX();
        void SetVolume(float volume);
        void SetSFXVolume(float volume);
    }
}
