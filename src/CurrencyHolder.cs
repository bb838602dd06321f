/*
 * Shows the coin total in a Text: on start it registers in GameBalance.holders and shows the total
 * at once, or hides itself without a GameBalance instance; UpdateHolder counts the text to the new
 * total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyHolder : MonoBehaviour
{
    public Text text;


    void Start()
    {
        if(GameBalance.Instance != null)
        {
            GameBalance.holders.Add(this);
            UpdateWithoutFill();
        }else
        {
            gameObject.SetActive(false);
        }
        
    }

    private void UpdateWithoutFill()
    {
        text.text = GameBalance.currentCoins.ToString();
    }

    IEnumerator FillHolder()
    {
        // The start value is read back from the displayed text, so it must hold a plain integer; t
        // reaches 1 after about 100 steps.
        int startCoins = int.Parse(text.text);
        int coins = GameBalance.currentCoins;

        float t = 0;
        while(t < 1)
        {
            yield return new WaitForSeconds(0.01f);
            t += 0.01f;
            text.text = ((int)Mathf.Lerp(startCoins, coins, t)).ToString();
        }

    }

    public void UpdateHolder()
    {
        UpdateWithFill();
    }

    private void UpdateWithFill()
    {
        StartCoroutine(FillHolder());
    }
   
}
