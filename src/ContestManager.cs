/*
 * Runs a three-entry vote contest. Start puts two random textures from otherGirls beside the
 * player's picture in the middle slot and rolls vote counts; DecideWinner waits, picks the
 * player's place from GlobalVariables.itemsUsed, counts the numbers up, highlights the winner and
 * fades in place labels; ContestFinished then updates the ranking and shows the result popup.
 * Random.Range with ints excludes its upper bound, so votes1 is 500 to 699, votes2 300 to 499 and
 * votes3 100 to 299, and the three counts always keep that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContestManager : MonoBehaviour
{
    public List<Texture> otherGirls;
    public RawImage pic1;
    public RawImage pic2;
    public RawImage pic3;
    public Animator animator;

    Texture randomGirl1;
    Texture randomGirl2;

    int votes1;
    int votes2;
    int votes3;

    int pointsToAddToPlayer;
    int coinsAdded;
    int placeWon;
    void Start()
    {
        int rand = UnityEngine.Random.Range(0, otherGirls.Count);

        randomGirl1 = otherGirls[rand];
        // Removing the first pick before drawing again keeps the two rivals different; this needs
        // at least two entries and shortens this component's list.
        otherGirls.RemoveAt(rand);

        rand = UnityEngine.Random.Range(0, otherGirls.Count);
        randomGirl2 = otherGirls[rand];

        pic1.texture = randomGirl1;
        pic3.texture = randomGirl2;
        pic2.texture = GlobalVariables.girlTex;

        votes1 = UnityEngine.Random.Range(500, 700);
        votes2 = UnityEngine.Random.Range(300, 500);
        votes3 = UnityEngine.Random.Range(100, 300);
        StartCoroutine(DecideWinner());
    }

    IEnumerator DecideWinner()
    {
        yield return new WaitForSeconds(3f);
        float t = 0;
        Text text1;
        Text text2;
        Text text3;

        // Fewer than 3 items used gives third place, 3 or 4 gives second and 5 or more gives
        // first. In every branch text1, text2 and text3 get the first-, second- and third-place
        // counts, and the player's Pic2 label is the one mapped to the place won; here Pic1 shows
        // the top count.
        if (GlobalVariables.itemsUsed < 3)//third place
        {
            pointsToAddToPlayer = votes3;
            text1 = animator.transform.Find("Pic1/LikesHolder/Text").GetComponent<Text>();
            text2 = animator.transform.Find("Pic3/LikesHolder/Text").GetComponent<Text>();
            text3 = animator.transform.Find("Pic2/LikesHolder/Text").GetComponent<Text>();

            // t rises by 0.01 every 0.05 s, so the count takes about 100 steps, roughly 5 seconds.
            // Float drift can leave the last shown value just short, so the final counts are set
            // once the count ends.
            while (t < 1)//counter animation
            {
                text1.text = ((int)Mathf.Lerp(0, votes1, t)).ToString();
                text2.text = ((int)Mathf.Lerp(0, votes2, t)).ToString();
                text3.text = ((int)Mathf.Lerp(0, votes3, t)).ToString();

                t += 0.01f;
                yield return new WaitForSeconds(0.05f);
            }
            // The upscale animation plays on the picture holding votes1, the winner.
            animator.Play("Pic1Upscale");
            coinsAdded = GameBalance.Instance.thirdPlaceReward;
            placeWon = 3;
            // Coins are added 2 seconds after the count ends, while coinsAdded records the amount
            // for the popup text.
            Timer.Schedule(this, 2f, () =>
            {
                GameBalance.Instance.AddCoins(GameBalance.Instance.thirdPlaceReward);
            });
        }
        else if (GlobalVariables.itemsUsed < 5)//second place
        {
            pointsToAddToPlayer = votes2;
            text1 = animator.transform.Find("Pic3/LikesHolder/Text").GetComponent<Text>();
            text2 = animator.transform.Find("Pic2/LikesHolder/Text").GetComponent<Text>();
            text3 = animator.transform.Find("Pic1/LikesHolder/Text").GetComponent<Text>();
            while (t < 1)
            {
                text1.text = ((int)Mathf.Lerp(0, votes1, t)).ToString();
                text2.text = ((int)Mathf.Lerp(0, votes2, t)).ToString();
                text3.text = ((int)Mathf.Lerp(0, votes3, t)).ToString();

                t += 0.01f;
                yield return new WaitForSeconds(0.05f);
            }
            animator.Play("Pic3Upscale");
            coinsAdded = GameBalance.Instance.secondPlaceReward;
            placeWon = 2;
            Timer.Schedule(this, 2f, () =>
            {
                GameBalance.Instance.AddCoins(GameBalance.Instance.secondPlaceReward);
            });
        }
        else//first place
        {
            pointsToAddToPlayer = votes1;
            text1 = animator.transform.Find("Pic2/LikesHolder/Text").GetComponent<Text>();
            text2 = animator.transform.Find("Pic3/LikesHolder/Text").GetComponent<Text>();
            text3 = animator.transform.Find("Pic1/LikesHolder/Text").GetComponent<Text>();
            while (t < 1)
            {
                text1.text = ((int)Mathf.Lerp(0, votes1, t)).ToString();
                text2.text = ((int)Mathf.Lerp(0, votes2, t)).ToString();
                text3.text = ((int)Mathf.Lerp(0, votes3, t)).ToString();

                t += 0.01f;
                yield return new WaitForSeconds(0.05f);
            }
            animator.Play("Pic2Upscale");
            coinsAdded = GameBalance.Instance.firstPlaceReward;
            placeWon = 1;
            Timer.Schedule(this, 2f, () =>
            {
                GameBalance.Instance.AddCoins(GameBalance.Instance.firstPlaceReward);
            });
        }
        text1.text = votes1.ToString();
        text2.text = votes2.ToString();
        text3.text = votes3.ToString();

        float textAlpha = 0;
        // Each label sits on the picture object two levels above its Text (Pic/LikesHolder/Text);
        // all three share one colour whose alpha rises by 0.01 per frame, about 100 frames to
        // full, and the labels are looked up again on every frame.
        var textColor = text1.transform.parent.parent.Find("PlaceText").GetComponent<Text>().color;
        while(textAlpha < 1)
        {
            textColor.a = textAlpha;
            text1.transform.parent.parent.Find("PlaceText").gameObject.SetActive(true);
            text1.transform.parent.parent.Find("PlaceText").GetComponent<Text>().text = "第一名";
            text1.transform.parent.parent.Find("PlaceText").GetComponent<Text>().color = textColor;

            text2.transform.parent.parent.Find("PlaceText").gameObject.SetActive(true);
            text2.transform.parent.parent.Find("PlaceText").GetComponent<Text>().text = "第二名";
            text2.transform.parent.parent.Find("PlaceText").GetComponent<Text>().color = textColor;


            text3.transform.parent.parent.Find("PlaceText").gameObject.SetActive(true);
            text3.transform.parent.parent.Find("PlaceText").GetComponent<Text>().text = "第三名";
            text3.transform.parent.parent.Find("PlaceText").GetComponent<Text>().color = textColor;

            yield return new WaitForEndOfFrame();
            textAlpha += 0.01f;
        }

        yield return null;

        //add points
        //show message
        ContestFinished();
    }


    

    void ContestFinished()
    {
        // The ranking gets 1 through AddPointsToAllContest and pointsToAddToPlayer - 1 through
        // AddPointsToPlayer; with 350 votes the second call adds 349.
        GlobalRanking.Instance.AddPointsToAllContest(1);
        GlobalRanking.Instance.AddPointsToPlayer(pointsToAddToPlayer - 1);
        AndroidTool.single.Ad2Func();
        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMessage("第 " + placeWon.ToString() +". 名", "你获得了 " + coinsAdded.ToString() +" 金币");
        // Clearing the OK button's listeners first stops handlers attached by earlier popups from
        // also running; the new one opens the leaderboard popup and refreshes the player's
        // ranking.
        GameObject.Find("Canvas").transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("Canvas").transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ButtonOk").GetComponent<Button>().onClick.AddListener(() => {
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("PopUps").transform.Find("PopUpLeaderboard").gameObject);
            GameObject.Find("PopUps").transform.Find("PopUpLeaderboard").GetComponent<PopUpLeaderboard>().UpdatePlayerRanking();
        
        });

    }
}
