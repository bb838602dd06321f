/*
 * One leaderboard row: a name and its points.
 */
using System;

[Serializable]
public class NameAndScore
{
    public string name;
    public int score;
}
