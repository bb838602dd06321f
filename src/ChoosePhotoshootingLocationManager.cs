/*
 * Lets the player page through background sprites with matching prices, showing the current one in
 * imageToChange and its price or owned label in priceText. Choosing spends the price, stores the
 * sprite and loads the photo-shooting scene, or offers a video ad for coins when the spend fails.
 * locations and prices are parallel lists and need the same length.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChoosePhotoshootingLocationManager : MonoBehaviour
{
    Transform canvas;
    public List<Sprite> locations;
    public List<int> prices;

    public Image imageToChange;

    public Text priceText;

    int index;
    // Start is called before the first frame update
    void Start()
    {
        canvas = GameObject.Find("Canvas").transform;

        imageToChange.sprite = locations[0];
        if (prices[0] == 0)
        {
            priceText.text = "已拥有";
        }else
        {
            priceText.text = "花费: " + prices[0].ToString() + " 金币解锁.";
        }
    }

    public void NextBG()
    {
        index++;
        // Wraps past the last sprite back to 0.
        index %= locations.Count;
        imageToChange.sprite = locations[Mathf.Abs(index)];
        if (prices[Mathf.Abs(index)] == 0)
        {
            priceText.text = "已拥有";
        }
        else
        {
            priceText.text = "花费: " + prices[Mathf.Abs(index)].ToString() + " 金币解锁.";
        }
    }

    public void PrevBG()
    {
        // Adding Count - 1 and taking the remainder steps back one without going negative: with 4
        // locations, index 0 becomes 3 and 3 becomes 2.
        index += locations.Count - 1;
        index %= locations.Count;
        imageToChange.sprite = locations[Mathf.Abs(index)];
        if (prices[Mathf.Abs(index)] == 0)
        {
            priceText.text = "已拥有";
        }
        else
        {
            priceText.text = "花费: " + prices[Mathf.Abs(index)].ToString() + " 金币解锁.";
        }
    }

    public void ChooseLocation()
    {
        // Only the result of SpendCoins decides between loading the scene and the no-coins popup;
        // a price of 0 goes through the same call.
        if (GameBalance.Instance.SpendCoins(prices[Mathf.Abs(index)]))
        {
            GlobalVariables.shootingLocation = imageToChange.sprite;
            GameObject.Find("Canvas").GetComponent<MenuManager>().LoadSceneWithComingTransition("PhotoShootingScene");
        }
        else
        {
            canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "您没有足够的金币，是否观看广告获取200金币?",
                AddCoinsValue, JustClosePopUp);
        }
    }
    void JustClosePopUp()
    {
        return;
    }

    void AddCoinsValue()
    {
        // GameBalance.Instance.AddCoins is passed as the callback, stored by AndroidTool and run
        // when the ad reports success.
        AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, GameBalance.Instance.AddCoins);
    }
}
