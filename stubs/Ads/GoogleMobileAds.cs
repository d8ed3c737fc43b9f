// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, GoogleMobileAds.Common): loads succeed on the next frame; a shown rewarded video is watched unless a test set nextSkipped.
#pragma warning disable CS0067 // events the game subscribes to but the stand-in never raises
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	// As the plugin: SDK callbacks reach the game from a hidden object's Update, one frame later.
	public class MobileAdsEventExecutor : MonoBehaviour
	{
		private static MobileAdsEventExecutor instance;
		private static readonly List<Action> queue = new List<Action>();

		public static void ExecuteInUpdate(Action action)
		{
			if (instance == null)
			{
				queue.Clear();
				GameObject go = new GameObject("MobileAdsMainThreadExecuter");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<MobileAdsEventExecutor>();
			}
			queue.Add(action);
		}

		private void Update()
		{
			Action[] now = queue.ToArray();
			queue.Clear();
			foreach (Action a in now)
				a();
		}
	}
}

namespace GoogleMobileAds.Api
{
	using GoogleMobileAds.Common;

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Reward : EventArgs
	{
		public string Type = "coins";
		public double Amount = 1;
	}

	public class RewardBasedVideoAd
	{
		// Test switch: the next show closes without OnAdRewarded (then back to false).
		public static bool nextSkipped;

		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<Reward> OnAdRewarded;
		private bool loaded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			MobileAdsEventExecutor.ExecuteInUpdate(() =>
			{
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			bool skipped = nextSkipped;
			nextSkipped = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			if (!skipped)
				OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdClosed;
		private bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			MobileAdsEventExecutor.ExecuteInUpdate(() =>
			{
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
