/*
 * Saves level unlocks in PlayerPrefs under keys of the form level_N_unlocked, from an instance
 * kept across scene loads.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

    public static LevelController Instance;

    private bool mapVisited;

    public int lastUnlockedLevel = -1;

    private bool isMapLastScene;

    public bool IsMapLastScene
    {
        get {
            return isMapLastScene;
        }
        set
        {
            isMapLastScene = value;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        Instance = this;
    }

    public void UnlockLevel(int levelIndex)
    {
        // lastUnlockedLevel changes only when a level goes from locked to unlocked, so a repeat
        // call for level 3 leaves it alone.
        if (PlayerPrefs.GetInt("level_" + levelIndex + "_unlocked") != 1)
        {
            PlayerPrefs.SetInt("level_" + levelIndex + "_unlocked", 1);
            lastUnlockedLevel = levelIndex;
        }
    }

    /// <summary>
    /// Toggles on each call: first true, then false, then true again.
    /// </summary>
    public bool IsFirstMapOpen()
    {
        if (!mapVisited)
        {
            mapVisited = true;
        }
        else
        {
            mapVisited = false;
        }
        return mapVisited;
    }
}
