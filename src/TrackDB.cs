/*
 * Keeps track assets. Init drops missing assets, has each TrackObj build its timer and AI-count
 * maps by vehicle level, then indexes the tracks in an array and by scene name. The array and
 * dictionary are NonSerialized and filled only by Init. TrackCount counts every kept track,
 * including ones that repeat a scene name.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
 
public class TrackDB : ScriptableObject
{
	[Serializable]
	public class AllTracks
	{
		public List<TrackObj> tracks = new List<TrackObj>();
	}
	  
	public AllTracks allTracks = new AllTracks();
	
	[NonSerialized] public Track[] tracks = new Track[0];
	[NonSerialized] public Dictionary<string, Track> tracksByName = new Dictionary<string, Track>();
 
	public void Init()
	{
		RemoveNullObjects();
		
		tracks = new Track[allTracks.tracks.Count];
		int index = 0;
		foreach (TrackObj trackObj in allTracks.tracks)
		{
            // pull values
            trackObj.Init();
            tracks[index] = trackObj.m_track;
			index ++;
			
			// Tracks sharing a scene name all stay in the array, but only the first one is
			// reachable by name.
			if(tracksByName.ContainsKey(trackObj.m_track.sceneName) == false)
			{
				tracksByName.Add(trackObj.m_track.sceneName, trackObj.m_track);
			}
		}
	}
    public int TrackCount
	{
		get{
			return tracks.Length;
		}
	}
	
	void RemoveNullObjects()
	{
		List<TrackObj> all = allTracks.tracks;
		int index = 0;
		// Walks a copy while removing from the live list. index advances only past kept entries,
		// so RemoveAt always hits the current position of the missing object.
		foreach (TrackObj trackObj in allTracks.tracks.ToArray())
		{
			if(!trackObj)
			{
				all.RemoveAt(index);
			}
			else
				index ++;
		}
		
		allTracks.tracks = new List<TrackObj>(all);
		SaveAsset();
	}
	
	
	void SaveAsset()
	{
	}
}
 
public class TrackObj : ScriptableObject
{
    [SerializeField, HideInInspector]
    private UIAtlas mAtlas;
    [SerializeField, HideInInspector]
    private string mSpriteName;
 
    public Track m_track = new Track();
 
    /// <summary>
    /// The timers feed the timer map, the AI counts the AI count map (truncated).
    /// </summary>
    public void Init()
    {
        // For each vehicle level, the first entry wins. The maps are never cleared, so values
        // added by an earlier Init call stay and later duplicates are ignored.
        foreach (TrackValue trl in m_track.timers)
        {
            if (!m_track.timersByVehicleLevel.ContainsKey(trl.vehicleLevel))
                m_track.timersByVehicleLevel.Add(trl.vehicleLevel, trl.val);
        }
        foreach (TrackValue trl in m_track.aiCounts)
        {
            if (!m_track.aiCountByVehicleLevel.ContainsKey(trl.vehicleLevel))
                m_track.aiCountByVehicleLevel.Add(trl.vehicleLevel, (int)trl.val);
        }
    }
}
