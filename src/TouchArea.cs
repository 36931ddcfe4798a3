/*
 * Sends each pointer-down position on this UI element, in screen coordinates, to the assigned
 * TouchInput's SetPos.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchArea : MonoBehaviour, IPointerDownHandler {
	public TouchInput Input;

	public void OnPointerDown(PointerEventData eventData)
	{
		Input.SetPos(eventData.position.x, eventData.position.y);
	}
}
