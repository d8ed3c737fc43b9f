using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A race track: its scene, shown name and layout, and its timer and AI count per vehicle level,
/// which TrackObj.Init turns into the two lookups.
/// </summary>
[Serializable]
public class Track
{
	public string sceneName;

	public string trackName;

	public bool isLoop;

	public bool hasTunnel;

	public Cubemap cubemap;

	public List<TrackValue> timers = new List<TrackValue>();

	public List<TrackValue> aiCounts = new List<TrackValue>();

	[NonSerialized]
	public Dictionary<int, float> timersByVehicleLevel = new Dictionary<int, float>();

	[NonSerialized]
	public Dictionary<int, int> aiCountByVehicleLevel = new Dictionary<int, int>();
}

[Serializable]
public class TrackValue
{
	public int vehicleLevel;

	public float val;
}
