using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds and music on AudioSources of one persistent object. Clips come through
/// LanguageAudio; each PlaySound returns the clip's length so callers can wait for it.
/// </summary>
public static class AudioController
{
    private static GameObject holder;
    private static AudioSource musicSource;
    private static SequencePlayer sequencer;
    private static readonly List<AudioSource> sources = new List<AudioSource>();

    private static GameObject Holder
    {
        get
        {
            if (holder == null)
            {
                holder = new GameObject("AudioController");
                Object.DontDestroyOnLoad(holder);
                sources.Clear();
                musicSource = null;
            }
            return holder;
        }
    }

    public static float PlaySound(string name, float volume = 1)
    {
        AudioClip clip = LanguageAudio.GetSoundByName(name, true);
        if (clip == null)
        {
            return 0;
        }

        AudioSource source = sources.Find(s => s != null && !s.isPlaying);
        if (source == null)
        {
            source = Holder.AddComponent<AudioSource>();
            sources.Add(source);
        }
        source.volume = volume;
        PlayStream(source, clip, false);
        return clip.length;
    }

    /// <summary>
    /// Plays the clips one after another; an entry "||0.5" is a pause of 0.5 s. Returns the whole length.
    /// </summary>
    public static float PlaySound(string[] sequence, float delay = 0)
    {
        float length = delay;
        foreach (string entry in sequence)
        {
            length += entry.StartsWith("||") ? PauseLength(entry) : GetSoundsLength(entry);
        }
        if (sequencer == null)
        {
            sequencer = new GameObject("SoundSequences").AddComponent<SequencePlayer>();
        }
        sequencer.StartCoroutine(PlaySequence(sequence, delay));
        return length;
    }

    private static IEnumerator PlaySequence(string[] sequence, float delay)
    {
        yield return new WaitForSeconds(delay);
        foreach (string entry in sequence)
        {
            yield return new WaitForSeconds(entry.StartsWith("||") ? PauseLength(entry) : PlaySound(entry));
        }
    }

    /// <summary>
    /// The seconds of a "||0.5" pause entry.
    /// </summary>
    private static float PauseLength(string entry)
    {
        return float.Parse(entry.Substring(2), System.Globalization.CultureInfo.InvariantCulture);
    }

    public static void PlaySoundStatic(string name)
    {
        PlaySound(name);
    }

    public static void StopSound(string name)
    {
        foreach (AudioSource source in sources)
        {
            if (source != null && source.isPlaying && source.clip.name == name)
            {
                source.Stop();
            }
        }
    }

    public static void Pause(bool paused)
    {
        AudioListener.pause = paused;
    }

    public static void PlayMusic(string name, AudioSource source)
    {
        if (source == null)
        {
            source = musicSource != null ? musicSource : Holder.AddComponent<AudioSource>();
        }
        musicSource = source;
        PlayStream(source, LanguageAudio.GetSoundByName(name, true), true);
    }

    public static AudioSource GetMusicSrc()
    {
        return musicSource;
    }

    public static void StopMusic(AudioSource source)
    {
        StopStream(source);
    }

    public static float GetSoundsLength(string name)
    {
        AudioClip clip = LanguageAudio.GetSoundByName(name, true);
        return clip == null ? 0 : clip.length;
    }

    /// <summary>
    /// Stops and removes the sound sources; music keeps its own source.
    /// </summary>
    public static void Release()
    {
        foreach (AudioSource source in sources)
        {
            if (source != null)
            {
                source.Stop();
                Object.Destroy(source);
            }
        }
        sources.Clear();
    }

    public static void PlayStream(AudioSource source, AudioClip clip, bool loop)
    {
        if (source == null || clip == null)
        {
            return;
        }
        source.clip = clip;
        source.loop = loop;
        // Every sound, voice line and music loop follows the sound setting.
        source.mute = PlayerPrefs.GetInt("sounds_on", 1) == 0;
        source.Play();
    }

    public static void StopStream(AudioSource source)
    {
        if (source != null)
        {
            source.Stop();
        }
    }

    /// <summary>
    /// Runs the sound sequences' coroutines on an object of the current scene, so a scene switch stops them.
    /// </summary>
    private class SequencePlayer : MonoBehaviour
    {
    }
}
