/*
 * Each time this object is enabled, shows a hand that moves onto the object tagged item, switches
 * sprites, and drags toward a point 3 units above the object tagged slime before hiding. If no
 * item exists, it deactivates at once and moves to (15, 15).
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Scene4Help : MonoBehaviour
{
    public Sprite[] hand;
    GameObject  item;

    private IEnumerator SlineHelp()
    {
        item = GameObject.FindGameObjectWithTag("item");
        if (item != null)
        {
            GetComponent<SpriteRenderer>().sprite = hand[0];
            transform.position = item.transform.position;

            yield return new WaitForSeconds(0.5f);
            GetComponent<SpriteRenderer>().sprite = hand[1];

            yield return new WaitForSeconds(0.5f);
            var sline = GameObject.FindGameObjectWithTag("slime");
            transform.DOMove(new Vector2(sline.transform.position.x, sline.transform.position.y + 3f), 1f).OnComplete(() => GetComponent<SpriteRenderer>().sprite = hand[0]);

            // The 1.5 s wait lets the 1 s move and its sprite reset finish before the hand
            // deactivates.
            yield return new WaitForSeconds(1.5f);
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
            transform.position = new Vector3(15, 15);            
        }
    }

    private void OnEnable()
    {
        StartCoroutine("SlineHelp");
    }
}
