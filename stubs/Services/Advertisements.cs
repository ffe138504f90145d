// Stand-in for Unity Ads (UnityEngine.Advertisements). It never asks a network: no ad is ready,
// and Show reports Failed, unless a test has called TestProvideAd, which makes one ad ready that
// reports the result the test gave. Nothing in the game may call it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		static Queue<ShowResult> readyAds = new Queue<ShowResult>();

		public static bool isInitialized { get { return initialized; } }

		public static void Initialize(string gameId, bool testMode = false)
		{
			initialized = true;
			Debug.Log("Advertisement.Initialize " + gameId + ": no ads will load (stand-in)");
		}

		// Test hook: one more ad is ready, and showing it reports this result. Only tests call
		// this.
		public static void TestProvideAd(ShowResult result)
		{
			readyAds.Enqueue(result);
		}

		// Test hook: no ad ready, as at a fresh start. Only tests call this.
		public static void TestReset()
		{
			readyAds.Clear();
		}

		// Any placement (null for the default one) is ready while a test-provided ad is waiting.
		public static bool IsReady(string placementId)
		{
			return readyAds.Count > 0;
		}

		// Shows the waiting ad and reports its result at once; with none ready, reports Failed,
		// as Unity Ads does.
		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = ShowResult.Failed;
			if (readyAds.Count > 0) {
				result = readyAds.Dequeue();
			}
			Debug.Log("Advertisement.Show " + placementId + ": " + result);
			if (options != null && options.resultCallback != null) {
				options.resultCallback(result);
			}
		}
	}
}
