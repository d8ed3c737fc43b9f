// Stand-in for Unity Ads (UnityEngine.Advertisements): initialized means ready; a show reports Finished (Failed before Initialize).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId)
		{
			isInitialized = true;
		}

		// Like the SDK, a new ad is fetched again after each show, so an initialized placement is ready.
		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			options.resultCallback(isInitialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
