/*
 * Unlocks a level through LevelController only when its PlayerPrefs flag is not already 1.
 */
using UnityEngine;

public class TestUnlock : MonoBehaviour {
	public void Unlock(int index) {
		if (PlayerPrefs.GetInt($"level_{index}_unlocked") != 1) {
			LevelController.Instance.UnlockLevel(index);
		}
	}
}
