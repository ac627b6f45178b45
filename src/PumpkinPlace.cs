/*
 * Acts as a slot for the pumpkin whose id matches its own. It claims a random spot from the shared
 * PumpkinSpots list, tracks a matching pumpkin while one overlaps its trigger, and on PlacePumpkin
 * snaps that pumpkin in and removes it from the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PumpkinPlace : MonoBehaviour
{
    public int id;
    GameObject tempObj;
    public PumpkinSpots pumpkinPoints;
    private bool empty = true;

    private void Awake()
    {
        int index = UnityEngine.Random.Range(0, pumpkinPoints.pumpkinPoints.Count);
        transform.position = pumpkinPoints.pumpkinPoints[index].position;
        // Removing the claimed spot keeps two places from landing on the same point; the list
        // needs at least as many entries as there are places.
        pumpkinPoints.pumpkinPoints.RemoveAt(index);
    }
    
    private void OnTriggerEnter2D(Collider2D collision)
    {

        // Pumpkins that are untagged or carry another id are ignored, so only the right pumpkin
        // can fill this slot.
        if(collision.gameObject.CompareTag("pumpkin") && collision.gameObject.GetComponent<Pumpkin>().id == id)
        {
            print("enter");
            Empty = false;
            tempObj = collision.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        
        if (collision.gameObject.CompareTag("pumpkin") && collision.gameObject.GetComponent<Pumpkin>().id == id)
        {
            tempObj = null;
            Empty = true;
        }
    }

    public void PlacePumpkin()
    {
        if(tempObj != null)
        {
            tempObj.transform.DOMove(transform.position, 0.25f);
            // The slot's Animator stops once it has been filled.
            GetComponent<Animator>().enabled = false;
            tempObj.GetComponent<Pumpkin>().Remove();
        }
    }

    public bool Empty
    {
        get => empty;
        set => empty = value;
    }
}
