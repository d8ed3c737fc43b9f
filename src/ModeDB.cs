/*
 * Keeps game mode assets. Init drops missing assets, then builds modes from only the ModeCore
 * values whose active flag is set. ModeCount therefore counts active modes only.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
 
public class ModeDB : ScriptableObject
{
	[Serializable]
	public class AllModes
	{
		public List<ModeObj> modes = new List<ModeObj>();
	}
	  
	public AllModes allModes = new AllModes();
	public List<ModeCore> modes = new List<ModeCore>(); 
 
	public void Init()
	{
		RemoveNullObjects();
		
		// A fresh list is built on each call, so a mode that has turned inactive drops out on the
		// next Init.
		modes = new List<ModeCore>();
		foreach(ModeObj modeObj in allModes.modes)
		{
			if(modeObj.modeCore.active)
			 	modes.Add(modeObj.modeCore);
		}
	}
 
	public int ModeCount
	{
		get{
			return modes.Count;
		}
	}
	
	void RemoveNullObjects()
	{
		List<ModeObj> all = allModes.modes;
		int index = 0;
		foreach (ModeObj modeObj in allModes.modes.ToArray())
			{
			if(!modeObj)
			{
				all.RemoveAt(index);
			}
			else
				index ++;
		}
		
		allModes.modes = new List<ModeObj>(all);
		SaveAsset();
	}
	
	
	void SaveAsset()
	{
	}
}
 
public class ModeObj : ScriptableObject {
	public ModeCore modeCore = new ModeCore();
}
