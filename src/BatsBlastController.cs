/*
 * Every ten seconds, starting five seconds after Start, plays the bats sound and fires the
 * attached particle system from a random horizontal spot.
 */
using UnityEngine;

public class BatsBlastController : MonoBehaviour {

	private ParticleSystem bats;
	private Transform batsTransform;

	// Use this for initialization
	void Start ()
	{
		bats = GetComponent<ParticleSystem>();
		batsTransform = GetComponent<Transform>();
		InvokeRepeating("BatBlastStart", 5, 10);
	}

	void BatBlastStart()
	{
	    AudioController.PlaySound("bats", 0.5f);
		batsTransform.position = new Vector2(Random.Range(-7.5f,7.5f), batsTransform.position.y);
		bats.Play();
	}
}
