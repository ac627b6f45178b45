/*
 * Logs every pointer down, and every click with its screen position, to the console.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// целый тестик, рбятаа
public class Test : MonoBehaviour, IPointerClickHandler, IPointerDownHandler {

	public void OnPointerClick(PointerEventData eventData) {
		Debug.Log("Clicked + " + eventData.position);
	}

	public void OnPointerDown(PointerEventData eventData) {
		Debug.Log("Down");
	}

}
