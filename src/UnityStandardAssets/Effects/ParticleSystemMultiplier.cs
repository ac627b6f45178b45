using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system
        public float multiplier = 1;
        private void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (var ps in systems)
            {
                ps.startSize *= multiplier;
                ps.startSpeed *= multiplier;
                // Lifetime scales by the midpoint of multiplier and 1: multiplier 3 gives 2,
                // multiplier 0.5 gives 0.75.
                ps.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
                // Clear before Play drops particles already spawned with the old settings.
                ps.Clear();
                ps.Play();
            }
        }
    }
}
