using System;

/// <summary>
/// A challenge the player received: the challenger's race, replayed against.
/// </summary>
[Serializable]
public class ChallengedGame
{
	public ChallengerGame challenger_result;

	public ChallengedGame()
	{
	}

	/// <summary>
	/// Shares the challenger's race with the original.
	/// </summary>
	public ChallengedGame(ChallengedGame other)
	{
		challenger_result = other.challenger_result;
	}
}

/// <summary>
/// The player's answer to a received challenge.
/// </summary>
[Serializable]
public class ChallengeResult
{
	public long score;

	public ChallengeResult()
	{
	}

	public ChallengeResult(ChallengeResult other)
	{
		score = other.score;
	}
}
