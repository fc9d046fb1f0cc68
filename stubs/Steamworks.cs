// Stand-in for Steamworks.NET (namespace Steamworks). The Steam client is a sign-in service that is
// not here: the stand-in counts as signed in and keeps achievements in memory for this run.
using System.Collections.Generic;

namespace Steamworks
{
    /// <summary>
    /// Resolves for AchievementManager through its using Steamworks.
    /// </summary>
    public class SteamManager
    {
        public static bool Initialized => true;
    }

    public static class SteamUserStats
    {
        private static readonly List<string> achievements = new List<string>();

        /// <summary>
        /// Answers whether SetAchievement has set the achievement.
        /// </summary>
        public static bool GetAchievement(string name, out bool achieved)
        {
            achieved = achievements.Contains(name);
            return true;
        }

        public static bool SetAchievement(string name)
        {
            if (!achievements.Contains(name))
            {
                achievements.Add(name);
            }

            return true;
        }

        public static bool StoreStats()
        {
            UnityEngine.Debug.Log("Steam stats stored, achievements set: " + string.Join(", ", achievements));
            return true;
        }
    }
}
