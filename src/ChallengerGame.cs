using System;

/// <summary>
/// A challenge the player sends: the race's set-up and the one mission to beat.
/// </summary>
[Serializable]
public class ChallengerGame
{
	public LevelValues level_values;

	public Mission mission;
}
