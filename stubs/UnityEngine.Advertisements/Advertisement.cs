// Stand-in for Unity Ads (UnityEngine.Advertisements): a rewarded video that plays for a set
// wall-clock length and then reports Finished.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished,
		Skipped,
		Failed,
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// Wall-clock seconds a shown video plays before its result is reported.
		public static float fVideoSeconds = 15f;

		// A video is always at hand for every placement.
		public static bool isReady(string placementId)
		{
			return true;
		}

		/// <summary>
		/// Plays the video: after fVideoSeconds of wall-clock time the options' resultCallback gets
		/// Finished. When the caller has a SynchronizationContext the result is posted to it;
		/// otherwise it arrives on a timer thread.
		/// </summary>
		public static void Show(string placementId, ShowOptions options)
		{
			Action<ShowResult> callback = (options != null) ? options.resultCallback : null;
			SynchronizationContext context = SynchronizationContext.Current;
			int iMilliseconds = (int)Math.Max(0.0, Math.Round(fVideoSeconds * 1000.0));

			Task.Delay(iMilliseconds).ContinueWith(t =>
			{
				if (callback == null) { return; }
				if (context != null) { context.Post(_ => callback(ShowResult.Finished), null); }
				else { callback(ShowResult.Finished); }
			});
		}
	}
}
