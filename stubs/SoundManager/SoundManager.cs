// Stand-in for the SoundManager audio plug-in: keeps (and prints) the music and effect volumes and one AudioSource per sound
// under a "SoundManager" object (there are no clips: the sounds' names say what plays).
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{
    private static GameObject root;
    private static AudioSource music;
    private static readonly Dictionary<string, AudioSource> effects = new Dictionary<string, AudioSource>();
    private static float musicVolume = 1f;
    private static float sfxVolume = 1f;

    // Plays the music of a scene's connection, looping, in place of the one before.
    public static void PlayConnection(string connection, bool immediately, int track)
    {
        if (music != null) music.Stop();
        music = Source("Music " + connection + " #" + track);
        music.loop = true;
        music.volume = musicVolume;
        music.Play();
    }

    public static AudioSource GetCurrentAudioSource()
    {
        return music;
    }

    // Plays an effect at its share of the effects' volume; there are no clips, so a sound that doesn't loop ends as it
    // starts, and then its end callback runs.
    public static AudioSource PlaySFX(string clipName, bool loop, float volume, System.Action onEnd)
    {
        AudioSource source = Source(clipName);
        source.loop = loop;
        source.volume = sfxVolume * volume;
        source.Play();
        if (!loop && onEnd != null) onEnd();
        return source;
    }

    public static void StopSFXObject(AudioSource source)
    {
        if (source != null) source.Stop();
    }

    public static void SetVolumeMusic(float volume)
    {
        musicVolume = volume;
        if (music != null) music.volume = volume;
        Debug.Log("Music volume " + volume);
    }

    public static void SetVolumeSFX(float volume)
    {
        sfxVolume = volume;
        Debug.Log("Sound volume " + volume);
        foreach (var source in effects.Values)
            if (source != null && source != music) source.volume = volume;
    }

    private static AudioSource Source(string name)
    {
        if (root == null)
        {
            root = new GameObject("SoundManager");
            Object.DontDestroyOnLoad(root);
            effects.Clear();
            music = null;
        }
        AudioSource source;
        if (!effects.TryGetValue(name, out source) || source == null)
        {
            var obj = new GameObject(name);
            obj.transform.SetParent(root.transform, false);
            source = effects[name] = obj.AddComponent<AudioSource>();
        }
        return source;
    }
}
