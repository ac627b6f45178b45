/*
 * Draws a two-point LineRenderer from startPoint to endPoint, refreshed every frame and drawn at
 * sorting order 5.
 */
using UnityEngine;

public class Tongue : MonoBehaviour
{
    [SerializeField] private Transform startPoint;
    [SerializeField] private Transform endPoint;
    private LineRenderer line;

    void Start()
    {
        line = GetComponent<LineRenderer>();
        line.sortingOrder = 5;
    }

    void Update()
    {
        line.SetPosition(0, startPoint.position);
        line.SetPosition(1, endPoint.position);
    }
}
