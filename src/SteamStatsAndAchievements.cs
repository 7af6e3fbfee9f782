using UnityEngine;
using Steamworks;

/// <summary>
/// Steam achievements, on the SteamAchievementManager object. IDs are 1-based and name the same
/// achievements as AchievementsDelegateGOG's list.
/// </summary>
public class SteamStatsAndAchievements : MonoBehaviour
{
    public void UnlockAchievementById(int achievementID)
    {
        string achievementName = AchievementsDelegateGOG.Achievements[achievementID - 1];
        bool achieved;
        SteamUserStats.GetAchievement(achievementName, out achieved);
        if (achieved)
        {
            return;
        }
        SteamUserStats.SetAchievement(achievementName);
        SteamUserStats.StoreStats();
        Debug.Log("[Steam] Achievement unlocked: " + achievementName);
    }
}
