// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, GoogleMobileAds.Common): loads succeed on the next frame; a shown rewarded video is watched.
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

	public class Reward : EventArgs { }

	// What both ad kinds share: a load succeeds on the next frame and raises OnAdLoaded.
	public abstract class LoadableAd
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdClosed;
		private bool loaded;

		protected void Load()
		{
			MobileAdsEventExecutor.ExecuteInUpdate(() =>
			{
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded; }

		// Uses up a loaded ad: false when none was loaded.
		protected bool TakeLoaded()
		{
			bool was = loaded;
			loaded = false;
			return was;
		}

		protected void Closed() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
	}

	public class RewardBasedVideoAd : LoadableAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdOpening, OnAdStarted, OnAdLeavingApplication;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) { Load(); }

		public void Show()
		{
			if (!TakeLoaded())
				return;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward());
			Closed();
		}
	}

	public class InterstitialAd : LoadableAd
	{
		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { Load(); }

		public void Show()
		{
			if (TakeLoaded())
				Closed();
		}
	}
}
