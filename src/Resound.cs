using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound. Clips are loaded from Resources under "Sound/" + name and played on audio
/// sources of one hidden object kept across scenes: the music has its own looping source, and
/// every SFX name has its own source so StopSFX(name) stops just that sound.
/// </summary>
public static class Resound
{
    const string SoundFolder = "Sound/";

    static GameObject holder;
    static AudioSource music;
    static Dictionary<string, AudioSource> sfx = new Dictionary<string, AudioSource>();

    public static void PlayMusic(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>(SoundFolder + name);
        if (clip == null)
        {
            return;
        }

        Holder();
        if (music == null)
        {
            music = holder.AddComponent<AudioSource>();
        }
        music.clip = clip;
        music.loop = true;
        music.Play();
    }

    public static void PlaySFX(string name, bool loop)
    {
        AudioClip clip = Resources.Load<AudioClip>(SoundFolder + name);
        if (clip == null)
        {
            return;
        }

        Holder();
        AudioSource source;
        if (!sfx.TryGetValue(name, out source) || source == null)
        {
            source = holder.AddComponent<AudioSource>();
            sfx[name] = source;
        }
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    public static void StopSFX(string name)
    {
        AudioSource source;
        if (sfx.TryGetValue(name, out source) && source != null)
        {
            source.Stop();
        }
    }

    // The hidden object may have been destroyed (the engine reset), so it is made again with
    // fresh sources when needed.
    static void Holder()
    {
        if (holder == null)
        {
            holder = new GameObject("Resound");
            Object.DontDestroyOnLoad(holder);
            music = null;
            sfx.Clear();
        }
    }
}
