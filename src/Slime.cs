/*
 * Holds one slime's data for the stretch stage: the draggable grab point, the stretches left
 * before it detaches, and the point the grab point returns to.
 */
using UnityEngine;

public class Slime : MonoBehaviour
{
    public GameObject grabPoint;

    [SerializeField] private int tapToDie;

    private Vector2 resetPoint;

    #region Properties

    public Vector2 ResetPoint
    {
        get
        {

            return resetPoint;

        }
        set
        {

            resetPoint = value;

        }
    }

    public int TapToDie
    {
        get
        {

            return tapToDie;

        }
        set
        {

            tapToDie = value;

        }
    }
    #endregion
}
