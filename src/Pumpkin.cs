/*
 * Lets a pumpkin follow a dragged position and, on removal, drop itself from its panel's list so
 * the panel presents another one.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Pumpkin : MonoBehaviour
{
    public PumpkinPanel pumpkinPanel;
    public int id;
    private bool placed;

    

    public void MooveToStartPoint()
    {
        // Moves whichever pumpkin the panel currently has selected, which need not be this object.
        pumpkinPanel.Pumpkins[pumpkinPanel.CurrentPumpkin].transform.DOLocalMove(Vector2.zero, 0.5f);
    }

    public void DragPumpkin(Vector2 pos)
    {
        transform.position = pos;
    }

    public void Remove()
    {
        pumpkinPanel.Pumpkins.Remove(gameObject);
        pumpkinPanel.GerRandomPumpkin();
    }

    public bool Placed
    {
        get => placed;
        set => placed = value;
    }

    
}
