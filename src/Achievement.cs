using System;
using System.Collections.Generic;

/// <summary>
/// A game-services achievement and its conditions; achievementId is the id on the service
/// (AchievementsDB.Init copies androidId into it).
/// </summary>
[Serializable]
public class Achievement
{
	public string title;

	public string androidId;

	public string achievementId;

	public bool completed;

	public List<AchieveCondition> conditions = new List<AchieveCondition>();
}

[Serializable]
public class AchieveCondition
{
	public bool completed;
}
