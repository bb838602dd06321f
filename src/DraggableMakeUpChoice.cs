/*
 * Forwards taps and drag events for a make-up choice: clicks reach the Button's onClick even when
 * the Button would not respond, EndDrag hides every tutorial child under the Canvas and plays a
 * completion sound when a SoundManager exists, and OpenEyes passes through to the MakeUpManager
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraggableMakeUpChoice : MonoBehaviour , IPointerClickHandler
{

    public void OnClick()
    {
        GetComponent<Button>().onClick.Invoke();
    }

    public void EndDrag()
    {
        foreach (Transform i in GameObject.Find("Canvas").transform.Find("MakeUpTutorial"))
        {
            i.gameObject.gameObject.SetActive(false);
        }

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_ActionCompleted1Sound();
        }
    }


    public void OpenEyes()
    {
        GameObject.Find("MakeUpManager").GetComponent<MakeUpManager>().OpenEyes();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // An enabled, interactable Button gets the same click and invokes onClick itself.
        Button button = GetComponent<Button>();
        if (!button.enabled || !button.interactable)
        {
            OnClick();
        }
        
    }
}
