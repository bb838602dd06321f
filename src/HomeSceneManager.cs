/*
 * Asks for a player name shortly after the home scene starts if none is saved, and SaveName stores
 * the name, adds it to the global ranking with a score of 0 and saves the ranking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeSceneManager : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.3f);
        if (!PlayerPrefs.HasKey("PlayerName"))
        {
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").transform.Find("PopUps/PopUpEnterYourName").gameObject);

        }
    }

    public void SaveName(Text text)
    {
        PlayerPrefs.SetString("PlayerName", text.text);
        PlayerPrefs.Save();
        NameAndScore nameandscore = new NameAndScore();
        nameandscore.name = text.text;
        nameandscore.score = 0;
        GlobalRanking.entries.Add(nameandscore);
        GlobalRanking.playerName = text.text;
        GlobalRanking.Instance.SaveToPrefs();
    }

}
