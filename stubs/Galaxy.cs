// Stand-in for the GOG Galaxy SDK's achievement calls (namespace Galaxy.Api): a plain in-memory achievement store.
using System;
using System.Collections.Generic;

namespace Galaxy.Api
{
    public static class GalaxyInstance
    {
        private static readonly IStats stats = new IStats();

        public static IStats Stats()
        {
            return stats;
        }
    }

    public class IStats
    {
        // Achievement name -> unlock time in seconds since the Unix epoch.
        private readonly Dictionary<string, uint> unlockTimes = new Dictionary<string, uint>();

        public void SetAchievement(string name)
        {
            if (!unlockTimes.ContainsKey(name))
            {
                unlockTimes[name] = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
        }

        public void GetAchievement(string name, ref bool unlocked, ref uint unlockTime)
        {
            uint time;
            unlocked = unlockTimes.TryGetValue(name, out time);
            unlockTime = unlocked ? time : 0;
        }

        public void StoreStatsAndAchievements()
        {
        }

        public void ResetStatsAndAchievements()
        {
            unlockTimes.Clear();
        }
    }
}
