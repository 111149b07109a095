// Stand-in for Unity Ads (UnityEngine.Advertisements): a rewarded video that plays for a set
// wall-clock length and then reports Finished, on the engine's frame like the SDK's callbacks.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished,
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
		/// Plays the video: the first frame after fVideoSeconds of wall-clock time gives the
		/// options' resultCallback Finished.
		/// </summary>
		public static void Show(string placementId, ShowOptions options)
		{
			VideoPlayer pPlayer = new GameObject("UnityAdsVideo").AddComponent<VideoPlayer>();
			pPlayer.dtEnd = DateTime.Now.AddSeconds(fVideoSeconds);
			pPlayer.callback = options != null ? options.resultCallback : null;
			Object.DontDestroyOnLoad(pPlayer.gameObject);
		}

		class VideoPlayer : MonoBehaviour
		{
			public DateTime dtEnd;
			public Action<ShowResult> callback;

			void Update()
			{
				if (DateTime.Now < dtEnd) { return; }
				Destroy(gameObject);
				if (callback != null) { callback(ShowResult.Finished); }
			}
		}
	}
}
