/*
 * Stores leaderboard definitions and finds a track's scene name from a leaderboard id. Init must
 * run first, because it copies each androidId into the leaderboardId used for lookups.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
 
[Serializable]
public class AllLeaderboards
{
    public GameSettings settings;
    public List<Leaderboard> leaderboards = new List<Leaderboard>();
}
 
public class LeaderboardsDB : ScriptableObject
{
    public List<Leaderboard> leaderboards { get { return allLeaderboards.leaderboards; } }
    public AllLeaderboards allLeaderboards = new AllLeaderboards();
 
    public void Init()
    {
        foreach (Leaderboard l in leaderboards)
        {
            l.leaderboardId = l.androidId;
        }
    }
 
    /// <summary>
    /// Linear search that returns the first match's sceneName, or an empty string when no id
    /// matches.
    /// </summary>
    public string GetTrackNameByLeaderboardId(string _leaderboardId)
    {
        foreach (Leaderboard l in leaderboards)
        {
            if (l.leaderboardId.Equals(_leaderboardId))
                return l.sceneName;
        }
        return string.Empty;
    }
}
