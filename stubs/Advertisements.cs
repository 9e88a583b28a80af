// Stand-in for Unity Ads (namespace UnityEngine.Advertisements), an ad service that can't be had here:
// it shows nothing; an ad is ready and every video finishes.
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
		// What every video gives; null when no ad is ready. Only a test changes it.
		public static ShowResult? result = ShowResult.Finished;

		public static bool IsReady (string placementId = null) => result != null;

		public static void Show (string placementId, ShowOptions options) => options.resultCallback (result.Value);
	}
}
