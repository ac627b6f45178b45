/*
 * On Start, fills names with the name of each Scenes enum value, in the order Enum.GetValues
 * returns them.
 */
using UnityEngine;
using System;
using PSV_Prototype;

public class Test2 : MonoBehaviour {

	public string[] names;

	private void Start() {
		NamedArrayAttribute();
	}


	private void Update() {
		
	}

	
	public void NamedArrayAttribute() {
		Scenes[] myNames = (Scenes[])Enum.GetValues(typeof(Scenes));
		// GetNames and GetValues return the same count, so the two arrays line up.
		names = new string[Enum.GetNames(typeof(Scenes)).Length];
		for (int i = 0; i < names.Length; i++) {
			names[i] = myNames[i].ToString();
		}
	}

}
