using System;
using System.Collections;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdTests
{
	/// <summary>
	/// Starts the menu with that ad list from the server (null: its data file) and sets up a
	/// regular game of the first mode's first track.
	/// </summary>
	static AdManager Start(string ads = null)
	{
		if (ads != null)
			GameServers.answers["ad_list"] = "{" + ads + "}";
		try
		{
			Game.Start();
			Engine.Frame();
		}
		finally
		{
			GameServers.answers.Remove("ad_list");
		}
		GameManager gm = GameManager.Instance;
		gm.CreateMode(gm.modes[0]);
		gm.CreateNewRegularGame(gm.modes[0].trackInfos[0].trackObj.m_track);
		return AdManager.Instance;
	}

	/// <summary>
	/// Loads the track's scene (the AdManager stays), drives past the countdown and loses the round.
	/// </summary>
	static LevelManager LoseRound()
	{
		SceneManager.LoadScene(GameManager.Instance.levelTrackName);
		Engine.Run(GameManager.Instance.levelCountDownTimer + 1f);
		LevelManager.Instance.GameFinished();
		Assert.Equal(LevelState.LOST, LevelManager.Instance.levelState);
		return LevelManager.Instance;
	}

	static string[] Networks(AdManager ad)
	{
		return Game.Field<IDictionary>(ad, "orderedAds").Keys.Cast<object>().Select(k => k.ToString()).ToArray();
	}

	[Fact]
	public void ServerListOrdersTheNetworksAndAFailedHandshakeFallsBack()
	{
		AdManager ad = Start("\"showAdStep\": 3, \"ads\": [{\"company\": \"Chartboost\", \"rewardedUnitId\": \"cb\", \"rewarded\": true}, {\"company\": \"UnityAds\"}]");
		Assert.Equal(new[] { "Chartboost", "UnityAds" }, Networks(ad));
		Assert.Equal(3, Game.Field<int>(ad, "showAdStep"));
		IDictionary ordered = Game.Field<IDictionary>(ad, "orderedAds");
		object[] entries = ordered.Values.Cast<object>().ToArray();
		Assert.Equal("cb", Game.Field<string>(entries[0], "rewardedUnitId"));
		// An empty unit id keeps the editor's.
		Assert.Equal("unityads_rewarded", Game.Field<string>(entries[1], "rewardedUnitId"));
		Assert.True(ES2.Exists(Db.lastAdCheck));

		// The server's answer is for another app: the first two editor entries, no check time.
		Application.identifier = "com.example.other";
		try
		{
			ad = Start();
		}
		finally
		{
			Application.identifier = GameServers.bundle;
		}
		Assert.Equal(new[] { "UnityAds", "Admob" }, Networks(ad));
		Assert.False(ES2.Exists(Db.lastAdCheck));
	}

	[Theory]
	[InlineData("UnityAds")]
	[InlineData("Admob")]
	[InlineData("Chartboost")]
	public void RewardedVideoOfEachNetworkContinuesTheRace(string network)
	{
		AdManager ad = Start("\"ads\": [{\"company\": \"" + network + "\", \"rewarded\": true}]");
		LevelManager level = LoseRound();
		Assert.False(ad.willShowRewardedVideo);
		ad.RequestRewardedVideo();
		Engine.Run(0.5f);
		Assert.True(ad.willShowRewardedVideo);
		Assert.True(Game.Logged("REWARDED CEKILDI FiRMA: " + network));
		ad.ShowRewardedAd();
		Engine.Run(0.5f);
		Assert.Equal(LevelState.Started, level.levelState);
		Assert.False(ad.willShowRewardedVideo);
	}

	[Fact]
	public void SkippedVideoEndsTheRoundAndNoVideoOffersThePaidContinue()
	{
		// The first network has rewarded videos off: the next one that gets ready is cached.
		AdManager ad = Start("\"ads\": [{\"company\": \"UnityAds\", \"rewarded\": false}, {\"company\": \"Chartboost\", \"rewarded\": true}]");
		LevelManager level = LoseRound();
		int played = GameManager.Instance.statics.totalPlayed;
		ad.RequestRewardedVideo();
		Engine.Run(0.5f);
		Assert.True(Game.Logged("REWARDED CEKILDI FiRMA: Chartboost"));
		Chartboost.nextSkipped = true;
		ad.ShowRewardedAd();
		Engine.Run(0.5f);
		Assert.Equal(LevelState.LOST, level.levelState);
		Assert.Equal(played + 1, GameManager.Instance.statics.totalPlayed);
		Assert.False(level.isContinuePayable);

		// An empty list leaves no network: no video, an error message and the paid continue.
		ad = Start("\"ads\": []");
		Assert.Empty(Networks(ad));
		level = LoseRound();
		ad.RequestRewardedVideo();
		Engine.Run(0.5f);
		Assert.False(ad.willShowRewardedVideo);
		ad.ShowRewardedAd();
		Engine.Run(0.5f);
		Assert.Equal(LevelState.LOST, level.levelState);
		Assert.True(level.isContinuePayable);
		Assert.True(Host.Find("TopMsgPanel").activeSelf);
		Assert.Equal(TopMsgType.Error, TopMsgUI.Instance.type);
	}

	[Fact]
	public void InterstitialShowsOnTheSecondLostRoundAndRunsItsAction()
	{
		AdManager ad = Start();
		int runs = 0;
		ad.RequestInterstitial(LoseRound().levelState);
		Assert.False(ad.interstitialReady);
		// None due: the action runs at once.
		ad.ShowInterstitial(() => runs++);
		Assert.Equal(1, runs);

		ad.RequestInterstitial(LoseRound().levelState);
		Engine.Run(0.5f);
		Assert.True(ad.interstitialReady);
		ad.ShowInterstitial(() => runs++);
		Assert.Equal(1, runs);
		Engine.Run(1f);
		Assert.Equal(2, runs);
		Assert.True(Game.Logged("UnityAds_InterstitialCallback => Finished"));

		// The count starts again: the next lost round has none due.
		ad.RequestInterstitial(LoseRound().levelState);
		Engine.Run(0.5f);
		Assert.False(ad.interstitialReady);
	}
}
