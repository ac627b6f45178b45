/*
 * Shows a random sprite from the candies array on this object's SpriteRenderer.
 */
using UnityEngine;

public class CandyMonster : MonoBehaviour
{
    public Sprite[] candies;

    public void SetRandomSprite()
    {
        GetComponent<SpriteRenderer>().sprite = candies[Random.Range(0, candies.Length)];
    }
 }
