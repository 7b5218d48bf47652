/*
 * Forwards the start of a drag on this object to the linked HorizontalScrollSnap's
 * thisOnBegingDrag; drag and end-of-drag events are received and ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExtraScroll : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler {

	public UnityEngine.UI.Extensions.HorizontalScrollSnap scrollSnap;
	
	public void OnBeginDrag(PointerEventData eventData)
    {
        scrollSnap.thisOnBegingDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
    }
}
