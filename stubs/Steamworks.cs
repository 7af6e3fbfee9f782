// Stand-in for Steamworks.NET's achievement calls (namespace Steamworks): a plain in-memory achievement store.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private static readonly HashSet<string> achieved = new HashSet<string>();

        public static bool SetAchievement(string pchName)
        {
            achieved.Add(pchName);
            return true;
        }

        /// <summary>
        /// Any name gives true here; Steamworks gives false for an unknown achievement.
        /// </summary>
        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            achieved.Remove(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            return true;
        }
    }
}
