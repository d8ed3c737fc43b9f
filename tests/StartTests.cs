using System.Linq;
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
}
