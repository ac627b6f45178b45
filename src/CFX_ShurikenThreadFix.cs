using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour {

	//Awake does not work on inactive objects, so fix that
	//OnEnable cannot yield, so use a coroutine

    ParticleSystem[] systems;

    void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();

        // Emission stays off until the coroutine resumes one frame later, then every child system
        // restarts with its children.
        foreach (ParticleSystem ps in systems)
            ps.enableEmission = false;

        // Started by name, so only StopCoroutine with the same string can stop it.
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        yield return null;

        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = true;
            ps.Play(true);
        }
    }
}
