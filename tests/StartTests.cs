using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void RegularGameIsBuiltForATrackOfTheSelectedMode()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		ModeCore offroad = gm.modes.First(m => m.modeName == "Offroad");
		ModeTrackInfo info = offroad.trackInfos[0];
		gm.CreateMode(offroad);
		gm.CreateNewRegularGame(info.trackObj.m_track);
		Assert.IsType<Offroad>(gm.mode);
		Assert.True(gm.isGameReady);
		Assert.Equal(info.laps, gm.levelLaps);
		Assert.Equal(info.startTime, gm.levelCountDownTimer);
		Assert.Equal(info.trackObj.m_track.sceneName, gm.levelTrackName);
		Assert.Equal(5, gm.missions.Length);
	}

	[Fact]
	public void TrackWithoutInfoInTheModeChangesNothing()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		ModeCore offroad = gm.modes.First(m => m.modeName == "Offroad");
		Track other = gm.tracks.First(t => offroad.FindTrackInfo(t) == null);
		gm.CreateMode(offroad);
		Mode before = gm.mode;
		gm.CreateNewRegularGame(other);
		Assert.Same(before, gm.mode);
		Assert.False(gm.isGameReady);
	}

	[Fact]
	public void MenuShowsThePlayersMoney()
	{
		Game.Start();
		string shown = Host.Command("show");
		Assert.StartsWith("scene Menu, money 36000, gold 0", shown);
		Assert.Single(Object.FindObjectsOfType<GameManager>());
	}

	[Fact]
	public void DemoModeInATrackSceneMakesADemoGame_TheMenuResetsIt()
	{
		Game.Start("Forest", "Demo");
		GameManager gm = GameManager.Instance;
		Assert.Contains(", game Demo on Forest with 5 missions", Host.Command("show"));
		Assert.DoesNotContain(Debug.logs, line => line.Contains("Exception"));
		Assert.Equal(new[] { MissionType.Distance, MissionType.Survival, MissionType.Overtake, MissionType.Classic, MissionType.TimeTrial },
			gm.missions.Select(m => m.missionType));
		Assert.True(gm.HasCountDownTimer());

		Game.Start(Host.menuScene, "Demo");
		Assert.Equal(typeof(Mode), GameManager.Instance.mode.GetType());
		Assert.False(GameManager.Instance.isGameReady);
	}

	[Fact]
	public void SecondStartReadsWhatTheFirstSaved()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		gm.UpdateMoney(6000, PriceType.Money, Operation.Subtract);
		gm.UpdateMoney(7, PriceType.Gold, Operation.Add);
		gm.vehicles.Add(new UserVehicle { vehicleId = "FordFiesta", currentLevel = 2 });
		gm.SelectVehicle("FordFiesta");
		gm.ChangeControlType(ControlType.Wheel);
		string save = Application.persistentDataPath;

		Game.Start();
		Engine.Reset();
		Application.persistentDataPath = save;
		Host.Start();
		gm = GameManager.Instance;
		Assert.StartsWith("scene Menu, money 30000, gold 7", Host.Command("show"));
		Assert.Equal("FordFiesta", gm.GetUserCurrentVehicle().vehicleId);
		Assert.Equal(2, gm.vehicles.Count);
		Assert.Equal(ControlType.Wheel, gm.options.ctrlType);
	}

	[Fact]
	public void SettingsAreReadyAfterAwake()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		Assert.Equal(new[] { "Forest", "Desert", "City" }, gm.tracks.Select(t => t.sceneName));
		Assert.Same(gm.tracks[2], gm.tracksByName["City"]);
		Assert.Equal(new[] { "Asphalt", "Offroad" }, gm.modes.Select(m => m.modeName));
		Assert.Equal("season1", gm.SelectSeasonById("season1").id);
		Assert.Same(gm.achievementsDB.achievements[1], gm.achievementsDB.achievementById["ACHIEVEMENT_OVERTAKER"]);
		Assert.Equal(1000, gm.moneyPerMission[MissionType.Classic]);
		Assert.Equal(5, gm.moneyPerMission.Count);
		Assert.Equal("com.example.racinggame", gm.bundle);
		// AI cars get the spec of their level (1-based), split into racers and traffic.
		Assert.Equal(new[] { 160f, 180f }, gm.aiVehicles.Select(a => a.technicSpec.topSpeed));
		Assert.Equal("TrafficVan", gm.overtakeAiVehicles.Single().vehicleId);
		// Timers per vehicle level.
		Track forest = gm.tracksByName["Forest"];
		Assert.Equal(4.2f, forest.timersByVehicleLevel[2]);

		// Again, with a database missing: it is logged and the rest still set up.
		gm.allSettings.assets.careerDB = null;
		gm.OnGameSettingsAwake();
		Assert.True(Game.Logged("careerDB BULUNAMADI"));
		Assert.Equal(5, gm.moneyPerMission.Count);
		Assert.Equal(3, forest.timersByVehicleLevel.Count);
	}

	[Fact]
	public void TrackObjKeepsTheFirstTimerAndAiCountOfALevel()
	{
		TrackObj obj = ScriptableObject.CreateInstance<TrackObj>();
		obj.m_track.timers = new List<TrackValue> { new TrackValue { vehicleLevel = 1, val = 4.7f }, new TrackValue { vehicleLevel = 1, val = 9f } };
		obj.m_track.aiCounts = new List<TrackValue> { new TrackValue { vehicleLevel = 1, val = 3f }, new TrackValue { vehicleLevel = 1, val = 5f } };
		obj.Init();
		Assert.Equal(4.7f, obj.m_track.timersByVehicleLevel.Single().Value);
		Assert.Equal(3, obj.m_track.aiCountByVehicleLevel.Single().Value);
	}

	[Fact]
	public void VehiclesShowTheirLastUpgrade()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		gm.vehicles[0].upgradeInd = 1;
		List<Vehicle> list = gm.GetVehicles();
		Assert.Same(list[0].upgrades[1], list[0].currentSpec);
		gm.vehicles[0].upgradeInd = -1;
		Assert.Same(list[0].defaultSpec, gm.GetVehicles()[0].currentSpec);
	}

	[Fact]
	public void LeaderboardIdOfATrackGivesBackItsScene()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		string id = gm.GetLeaderboardId(ScoreType.Drift, "Forest");
		Assert.Equal("LEADERBOARD_FOREST_DRIFT", id);
		Assert.Equal("Forest", gm.leaderboardsDB.GetTrackNameByLeaderboardId(id));
		Assert.Null(gm.GetLeaderboardId(ScoreType.Distance, "Forest"));
		Assert.Equal(string.Empty, gm.leaderboardsDB.GetTrackNameByLeaderboardId("unknown"));
	}

	[Fact]
	public void AchievementIsAddedOnlyWhenItsIdIsNew()
	{
		Game.Start();
		AchievementsDB db = GameManager.Instance.achievementsDB;
		int count = db.achievements.Count;
		db.AddAchievementIfNotExist(new Achievement { achievementId = "ACHIEVEMENT_FIRST_RACE" });
		Assert.Equal(count, db.achievements.Count);
		Achievement added = new Achievement { achievementId = "NEW", title = "New" };
		db.AddAchievementIfNotExist(added);
		// The database is an asset shared by every start: the test takes its entry out again.
		Assert.True(db.achievements.Remove(added));
		Assert.Equal(count, db.achievements.Count);
	}

	[Fact]
	public void MissionTypeDBDropsEmptySlots()
	{
		MissionTypeDB db = ScriptableObject.CreateInstance<MissionTypeDB>();
		MissionTypeObj distance = ScriptableObject.CreateInstance<MissionTypeObj>();
		MissionTypeObj overtake = ScriptableObject.CreateInstance<MissionTypeObj>();
		MissionTypeObj again = ScriptableObject.CreateInstance<MissionTypeObj>();
		overtake.type = MissionType.Overtake;
		db.allMissionTypes.missionTypes = new List<MissionTypeObj> { distance, null, overtake, again };
		db.Init();
		Assert.Equal(new[] { distance, overtake, again }, db.missionTypes);
		Assert.Same(distance, db.missionTypesByName[MissionType.Distance]);
		Assert.Equal(2, db.missionTypesByName.Count);
	}
}
