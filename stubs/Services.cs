// Stand-ins for Unity's analytics service (UnityEngine.Analytics) and Unity's ad service
// (UnityEngine.Monetization): nothing is sent; each event or ad shown prints one line.
using System;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName) => Console.WriteLine("[analytics] " + customEventName);
	}

	public static class AnalyticsEvent
	{
		public static void LevelStart(int levelIndex) => Console.WriteLine("[analytics] level_start " + levelIndex);
		public static void LevelComplete(int levelIndex) => Console.WriteLine("[analytics] level_complete " + levelIndex);
		public static void LevelFail(int levelIndex) => Console.WriteLine("[analytics] level_fail " + levelIndex);
		public static void LevelQuit(int levelIndex) => Console.WriteLine("[analytics] level_quit " + levelIndex);
	}
}

namespace UnityEngine.Monetization
{
	public enum ShowResult { Finished, Skipped, Failed }

	public class ShowAdCallbacks
	{
		public Action<ShowResult> finishCallback;
	}

	public class ShowAdPlacementContent
	{
		readonly string placement;

		internal ShowAdPlacementContent(string placement) => this.placement = placement;

		public void Show() => Console.WriteLine("[ads] unity " + placement + " shown");

		/// <summary>The finish callback gets the viewer's result.</summary>
		public void Show(ShowAdCallbacks callbacks)
		{
			Show();
			callbacks.finishCallback?.Invoke(Monetization.viewerResult);
		}
	}

	public static class Monetization
	{
		/// <summary>How the viewer leaves a video: Finished unless a test sets another.</summary>
		public static ShowResult viewerResult = ShowResult.Finished;

		public static bool isSupported => true;
		public static bool isInitialized { get; internal set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Console.WriteLine("[ads] unity ads started");
		}

		public static bool IsReady(string placementId) => isInitialized;
		public static ShowAdPlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent(placementId);
	}
}
