/*
 * Plays races through the game manager and the level manager and checks the HUD, the end of a
 * round, the saved statistics and the game setup each mode builds. Race sets up an Offroad game on
 * Desert and loads its scene, and the camera tests use it too. Cars are placed with move commands,
 * so positions and distances follow directly from where they are put. Statistics are read back
 * through ES2 to check what was saved.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// An Offroad game on Desert (a loop of 800 m, 2 laps, 3 s countdown), its scene loaded and
	/// its first frame run; started runs the countdown out.
	/// </summary>
	internal static GameManager Race(bool started = true)
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		// The mode is set first and then the game on the Desert track; the scene loads after that,
		// and one frame runs it.
		gm.CreateMode(gm.modes.First(m => m.modeName == "Offroad"));
		gm.CreateNewRegularGame(gm.tracks.First(t => t.sceneName == "Desert"));
		SceneManager.LoadScene("Desert");
		Engine.Frame();
		if (started)
			Engine.RunUntil(() => LevelManager.Instance.isPlayingState, 5f);
		return gm;
	}

	// An Offroad race from the menu: the garage's loading screen shows until the track's scene loads.
	static void SelectAndGo()
	{
		foreach (string button in new[] { "PlayButton", "OffroadButton", "TracksGarageButton", "SelectAndGo" })
			Game.Tap(button);
	}

	static string Text(string name) => Game.Get<UILabel>(name).text;

	/// <summary>
	/// ModeBg is a texture, read by its texture name; the other entries are label texts.
	/// </summary>
	static string[] Stats() => new[] { "totalCups", "bestDistance", "totalOvertake", "ModeBg" }
		.Select(n => n == "ModeBg" ? Game.Get<UITexture>(n).mainTexture.name : Text(n)).ToArray();

	[Fact]
	public void SelectAndGoLoadsTheRaceWithTheModesStatsThenTheHudFollowsTheCars()
	{
		Game.Start();
		ModeStatistics offroad = GameManager.Instance.statics.GetModeStatistics(typeof(Offroad));
		offroad.totalCups = 2;
		offroad.bestDistance = 1500f;
		offroad.totalOvertake = 1234;
		SelectAndGo();
		// The loading screen shows the mode's stats formatted: 1500 m as "1.5 km" and 1234
		// overtakes as "1,234".
		Assert.Equal(new[] { "2", "1.5 km", "1,234", "offroad" }, Stats());
		Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Desert", 6f);
		Engine.Frame();
		// FirebaseAnalytics.logged holds each logged screen and event as text.
		Assert.Contains("screen SELECT MODE", FirebaseAnalytics.logged);
		Assert.Contains("event new_game mode=Offroad track=Desert Run vehicle=SubaruXV level=1", FirebaseAnalytics.logged);

		Engine.RunUntil(() => LevelManager.Instance.isPlayingState, 5f);
		// At the start the player is third with no overtake points; moving to z 15 gives second
		// and 100, and to z 30 first and 250.
		Assert.Equal(("3rd", "0"), (Text("Pos"), Text("Overtakes")));
		Host.Command("move PlayerCar 0 0 15");
		Assert.Equal(("2nd", "100"), (Text("Pos"), Text("Overtakes")));
		Host.Command("move PlayerCar 0 0 30");
		Assert.Equal(("1st", "250"), (Text("Pos"), Text("Overtakes")));
		Host.Command("move AI1 0 0 40");
		// When AI1 passes, the place drops, but the overtake points stay at 250.
		Assert.Equal(("2nd", "250"), (Text("Pos"), Text("Overtakes")));
		// Without the unit the position is a plain number; none yet is blank.
		Host.Set(Game.Get<PosTextUI>("Pos"), "unit", false);
		Engine.Frame();
		Assert.Equal("2", Text("Pos"));
		// With caching off and position 0, the label is blank.
		CachedComponents.Instance.enabled = false;
		CachedComponents.Instance.playerTrackingInfo.position = 0;
		Engine.Frame();
		Assert.Equal("", Text("Pos"));
	}

	[Fact]
	public void DrivingTheLapsFinishesTheRoundCountsItAndTheNextLoadingShowsIt()
	{
		Race();
		// The points trace two laps of the loop, and after them the round is still playing.
		foreach (string at in new[] { "0 0 300", "100 0 150", "50 0 0", "0 0 100", "0 0 300", "100 0 150", "50 0 0" })
			Host.Command("move PlayerCar " + at);
		Assert.True(LevelManager.Instance.isPlayingState);
		// The finish move adds 60, so the best distance is 2 × 800 + 60 = 1660, which the next
		// loading screen shows as "1.7 km".
		Host.Command("move PlayerCar 0 0 60");
		Assert.Equal(LevelState.Finished, LevelManager.Instance.levelState);
		Assert.True(Host.Find("Results").activeSelf);
		Assert.Equal("1st", Text("RoundPos"));
		PlayerStatistics saved = ES2.Load<PlayerStatistics>(Db.playerStatistics);
		ModeStatistics offroad = saved.modes["Offroad"];
		// One round played, one cup for first place and two overtakes.
		Assert.Equal((1, 1, 2), (saved.totalPlayed, offroad.totalCups, offroad.totalOvertake));
		Assert.Equal(1660f, offroad.bestDistance, 1);
		SceneManager.LoadScene(Host.menuScene);
		Engine.Frame();
		SelectAndGo();
		Assert.Equal(new[] { "1", "1.7 km", "2", "offroad" }, Stats());
	}

	[Fact]
	public void ARoundEndedBeforeItsLapsIsLostGoesOnWhenContinuedAndCountsWithoutACupWhenNot()
	{
		Race(false);
		LevelManager level = LevelManager.Instance;
		// Called during the intro, GameFinished leaves the state as it is.
		level.GameFinished();
		Assert.Equal(LevelState.Intro, level.levelState);
		Engine.RunUntil(() => level.isPlayingState, 5f);
		Host.Command("move PlayerCar 0 0 30");
		level.GameFinished();
		// Ended early, the round is LOST with position score 1; ContinueGame puts it back into
		// play.
		Assert.Equal((LevelState.LOST, 1f), (level.levelState, level.results.positionScore));
		level.ContinueGame();
		Assert.True(level.isPlayingState);
		level.GameFinished();
		// After the continue turns payable, nothing is counted yet; two more calls end the round,
		// which is counted as played with no cup.
		level.SwitchContinueToPayable();
		Assert.True(level.isContinuePayable);
		Assert.Equal(0, GameManager.Instance.statics.totalPlayed);
		level.GameFinished();
		level.GameFinished();
		PlayerStatistics saved = ES2.Load<PlayerStatistics>(Db.playerStatistics);
		Assert.Equal((1, 0, 2), (saved.totalPlayed, saved.modes["Offroad"].totalCups, saved.modes["Offroad"].totalOvertake));
	}

	[Fact]
	public void CareerDemoReplayAndResetSetTheRoundThatTheGettersRead()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		CareerEvent e = gm.SelectEventById("season1", "event2");
		gm.CreateCareerGame(e);
		Assert.IsType<Career>(gm.mode);
		Assert.True(gm.isGameReady);
		// A career event sets the laps, the main mission id and the track from the event.
		Assert.Equal((2, "event2_main", "Desert"), (gm.levelLaps, gm.MainMission().id, gm.currentTrack.sceneName));
		Assert.True(gm.hasTargetScore && gm.isLoopTrack);
		Assert.False(gm.HasOvertakeMission() || gm.HasSurvivalMission());
		Assert.Same(gm.seasons[0], gm.currentSeason);
		Assert.Same(e, gm.currentEvent);

		// A demo carries overtake and survival missions and has no track and no target score.
		gm.CreateDemoGame();
		Assert.True(gm.HasOvertakeMission() && gm.HasSurvivalMission());
		Assert.False(gm.hasTargetScore || gm.isLoopTrack);
		Assert.Null(gm.currentTrack);

		ReplayData replay = new ReplayData();
		gm.CreateReplayGame(replay);
		Assert.Same(replay, gm.currentReplayData);
		// A replay game has no laps.
		Assert.Equal(0, gm.levelLaps);
		Assert.True(gm.isGameReady);

		// Reset clears the ready flag, the missions, the track and the season.
		gm.Reset();
		Assert.False(gm.isGameReady);
		Assert.Empty(gm.missions);
		Assert.Null(gm.currentTrack);
		Assert.Null(gm.currentSeason);
	}

	[Fact]
	public void ChallengesKeepTheBetterScoreATimeTrialTheLowerTimeInSeconds()
	{
		Game.Start();
		GameManager gm = GameManager.Instance;
		Mission mission = new Mission { missionType = MissionType.TimeTrial };
		ChallengerGame challenge = new ChallengerGame { level_values = new LevelValues { track = "Forest", laps = 1 }, mission = mission };
		gm.CreateChallengerGame(challenge);
		Assert.IsType<ChallengerMode>(gm.mode);
		Assert.Same(mission, gm.MainMission());
		Assert.NotNull(gm.currentReplayData);
		ReplayData replay = new ReplayData();
		// In a time trial the lower score wins: 90000 after 83500 is ignored and 80000 replaces
		// it. The visual score is the score over 1000, so 83500 becomes 83.5.
		gm.SetChallengerScore(83500, null);
		gm.SetChallengerScore(90000, replay);
		Assert.Equal((83500L, 83.5f), (mission.targetScore, mission.visualTargetScore));
		Assert.Same(replay, gm.currentReplayData);
		gm.SetChallengerScore(80000, replay);
		Assert.Equal((80000L, 80f), (mission.targetScore, mission.visualTargetScore));
		// For overtakes the higher score stays, so 200 after 300 is ignored.
		mission.missionType = MissionType.Overtake;
		mission.targetScore = 0;
		gm.SetChallengerScore(300, replay);
		gm.SetChallengerScore(200, replay);
		Assert.Equal(300L, mission.targetScore);

		// A replay of a challenge takes its laps and track from the challenge's level values.
		gm.CreateReplayGame(challenge, replay);
		Assert.IsType<Replay>(gm.mode);
		Assert.Same(challenge, gm.currentChallengerGame);
		Assert.Equal((1, "Forest"), (gm.levelLaps, gm.levelTrackName));

		ChallengeResult result = new ChallengeResult { score = 5 };
		gm.CreateChallengedGame(new ChallengedGame { challenger_result = challenge }, replay, result);
		Assert.IsType<ChallengedMode>(gm.mode);
		Assert.Same(replay, gm.currentChallengeReplayData);
		// The result is copied rather than kept, and the challenge's mission stays the main
		// mission.
		Assert.NotSame(result, gm.currentChallengeResult);
		Assert.Equal(5, gm.currentChallengeResult.score);
		Assert.Same(mission, gm.MainMission());
	}
}
