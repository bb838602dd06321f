using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Opens and closes the popups under PopUps/&lt;name&gt;/AnimationHolder/Body of the Canvas it sits
/// on, and loads scenes.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public void ShowPopUpMenu(GameObject menu)
    {
        menu.SetActive(true);
    }

    public void ClosePopUpMenu(GameObject menu)
    {
        menu.SetActive(false);
    }

    public void ShowPopUpMessage(string title, string message)
    {
        Transform body = transform.Find("PopUps/PopUpMessage/AnimationHolder/Body");
        body.Find("Title").GetComponent<Text>().text = title;
        body.Find("Message").GetComponent<Text>().text = message;
        ShowPopUpMenu(transform.Find("PopUps/PopUpMessage").gameObject);
    }

    public void ShowPopUpDialog(string title, string message, UnityAction onYes, UnityAction onNo)
    {
        ShowDialog(transform.Find("PopUps/PopUpDialog").gameObject, title, message, onYes, onNo);
    }

    public void ShowPopUpDialogNoCoins(string title, string message, UnityAction onYes, UnityAction onNo)
    {
        ShowDialog(transform.Find("PopUps/PopUpDialogNoCoins").gameObject, title, message, onYes, onNo);
    }

    /// <summary>
    /// The listeners of the previous dialog are cleared first; yes and no close the popup, then
    /// run their action, which may open another popup.
    /// </summary>
    void ShowDialog(GameObject popUp, string title, string message, UnityAction onYes, UnityAction onNo)
    {
        Transform body = popUp.transform.Find("AnimationHolder/Body");
        body.Find("Title").GetComponent<Text>().text = title;
        body.Find("Message").GetComponent<Text>().text = message;
        Button yes = body.Find("ButtonYes").GetComponent<Button>();
        Button no = body.Find("ButtonNo").GetComponent<Button>();
        yes.onClick.RemoveAllListeners();
        no.onClick.RemoveAllListeners();
        yes.onClick.AddListener(() =>
        {
            ClosePopUpMenu(popUp);
            onYes();
        });
        no.onClick.AddListener(() =>
        {
            ClosePopUpMenu(popUp);
            onNo();
        });
        ShowPopUpMenu(popUp);
    }

    public void LoadSceneWithComingTransition(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
