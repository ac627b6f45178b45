using UnityEngine;

/// <summary>
/// A simple 2D camera that moves at the same X position as the target. 
/// Allows you to set a target to follow. Drag onto the camera that will be following the target.
/// </summary>
public class SmoothCamera2D : MonoBehaviour {
	public Transform target;

	private void Update() {
		if (target) {
			// Only X follows the target; Y is kept and Z is always set to -10.
			transform.position = new Vector3(target.position.x, transform.position.y, -10);
		}
	}
}
