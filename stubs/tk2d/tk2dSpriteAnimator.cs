// Stand-in for 2D Toolkit's sprite animation: a library of clips and the animator that plays them on a sprite.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public string spriteName;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();

	/// <summary>The clip of that name; a placeholder library (its art is missing) makes a blank one-frame clip of it.</summary>
	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		tk2dSpriteAnimationClip clip = clips.Find(c => c.name == name);
		if (clip == null && gameObject.IsPlaceholder)
		{
			clip = new tk2dSpriteAnimationClip { name = name, frames = new[] { new tk2dSpriteAnimationFrame() } };
			clips.Add(clip);
		}
		return clip;
	}
}

/// <summary>Plays a clip of Library on the sprite beside it: Play shows the clip's first frame.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	tk2dSpriteAnimationClip current;

	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return Library != null ? Library.GetClipByName(name) : null;
	}

	public void Play(string name)
	{
		current = GetClipByName(name);
		if (current == null) Debug.LogError("tk2dSpriteAnimator: no clip named " + name);
		else StopAndResetFrame();
	}

	public void StopAndResetFrame()
	{
		if (current != null && current.frames.Length > 0 && current.frames[0].spriteName != null && Sprite != null)
			Sprite.SetSprite(current.frames[0].spriteName);
	}
}
