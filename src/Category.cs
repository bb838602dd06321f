/*
 * Holds a list of dress-up items as an asset and persists which ones are unlocked in PlayerPrefs,
 * under the asset's name plus a fixed suffix, as a list of item indices.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

[CreateAssetMenu(fileName = "Category", menuName = "DressUpData/Category")]
public class Category : ScriptableObject
{
    public List<DressUpItem> items;


    public void LoadUnlocked()
    {
        if (PlayerPrefs.HasKey(name + "未解锁"))
        {
            string basicString = PlayerPrefs.GetString(name + "未解锁");

            // Every run of digits is read as an item index and must be within items; indices are
            // only unlocked here, so an item unlocked in the asset stays unlocked whatever the
            // save holds.
            foreach (Match match in Regex.Matches(basicString, @"\d+"))
            {
                items[(int.Parse(match.Value))].Locked = false;
            }
        }
    }

    public void SaveUnlocked()
    {
        string unlocked = "";
        for (int i = 0; i < items.Count; i++)
        {
            if (!items[i].Locked)
            {
                // Unlocked indices 0, 2 and 5 are saved as "0,2,5,"; the trailing comma does no
                // harm because LoadUnlocked matches only digits.
                unlocked = unlocked + i.ToString() + ",";
            }
        }
        PlayerPrefs.SetString(name + "未解锁", unlocked);
        PlayerPrefs.Save();
    }
}

[Serializable]
public class DressUpItem
{
    // indeksi za keysove materials i meshove
    public int indexOfMesh;
    public bool isDefault;
    public Sprite icon;

    public Material material;
    public bool Locked;
    public LockType lockType;
    public int coins;

    public enum LockType
    {
        Video,
        Coins
    }
}
