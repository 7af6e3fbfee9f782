/*
 * Routes an achievement unlock to the store chosen by the marketPlace field of the
 * PlatformConnector object. Steam requests go to SteamStatsAndAchievements and GOG requests to
 * AchievementsDelegateGOG, with the same 1-based number passed through. Other marketplaces do
 * nothing, and a missing connector only logs a message.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour
{
    public void UnlockAchievement(int achievementID){
        GameObject platformConnectorObj = GameObject.Find("PlatformConnector");
        GameObject achievementsObj = null;
        
        if(platformConnectorObj != null){
            
            // Steam
            if(platformConnectorObj.GetComponent<PlatformConnector>().marketPlace == PlatformConnector.MarketPlace.Steam){
                // An object named SteamAchievementManager must exist when Steam is selected, or
                // the next line throws.
                achievementsObj = GameObject.Find("SteamAchievementManager");
                achievementsObj.GetComponent<SteamStatsAndAchievements>().UnlockAchievementById(achievementID);
            
            // GOG
            } else if (platformConnectorObj.GetComponent<PlatformConnector>().marketPlace == PlatformConnector.MarketPlace.GOG){
                // An object named GOGAchievementManager with an AchievementsDelegateGOG must exist
                // when GOG is selected.
                achievementsObj = GameObject.Find("GOGAchievementManager");
                achievementsObj.transform.GetComponent<AchievementsDelegateGOG>().UnlockAchievement(achievementID);
            }
        } else {
            Debug.Log("[Achievements Manager] Cannot find Platform connector");
        }
        
    }

}
