// Stand-in for the Unity engine (UnityEngine): Social, the achievements platform; reports are
// recorded in Social.Reports and always succeed.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public struct Report
        {
            public string id;
            public double progress;
        }

        /// <summary>Every ReportProgress call, in order.</summary>
        public static readonly List<Report> Reports = new List<Report>();

        static ISocialPlatform active = new Local();
        public static ISocialPlatform Active { get { return active; } set { active = value; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            active.ReportProgress(achievementID, progress, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }

    // The platform used off Apple devices.
    public class Local : ISocialPlatform
    {
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Social.Reports.Add(new Social.Report { id = achievementID, progress = progress });
            callback?.Invoke(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform : Local { }
}
