// Stand-in for Unity Ads (UnityEngine.Advertisements): initialized means ready; a show reports Finished unless a test set nextResult.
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
		// Test switch: the result of the next show (then back to Finished).
		public static ShowResult nextResult = ShowResult.Finished;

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
			ShowResult result = isInitialized ? nextResult : ShowResult.Failed;
			nextResult = ShowResult.Finished;
			if (options != null && options.resultCallback != null)
				options.resultCallback(result);
		}
	}
}
