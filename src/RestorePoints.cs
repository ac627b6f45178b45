/*
 * Exposes two point paths by index; an index outside an array throws IndexOutOfRangeException.
 */
using UnityEngine;

public class RestorePoints : MonoBehaviour
{

    public Transform[] RestorePathLeft;
    public Transform[] RestorePathRight;


    public Transform GetLeftPoint(int index)
    {
        return RestorePathLeft[index];
    }

    public Transform GetRightPoint(int index)
    {
        return RestorePathRight[index];
    }
}
