/*
 * Scrolls a ScrollRect vertically while an arrow button is held: pointer down snapshots the
 * normalized position, Update moves its y by Time.deltaTime each frame toward 0 or 1 depending on
 * up, and pointer up stops it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ArrowScroller : MonoBehaviour , IPointerDownHandler, IPointerUpHandler
{

    public bool up;
    public bool down;
    public ScrollRect scroll;


    bool mouseDown;
    Vector2 normPos;

    public void OnPointerDown(PointerEventData eventData)
    {
        mouseDown = true;
        normPos = scroll.GetComponent<ScrollRect>().normalizedPosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        mouseDown = false;
    }

    void Update()
    {
        if(mouseDown)
        {
            // The speed is one normalized unit per second, so at 60 fps a full top-to-bottom run
            // takes about 60 frames.
            if (!up)
            {
                if(normPos.y > 0)
                {
                    normPos.y -= Time.deltaTime;
                }
                scroll.normalizedPosition = normPos;

            }else
            {
                if (normPos.y < 1)
                {
                    normPos.y += Time.deltaTime;
                }
                scroll.normalizedPosition = normPos;
            }
        }
    }
}
