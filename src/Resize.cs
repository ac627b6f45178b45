/*
 * Holds offset and scale values set in the Inspector; no behaviour of its own.
 */
using UnityEngine;

public class Resize : MonoBehaviour {

	public float yOffset;
	public float xOffset;
	public float scaleX;
	public float scaleY;

}
