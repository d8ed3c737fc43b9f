using System;

public enum MissionType
{
	Distance,
	Survival,
	Overtake,
	Classic,
	TimeTrial,
}

/// <summary>
/// A goal of a race. A target of 0 means none; time trial targets are in thousandths of a
/// second, with the seconds in visualTargetScore.
/// </summary>
[Serializable]
public class Mission
{
	public string id;

	public MissionType missionType;

	public long targetScore;

	public float visualTargetScore;
}
