using UnityEngine;

/// <summary>
/// Finds a sound clip by its name in the game's resources.
/// </summary>
public static class LanguageAudio
{
    public static AudioClip GetSoundByName(string name, bool warnIfMissing)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sounds/" + name);
        if (clip == null && warnIfMissing)
        {
            Debug.LogWarning("No sound " + name);
        }
        return clip;
    }
}
