/*
 * Reports achievement progress through a native iOS call under Game Center on iPhone, and
 * otherwise through Unity's generic Social API.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UnityEngine.SocialPlatforms
{
	public class GKAchievementReporter
	{
		[DllImport("__Internal")]
		private static extern void _ReportAchievement(string id, float percentageCompleted, bool showCompletionBanner);

		public static void ReportAchievement(string id, float percentageCompleted, bool showCompletionBanner)
		{
			if (Social.Active is GameCenter.GameCenterPlatform && Application.platform == RuntimePlatform.IPhonePlayer)
			{
				GKAchievementReporter._ReportAchievement(id, percentageCompleted, showCompletionBanner);
			}
			else
			{
				// This path passes no completion callback, and showCompletionBanner is not used
				// here.
				Social.ReportProgress(id, percentageCompleted, null);
			}
		}
	}
}
