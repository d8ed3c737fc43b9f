using System;

public enum ScoreType
{
	Overtake,
	Drift,
	Distance,
}

/// <summary>
/// A game-services leaderboard of one score type on one track scene; leaderboardId is the id on
/// the service (LeaderboardsDB.Init copies androidId into it).
/// </summary>
[Serializable]
public class Leaderboard
{
	public ScoreType scoreType;

	public string sceneName;

	public string leaderboardId;

	public string androidId;
}
