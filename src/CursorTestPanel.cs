/*
 * Logs each pointer click on this UI object, with the object as log context.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CursorTestPanel : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		Debug.Log("CursotTestPanel OnPointerClick", this);
	}
}
