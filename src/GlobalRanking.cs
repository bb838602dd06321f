/*
 * Holds the leaderboard in static fields that any script reads directly. Only the first instance
 * loads data and survives scene loads; later copies destroy themselves before touching the shared
 * list. Point changes edit entries in place, then rewrite every row to PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leaderboard, kept across scenes and saved to PlayerPrefs. With nothing saved yet it
/// starts from the rivals set in the scene.
/// </summary>
public class GlobalRanking : MonoBehaviour
{
    public static GlobalRanking Instance;
    public static List<NameAndScore> entries = new List<NameAndScore>();
    public static string playerName;

    public List<NameAndScore> rivals;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        playerName = PlayerPrefs.GetString("PlayerName", "");
        entries = new List<NameAndScore>();
        if (PlayerPrefs.HasKey("RankingCount"))
        {
            // Row i is stored as RankingName i and RankingScore i, for every i below RankingCount.
            for (int i = 0; i < PlayerPrefs.GetInt("RankingCount"); i++)
            {
                NameAndScore entry = new NameAndScore();
                entry.name = PlayerPrefs.GetString("RankingName" + i);
                entry.score = PlayerPrefs.GetInt("RankingScore" + i);
                entries.Add(entry);
            }
        }
        else
        {
            // The rival objects themselves are added, so later score changes also alter those list
            // items.
            entries.AddRange(rivals);
        }
    }

    public void SaveToPrefs()
    {
        PlayerPrefs.SetInt("RankingCount", entries.Count);
        for (int i = 0; i < entries.Count; i++)
        {
            PlayerPrefs.SetString("RankingName" + i, entries[i].name);
            PlayerPrefs.SetInt("RankingScore" + i, entries[i].score);
        }
        PlayerPrefs.Save();
    }

    public void AddPointsToAllContest(int points)
    {
        foreach (NameAndScore entry in entries)
        {
            entry.score += points;
        }
        SaveToPrefs();
    }

    public void AddPointsToPlayer(int points)
    {
        foreach (NameAndScore entry in entries)
        {
            // Every entry carrying the player's name gains the points; if none matches, the list
            // is still saved.
            if (entry.name == playerName)
            {
                entry.score += points;
            }
        }
        SaveToPrefs();
    }
}
