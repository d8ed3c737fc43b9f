/*
 * Holds career seasons as an asset. Init copies the Season of each CareerSeasonObj in allSeasons
 * into m_seasons, in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
[Serializable]
public class AllSeasons
{
    public List<CareerSeasonObj> careerSeasons = new List<CareerSeasonObj>();
}
 
public class CareerDB : ScriptableObject
{
    public Season[] m_seasons;
 
    public AllSeasons allSeasons;
 
    public void Init()
    {
        // With no seasons, the early return leaves m_seasons as it was instead of replacing it
        // with an empty array.
        if (allSeasons.careerSeasons.Count == 0)
            return;
 
        m_seasons = new Season[allSeasons.careerSeasons.Count];
        for (int i = 0; i < allSeasons.careerSeasons.Count; i++)
        {
            // A null m_season leaves its slot null, so m_seasons keeps the same length and indexes
            // as careerSeasons.
            if (allSeasons.careerSeasons[i].m_season != null)
            {
                m_seasons[i] = allSeasons.careerSeasons[i].m_season;
            }
        }
    }
}
    
[Serializable]
public class CareerSeasonObj : ScriptableObject
{
    [SerializeField, HideInInspector]
    private UIAtlas mAtlas;
    [SerializeField, HideInInspector]
    private string mSpriteName;
 
    public Season m_season = new Season(); 
}
