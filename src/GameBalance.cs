using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's coins, kept across scenes and saved on every change. Every change refreshes the
/// registered CurrencyHolders.
/// </summary>
public class GameBalance : MonoBehaviour
{
    public static GameBalance Instance;
    public static int currentCoins;
    public static List<CurrencyHolder> holders = new List<CurrencyHolder>();

    public int firstPlaceReward;
    public int secondPlaceReward;
    public int thirdPlaceReward;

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
        currentCoins = PlayerPrefs.GetInt("Coins", 0);
    }

    /// <summary>
    /// The rewarded video's callback: pays the 200 coins that every no-coins dialog promises.
    /// </summary>
    public void AddCoins()
    {
        AddCoins(200);
    }

    public void AddCoins(int coins)
    {
        currentCoins += coins;
        SaveCoins();
    }

    /// <summary>
    /// Takes the coins and returns true, or returns false and takes nothing when the balance is
    /// short.
    /// </summary>
    public bool SpendCoins(int coins)
    {
        if (currentCoins < coins)
        {
            return false;
        }
        currentCoins -= coins;
        SaveCoins();
        return true;
    }

    void SaveCoins()
    {
        PlayerPrefs.SetInt("Coins", currentCoins);
        PlayerPrefs.Save();
        // Holders of a scene that was unloaded are gone.
        holders.RemoveAll(h => h == null);
        foreach (CurrencyHolder holder in holders)
        {
            holder.UpdateHolder();
        }
    }
}
