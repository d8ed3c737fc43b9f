/*
 * Holds mission type assets. Init drops missing entries from the serialized list, then fills an
 * array in list order and a dictionary keyed by MissionType. Both of these are marked
 * NonSerialized, so they are filled only by Init.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
 
public class MissionTypeDB : ScriptableObject {
	[Serializable]
	public class AllMissionTypes
	{
		public List<MissionTypeObj> missionTypes = new List<MissionTypeObj>();
	}
	  
	public AllMissionTypes allMissionTypes = new AllMissionTypes();
	
	[NonSerialized] public MissionTypeObj[] missionTypes = new MissionTypeObj[0];
	[NonSerialized] public Dictionary<MissionType, MissionTypeObj> missionTypesByName = new Dictionary<MissionType, MissionTypeObj>();
 
 
	public void Init()
	{
		RemoveNullObjects();
		
		missionTypes = new MissionTypeObj[allMissionTypes.missionTypes.Count];
		int index = 0;
		foreach (MissionTypeObj modeObj in allMissionTypes.missionTypes)
		{
			missionTypes[index] = modeObj;
			index ++;
			
			// If two assets share a type, the first one listed wins the lookup, while both stay in
			// the array.
			if(missionTypesByName.ContainsKey(modeObj.type) == false)
			{
				missionTypesByName.Add(modeObj.type, modeObj);
			}
		}
	}
	
	public int MissionTypeCount
	{
		get{
			return missionTypes.Length;
		}
	}
	
	void RemoveNullObjects()
	{
		List<MissionTypeObj> all = allMissionTypes.missionTypes;
		int index = 0;
		// The loop walks a copy so it can remove items from the live list. A missing or destroyed
		// Unity object tests false. index advances only past kept items. For example, with [A,
		// null, B], null is removed at index 1, and B is then found at index 1.
		foreach (MissionTypeObj modeObj in allMissionTypes.missionTypes.ToArray())
			{
			if(!modeObj)
			{
				all.RemoveAt(index);
			}
			else
				index ++;
		}
		
		allMissionTypes.missionTypes = new List<MissionTypeObj>(all);
		SaveAsset();
	}
	
	
	void SaveAsset()
	{
	}
 
}
 
 
public class MissionTypeObj : ScriptableObject {
	public MissionType type;
 
    [HideInInspector]
	public UIAtlas menuAtlas;
    [HideInInspector]
    public string menuSpriteName;
}
