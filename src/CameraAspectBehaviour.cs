/*
 * Sets the orthographic camera size from the screen aspect once, in Awake. The aspect times 100 is
 * truncated to an int, so 16:9 (1.777) gives 177 and gets cameraZoom16_9. A 4:3 screen (1.333)
 * gives 133; it also shifts each toResize item by its offsets and overrides its scale, then
 * applies cameraZoom4_3. Other aspects leave everything unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraAspectBehaviour : MonoBehaviour
{
    public Scene z;
	[Tooltip("Objecs to resize (put Resize.cs script on them)")]

	public Resize[] toResize;

	[Header("Camera Settings")]
	[Tooltip("Camera zoom value for 16:9")]
	public float cameraZoom16_9;

	[Tooltip("Camera zoom value for 4:3")]
	public float cameraZoom4_3;

	[Tooltip("Camera needed to resize")]
	public Camera camToResize;

	void Awake()
	{
		var aspectValue = (int)(camToResize.aspect * 100);

		if (aspectValue == 177 || (aspectValue < 180 && aspectValue > 170))
		{
			camToResize.orthographicSize = cameraZoom16_9;
		}
		
		else if(aspectValue == 133 || (aspectValue <= 140 && aspectValue >= 130))
		{
			Reposition(toResize);
			Rescale(toResize);
			camToResize.orthographicSize = cameraZoom4_3;
		}
	}

	void Reposition(Resize[] items)
	{
		foreach (var item in items)
		{
			item.transform.localPosition = new Vector3(
				item.transform.localPosition.x + item.xOffset,
				item.transform.localPosition.y + item.yOffset,
				item.transform.localPosition.z);
		}
	}

	void Rescale(Resize[] items)
	{
		foreach (var item in items)
		{
			// A zero scaleX or scaleY keeps that axis as it is.
			if (item.scaleX != 0) 
			{
				item.transform.localScale = new Vector3(
					item.scaleX,
					item.transform.localScale.y,
					item.transform.localScale.z);
			}

			if (item.scaleY != 0)
			{
				item.transform.localScale = new Vector3(
					item.transform.localScale.x,
					item.scaleY,
					item.transform.localScale.z);
			}
		}
	}
}
