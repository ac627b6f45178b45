/*
 * Picks a monster's skin prefab using the index stored in PlayerPrefs under the key "<type>_skin".
 */
using static Enums;
using UnityEngine;

public static class SkinChanger {
	public static GameObject GetSkinPrefab(MonsterType type, GameObject[] skins) {

		int skin = PlayerPrefs.GetInt($"{type}_skin");

		// A stored index outside the array returns null. A missing key reads as 0, which selects
		// the first skin.
		for (int i = 0; i < skins.Length; ++i) {
			if (i == skin) {
				return skins[i];
			}
		}

		return null;
	}

	public static int GetSkinType(MonsterType type) {
		return PlayerPrefs.GetInt($"{type}_skin");
	}

}
