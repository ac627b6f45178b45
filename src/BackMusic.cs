/*
 * Plays a background track per scene from one audio object that survives scene loads. Awake
 * creates the "sounds_on" preference if missing, mutes from it, and destroys any extra copy. The
 * surviving copy subscribes to active-scene changes. On each change, ChangeBackgroundMusic resets
 * the volume to musicVolume and loads the clip whose sceneName matches the current scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackMusic : MonoBehaviour {

    [Range(0, 1)]
    public float musicVolume;
    public List<SceneTrack> sceneMusic;

    public static BackMusic Instance;

    AudioSource sourceAudio;

    string exSceneTrack = string.Empty;
    string curSceneTrack = string.Empty;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("sounds_on"))
        {
            PlayerPrefs.SetInt("sounds_on", 1);
        }

        sourceAudio = GetComponent<AudioSource>();

        MusicMute();

        DontDestroyOnLoad(this);

        // A copy arriving with a new scene finds the existing one and destroys itself before
        // subscribing, so the scene-change handler is registered once.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        else
        {
            Instance = this;
        }

        SceneManager.activeSceneChanged += 
            (arg0, scene) => { ChangeBackgroundMusic(); };
    }

    public void MusicMute()
    {
        if (PlayerPrefs.HasKey("sounds_on") && PlayerPrefs.GetInt("sounds_on") == 0)
        {
            sourceAudio.mute = true;
        }

        else
        {
            sourceAudio.mute = false;
        }
    }

    public void SetMusicVolume(float volume)
    {
        sourceAudio.volume = volume;
    }


    public void ChangeBackgroundMusic()
    {
        sourceAudio.volume = musicVolume;

        for (int i = 0; i < sceneMusic.Count; i++)
        {
            // exSceneTrack holds the last clip name loaded, so moving to a scene with the same
            // track keeps it playing instead of restarting it.
            if (sceneMusic[i].sceneName == PSV_Prototype.SceneLoader.Instance.
                GetCurrentScene().ToString() && 
                exSceneTrack != sceneMusic[i].sceneTrack.name)
            {
                sourceAudio.clip = sceneMusic[i].sceneTrack;
                exSceneTrack = sceneMusic[i].sceneTrack.name;
                // The clip is still assigned while sounds are off; it only starts playing when the
                // preference is nonzero.
                if (PlayerPrefs.GetInt("sounds_on") != 0)
                {
                    sourceAudio.Play();
                }
            }
        }
    }
}

[System.Serializable]
public class SceneTrack
{
    public string sceneName;
    public AudioClip sceneTrack;
}
