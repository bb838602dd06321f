using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// The draggable part of a make-up choice. While isDraggable, a drag moves it with the pointer and
/// its end puts it back and invokes onEndDrag.
/// </summary>
public class ItemDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool isDraggable = true;
    public UnityEvent onEndDrag = new UnityEvent();
    public UnityEvent onTriggerEnter = new UnityEvent();

    bool dragging;
    Vector3 startPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!isDraggable)
        {
            return;
        }
        dragging = true;
        startPosition = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (dragging)
        {
            transform.position = new Vector3(eventData.position.x, eventData.position.y, startPosition.z);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!dragging)
        {
            return;
        }
        dragging = false;
        transform.position = startPosition;
        onEndDrag.Invoke();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        onTriggerEnter.Invoke();
    }
}
