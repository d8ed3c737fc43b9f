using System;

/// <summary>
/// The set-up of one race: the track's scene name, laps, AI racers and timers in seconds.
/// </summary>
[Serializable]
public class LevelValues
{
	public string track;

	public int laps;

	public int aiCount;

	public float countDownTimer;

	public float bonusStageTimer;
}
