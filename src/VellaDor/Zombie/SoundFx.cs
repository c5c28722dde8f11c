/*
 * Serializable pairing of an AudioClip with a string key for Unity serialization.
 */
using UnityEngine;

namespace VellaDor.Zombie
{
	[System.Serializable]
	public class SoundFx{
		public AudioClip clip;
		public string key;
	}
}
