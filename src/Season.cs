using System;

/// <summary>
/// A career season and its events, in order.
/// </summary>
[Serializable]
public class Season
{
	public string id;

	public CareerEvent[] events = new CareerEvent[0];
}

/// <summary>
/// One race of a career season: its set-up and missions.
/// </summary>
[Serializable]
public class CareerEvent
{
	public string id;

	public string seasonId;

	public LevelValues levelValues = new LevelValues();

	public Mission[] missions = new Mission[0];
}
