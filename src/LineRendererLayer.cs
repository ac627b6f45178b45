/*
 * Keeps the attached renderer on the sorting layer named in sortingLayer, in the editor as well as
 * play mode; an empty name leaves the renderer's layer untouched.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode]
public class LineRendererLayer : MonoBehaviour
{

    public string sortingLayer;

    Renderer getMeshRenderer()
    {
            return gameObject.GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (getMeshRenderer().sortingLayerName != this.sortingLayer && this.sortingLayer != string.Empty)
        {
            this.getMeshRenderer().sortingLayerName = this.sortingLayer;
        }
    }
}
