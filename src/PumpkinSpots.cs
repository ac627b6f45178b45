/*
 * Holds the candidate positions that each PumpkinPlace draws from and removes as it claims one.
 */
using System.Collections.Generic;
using UnityEngine;

public class PumpkinSpots : MonoBehaviour
{
    public List<Transform> pumpkinPoints;
    
}
