/*
 * Wraps Unity's Social.ReportProgress for achievements, widening the float progress to double and
 * passing no completion callback.
 */
using System.Runtime.InteropServices;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public class GKAchievementReporter
	{



		[DllImport("__Internal")]
		private static extern void _ReportAchievement(string achievementID, float progress, bool showsCompletionBanner);
		
		
		public static void ReportAchievement(string achievementID, float progress, bool showsCompletionBanner)
		{
			Social.ReportProgress(achievementID,(double)progress, null);
		}
	}
}
