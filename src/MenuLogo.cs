/*
 * A MonoBehaviour holding r, g and b floats; neither Start nor ChangeColor runs any statement.
 */
using UnityEngine;

public class MenuLogo : MonoBehaviour
{
    private float r, g, b;
    void Start()
    {
    }

    private void ChangeColor()
    {

    }
}
