/*
 * Slides a panel into view and presents one pumpkin at a time, chosen at random from those left;
 * once none remain it tells the minigame controller to finish.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PumpkinPanel : MonoBehaviour
{
    
    [SerializeField] private Transform showPoint;
    [SerializeField] private List<GameObject> pumpkins = new List<GameObject>();

    [SerializeField] private GameObject helpPumpkins;

    private int currentPumpkin;

    public void ShowPanel()
    {
        helpPumpkins.SetActive(true);
        // GerRandomPumpkin runs only after the slide completes, so the first pumpkin appears once
        // the panel is in place.
        transform.DOMove(showPoint.position, 0.5f).SetEase(Ease.InOutBack).OnComplete(GerRandomPumpkin);
    }

    public void GerRandomPumpkin()
    {
        if (pumpkins.Count == 0)
        {
            Scene6minigame3Controller.instance.FinishGame();
            return;
        }
        
        // Int Range excludes the upper bound, so with 3 pumpkins left the index is 0, 1 or 2.
        currentPumpkin = UnityEngine.Random.Range(0, pumpkins.Count);
        pumpkins[currentPumpkin].transform.DOLocalMove(Vector2.zero, 0.5f).SetEase(Ease.InOutBack);   
    }

    public List<GameObject> Pumpkins
    {
        get => pumpkins;
        set => pumpkins = value;
    }

    public int CurrentPumpkin
    {
        get => currentPumpkin;
        set => currentPumpkin = value;
    }
}
