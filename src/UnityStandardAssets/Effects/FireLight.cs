/*
 * Makes a light flicker and drift like a flame until Extinguish turns it off and stops the
 * updates. Start picks a random offset from 0 to 100, so separate fires sample different regions
 * of Perlin noise. Intensity follows noise scaled to roughly 0 to 2.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private Light m_Light;
        private bool m_Burning = true;


        private void Start()
        {
            m_Rnd = Random.value*100;
            m_Light = GetComponent<Light>();
        }


        private void Update()
        {
            if (m_Burning)
            {
                m_Light.intensity = 2 * Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time * 1f);

                // Three noise samples, offset by 2 from each other and centred by subtracting 0.5,
                // move each axis roughly -0.5 to 0.5 around one unit above the parent.
                var a = Mathf.PerlinNoise(m_Rnd + Time.time*2, m_Rnd + 1 + Time.time * 2) - 0.5f;
                var b = Mathf.PerlinNoise(m_Rnd + 2 + Time.time*2, m_Rnd + 3 + Time.time * 2) - 0.5f;
                var c = Mathf.PerlinNoise(m_Rnd + 4 + Time.time*2, m_Rnd + 5 + Time.time * 2) - 0.5f;
                transform.localPosition = Vector3.up + (new Vector3(a, b, c) * 1f);
            }
        }

        public void Extinguish()
        {
            m_Burning = false;
            m_Light.enabled = false;
        }
    }
}
