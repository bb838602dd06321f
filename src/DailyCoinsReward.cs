/*
 * Offers a gift popup half a second after start, based on a claim time kept in PlayerPrefs as
 * text. With no stored time the player gets firstStartReward; once more than 24 hours have passed
 * since the stored time, a random entry of possibleRewards is given. Each child button of
 * GiftsHolder gets a listener that shows the amount, saves the current time, adds the coins and
 * closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class DailyCoinsReward : MonoBehaviour
{
    Transform canvas;
    public int firstStartReward;
    public List<int> possibleRewards;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        canvas = GameObject.Find("Canvas").transform;
        // A missing key reads back as empty, which sends a first launch to the else branch.
        if (PlayerPrefs.GetString("DailyRewardClaimed") != "")
        { 
            // The time is written with DateTime.Now.ToString and read with DateTime.Parse, both in
            // the current culture; at 24 hours or less nothing is shown.
            DateTime parsedTime = DateTime.Parse(PlayerPrefs.GetString("DailyRewardClaimed"));
            TimeSpan ts = DateTime.Now - parsedTime;
            Debug.Log("Sati proslo od daily reward-a: " + ts.TotalHours);
            if( ts.TotalHours > 24)
            {
                foreach(Transform child in canvas.Find("PopUps/PopUpGift/AnimationHolder/Body/GiftsHolder"))
                {
                    child.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Int Random.Range excludes the upper bound, so the index stays within
                        // possibleRewards whenever the list is not empty.
                        int randGift = UnityEngine.Random.Range(0, possibleRewards.Count);
                        canvas.GetComponent<MenuManager>().ShowPopUpMessage("奖励", "你得到 " + possibleRewards[randGift] + " 金币.");
                        canvas.GetComponent<MenuManager>().ClosePopUpMenu(canvas.Find("PopUps/PopUpGift").gameObject);
                        PlayerPrefs.SetString("DailyRewardClaimed", DateTime.Now.ToString());
                        GameBalance.Instance.AddCoins(possibleRewards[randGift]);
                        PlayerPrefs.Save();
                    });
                }

                canvas.GetComponent<MenuManager>().ShowPopUpMenu(canvas.Find("PopUps/PopUpGift").gameObject);
            }
        }else
        {
            foreach (Transform child in canvas.Find("PopUps/PopUpGift/AnimationHolder/Body/GiftsHolder"))
            {
                child.GetComponent<Button>().onClick.AddListener(() =>
                {
                    canvas.GetComponent<MenuManager>().ShowPopUpMessage("奖励", "你得到 " + firstStartReward + " 金币.");
                    PlayerPrefs.SetString("DailyRewardClaimed", DateTime.Now.ToString());
                    PlayerPrefs.Save();
                    GameBalance.Instance.AddCoins(firstStartReward);
                    canvas.GetComponent<MenuManager>().ClosePopUpMenu(canvas.Find("PopUps/PopUpGift").gameObject);
                });
            }
            canvas.GetComponent<MenuManager>().ShowPopUpMenu(canvas.Find("PopUps/PopUpGift").gameObject);

        }
        
    }
}
