/*
 * Pools splash objects: goodList holds idle ones, badList those in use. GetRandomElement moves a
 * random idle one into use at a given spot, and ResetElement hides it and returns it to the idle
 * list.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PoolManagerController : MonoBehaviour
{

    public List<GameObject> goodList = new List<GameObject>();
    public List<GameObject> badList = new List<GameObject>();

    private int randomIndex;

    public void StartPaint()
    {                     
          for (int i = 0; i < gameObject.transform.childCount; i++)
          {
            goodList.Add(gameObject.transform.GetChild(i).gameObject);
          }
    }

    public GameObject GetRandomElement(Color trailColor, GameObject obj)
    {
        // goodList must not be empty, since an empty list makes index 0 out of range.
        randomIndex = Random.Range(0, goodList.Count);
        GameObject goodObj = goodList[randomIndex];
        goodObj.transform.position = obj.transform.position;
        goodObj.SetActive(true);
        goodObj.GetComponent<SpriteRenderer>().color = trailColor;
        // Rotate adds to the current angle, so a reused splash turns further by 0 to 359 whole
        // degrees.
        goodObj.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
        var scale = Random.Range(0.6f, 1.6f);
        goodObj.transform.DOScale(new Vector2(scale, scale), 1f).SetEase(Ease.InOutBack);
        BadList.Add(goodObj);
        goodList.Remove(goodObj);
        return goodObj;
    }

    public void ResetElement(GameObject obj)
    {
        obj.GetComponent<Splash>().splashState = Splash.state.disable;
        obj.SetActive(false);
        // 0.6 is the lowest random scale, so the next spawn grows from there, e.g. to 1.2.
        obj.gameObject.transform.localScale = new Vector2(0.6f, 0.6f);
        if (!goodList.Contains(obj))
        {
            goodList.Add(obj);
        }
        BadList.Remove(obj);
    }

    public List<GameObject> BadList
    {
        get { return badList; }
        set { badList = value; }
    }
}
