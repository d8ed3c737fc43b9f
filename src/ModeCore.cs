using System;

/// <summary>
/// A game mode as set in its ModeObj: its name, whether it is offered, the Mode class it builds
/// and the tracks it can be raced on.
/// </summary>
[Serializable]
public class ModeCore
{
	public string modeName;

	public bool active = true;

	public SerializableType modeType;

	public ModeTrackInfo[] trackInfos = new ModeTrackInfo[0];

	/// <summary>
	/// Matches on the track's scene name; null when the mode does not use the track.
	/// </summary>
	public ModeTrackInfo FindTrackInfo(Track track)
	{
		foreach (ModeTrackInfo trackInfo in trackInfos)
		{
			if (trackInfo.trackObj.m_track.sceneName == track.sceneName)
			{
				return trackInfo;
			}
		}
		return null;
	}
}

/// <summary>
/// How a mode races one track.
/// </summary>
[Serializable]
public class ModeTrackInfo
{
	public TrackObj trackObj;

	public int laps = 1;

	// The countdown before the start, in seconds.
	public float startTime;

	public float bonusStageTimer;
}

/// <summary>
/// A System.Type kept by its name so that it can be saved; `= typeof(Rally)` sets it.
/// </summary>
[Serializable]
public class SerializableType
{
	public string name;

	public System.Type Type
	{
		get
		{
			return System.Type.GetType(name);
		}
	}

	public static implicit operator SerializableType(System.Type type)
	{
		SerializableType serializableType = new SerializableType();
		serializableType.name = type.FullName;
		return serializableType;
	}
}
