/*
 * Options for which audio gets ducked and for additive or subtractive sound pockets.
 */
using UnityEngine;




public enum SoundDuckingSetting
{
	DoNotDuck,
	OnlyDuckSFX,
	OnlyDuckMusic,
	DuckAll
}

public enum SoundPocketType
{
	Additive,
	Subtractive
}
