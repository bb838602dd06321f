/*
 * Keeps the OK button enabled only while the name input holds some text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameInput : MonoBehaviour
{
    public Button ok;
    public Text input;

    public void ValueChanged()
    {
        if(input.text == "")
        {
            ok.interactable = false;
        }else
        {
            ok.interactable = true;
        }
    }

}
