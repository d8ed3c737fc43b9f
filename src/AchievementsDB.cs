/*
 * Holds the game's achievement definitions as a Unity asset. Init clears every achievement's and
 * condition's completed flag and indexes the achievements by id.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class AchievementsDB : ScriptableObject
{
    public List<Achievement> achievements = new List<Achievement>();
 
    public Dictionary<string, Achievement> achievementById = new Dictionary<string, Achievement>();
 
    public void Init()
    {
        foreach (Achievement achieve in achievements)
        {
            achieve.completed = false;
            foreach (AchieveCondition cond in achieve.conditions)
            {
                cond.completed = false;
            }
 
            // Each achievementId is first copied from androidId. When ids repeat, the first
            // achievement keeps the dictionary slot. Entries added by an earlier Init call stay,
            // because the dictionary is never cleared.
            achieve.achievementId = achieve.androidId;
            if (achievementById.ContainsKey(achieve.achievementId) == false)
            {
                achievementById.Add(achieve.achievementId, achieve);
            }
        }
    }
 
    public void AddAchievementIfNotExist(Achievement achievement)
    {
        // Matching is by achievementId only. A new entry goes into the list but not into
        // achievementById until Init runs again.
        foreach (Achievement a in achievements)
        {
            if (a.achievementId == achievement.achievementId)
                return;
        }
        Custom.DebugLog("BAŞARIM DB YE EKLENECEK: " + achievement.title, Custom.DebugType.GameServices);
        achievements.Add(achievement);
    }
}
