/*
 * Holds one skin's data and keeps its unlocked state in PlayerPrefs under a key made from the
 * monster type and skin index.
 */
using UnityEngine;

public class Skin : MonoBehaviour
{
    public int index;
    public int price;
    public GameObject image;
    public GameObject lockedImage;

    public bool locked;

    public void CheckLocked(Enums.MonsterType type)
    {
        // Index 0 returns before reading PlayerPrefs, and locked is only ever cleared here, never
        // set.
        if (index == 0)
        {
            return;///0 is default aka unlocked
        }

        if (PlayerPrefs.GetInt(type + "_skin_" + index + "_unlocked") == 1)
        {
            Unlock(type);
        }
    }

    public void Unlock(Enums.MonsterType type)
    {
        PlayerPrefs.SetInt(type + "_skin_" + index + "_unlocked", 1);
        locked = false;
        image.SetActive(true);
        lockedImage.SetActive(false);
    }
}
