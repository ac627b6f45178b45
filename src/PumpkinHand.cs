/*
 * Plays the assigned splash particle system when MakeSplash is called.
 */
using UnityEngine;

public class PumpkinHand : MonoBehaviour
{
    public ParticleSystem splash;

    public void MakeSplash()
    {
        splash.Play();
    }
}
