/*
 * Music player playback states with explicit numbers, plus repeat and shuffle modes that each
 * begin with Default at zero.
 */
using UnityEngine;


public enum MP_MusicPlaybackState {
	Stopped = 0,
	Playing = 1,
	Paused = 2,
	MPMInterrupted = 3,
	SeekingForward = 4,
	SeekingBackward = 5
}
	public enum MP_MusicRepeatMode {
		Default,
		None,
		One,
		All
	}

	public enum MP_MusicShuffleMode {
		Default,
		Off,
		Songs,
		Albums
	}
