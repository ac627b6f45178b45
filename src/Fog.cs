/*
 * Removes a level's fog at start once that level is unlocked, and makes the most recently unlocked
 * level glow.
 */
using UnityEngine;

public class Fog : MonoBehaviour
{

    public Level attachedLevel;

    // Start is called before the first frame update
    void Start()
    {
        if (LevelController.Instance.lastUnlockedLevel == attachedLevel.levelIndex)
        {
            Stop();
            attachedLevel.Glow();
            // Resetting to -1 stops later Fog starts from matching it again and replaying the
            // glow.
            LevelController.Instance.lastUnlockedLevel = -1;
        }
        else if (PlayerPrefs.GetInt("level_" + attachedLevel.levelIndex + "_unlocked") == 1)
        {
            gameObject.SetActive(false);
        }
        
    }

    void Stop()
    {
        gameObject.SetActive(false);
    }
}
