/*
 * Fills a fixed set of row objects from the shared ranking, sorted afresh on every call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows GlobalRanking.entries, highest score first, one row each: Place, Name and Score.
/// </summary>
public class PopUpLeaderboard : MonoBehaviour
{
    public Transform rowsHolder;

    public void UpdatePlayerRanking()
    {
        // Ties keep their order from GlobalRanking.entries, since this sort is stable.
        List<NameAndScore> ranking = GlobalRanking.entries.OrderByDescending(e => e.score).ToList();
        // Rows are the holder's children; spare rows are hidden, and entries beyond the row count
        // are not shown.
        for (int i = 0; i < rowsHolder.childCount; i++)
        {
            Transform row = rowsHolder.GetChild(i);
            row.gameObject.SetActive(i < ranking.Count);
            if (i < ranking.Count)
            {
                row.Find("Place").GetComponent<Text>().text = (i + 1).ToString();
                row.Find("Name").GetComponent<Text>().text = ranking[i].name;
                row.Find("Score").GetComponent<Text>().text = ranking[i].score.ToString();
            }
        }
    }
}
