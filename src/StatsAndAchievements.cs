using UnityEngine;
using Galaxy.Api;

/// <summary>
/// GOG achievements, on the GOGConnector object. Achievements are named by their API key.
/// </summary>
public class StatsAndAchievements : MonoBehaviour
{
    public void SetAchievement(string achievementName)
    {
        bool unlocked = false;
        uint unlockTime = 0;
        GalaxyInstance.Stats().GetAchievement(achievementName, ref unlocked, ref unlockTime);
        if (unlocked)
        {
            return;
        }
        GalaxyInstance.Stats().SetAchievement(achievementName);
        GalaxyInstance.Stats().StoreStatsAndAchievements();
        Debug.Log("[GOG] Achievement unlocked: " + achievementName);
    }

    public void ResetStatsAndAchievements()
    {
        GalaxyInstance.Stats().ResetStatsAndAchievements();
    }
}
