// Stand-in for Chartboost (ChartboostSDK): a cache request caches at once; a shown rewarded video completes unless a test set nextSkipped.
#pragma warning disable CS0067 // events the game subscribes to but the stand-in never raises
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public enum CBImpressionError { Internal }

	public class CBLocation
	{
		private readonly string name;
		private CBLocation(string name) { this.name = name; }
		public static CBLocation locationFromName(string name) { return new CBLocation(name); }
		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		// Test switch: the next rewarded video is dismissed without didCompleteRewardedVideo (then back to false).
		public static bool nextSkipped;

		public static event Action<CBLocation> didCacheRewardedVideo, didClickRewardedVideo, didDismissRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo, didFailToLoadInterstitial;
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didCacheInterstitial;

		private static readonly HashSet<string> rewarded = new HashSet<string>();
		private static readonly HashSet<string> interstitials = new HashSet<string>();
		// Nothing is cached unless asked, whatever this says.
		public static void setAutoCacheAds(bool autoCacheAds) { }

		public static bool hasRewardedVideo(CBLocation location) { return rewarded.Contains(location.ToString()); }

		public static void cacheRewardedVideo(CBLocation location)
		{
			rewarded.Add(location.ToString());
			didCacheRewardedVideo?.Invoke(location);
		}

		/// <summary>
		/// Here the events fire during this call with a fixed reward of 1, unlike the Chartboost
		/// SDK, which reports from the native side afterwards with the reward set for the location.
		/// </summary>
		public static void showRewardedVideo(CBLocation location)
		{
			if (!rewarded.Remove(location.ToString()))
				return;
			bool skipped = nextSkipped;
			nextSkipped = false;
			if (!skipped)
				didCompleteRewardedVideo?.Invoke(location, 1);
			didDismissRewardedVideo?.Invoke(location);
		}

		public static bool hasInterstitial(CBLocation location) { return interstitials.Contains(location.ToString()); }

		public static void cacheInterstitial(CBLocation location)
		{
			interstitials.Add(location.ToString());
			didCacheInterstitial?.Invoke(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!interstitials.Remove(location.ToString()))
				return;
			didDismissInterstitial?.Invoke(location);
			didCloseInterstitial?.Invoke(location);
		}
	}
}
