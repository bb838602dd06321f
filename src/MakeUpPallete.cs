/*
 * A palette asset whose unlock state is kept in PlayerPrefs under a key built from the asset's
 * name, as a list of unlocked indices that LoadUnlocked reads back.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

[CreateAssetMenu(fileName = "MakeUpPallete", menuName = "MakeUpData/MakeUpPallete")]
public class MakeUpPallete : ScriptableObject
{
    /// <summary>
    /// Unlock state is stored per asset name as a list of entry indices, as Category does.
    /// </summary>
    public List<MakeUpChoice> makeupChoices;

    public void LoadUnlocked()
    {
        if (PlayerPrefs.HasKey(name + "未解锁"))
        {
            foreach (Match match in Regex.Matches(PlayerPrefs.GetString(name + "未解锁"), @"\d+"))
            {
                makeupChoices[int.Parse(match.Value)].Locked = false;
            }
        }
    }

    public void SaveUnlocked()
    {
        string unlocked = "";
        for (int i = 0; i < makeupChoices.Count; i++)
        {
            if (!makeupChoices[i].Locked)
            {
                // Unlocked entries 0, 2 and 3 give "0,2,3,"; the trailing comma is harmless
                // because loading matches only runs of digits.
                unlocked = unlocked + i.ToString() + ",";
            }
        }
        PlayerPrefs.SetString(name + "未解锁", unlocked);
        PlayerPrefs.Save();
    }
}
