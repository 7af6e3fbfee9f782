/*
 * Maps 1-based achievement numbers to GOG achievement keys. Unlock and reset requests go to the
 * StatsAndAchievements component on a scene object named GOGConnector, and if that object is
 * absent neither call does anything else.
 */
using UnityEngine;

public class AchievementsDelegateGOG : MonoBehaviour
{
	/// <summary>
	/// Order matters: entry n-1 belongs to achievement number n. With 33 entries, the valid numbers
	/// run from 1 to 33.
	/// </summary>
	public static readonly string[] Achievements = new string[]{
		"BALCONY_CODE_UNLOCKED_1_0",
		"REPAIRED_HEADSET_1_0",
		"GIVEN_PIZZA_1_0",
		"TERMINAL_ACCESSED_1_0",
		"MERCHANT_MENACED_1_0",
		"AVR_TV_PLAYED_1_0",
		"JOINED_BLADE",
		"TOUCHSCREEN_NO_ERRORS",
		"REACHED_CLUB",
		"DWARF_TRIED",
		"DRONE_RACE_WON",
		"FOUND_JAY",
		"MISSION_BRIEFING",
		"LASERMAN_SPOILED",
		"REACHED_AFRICA",
		"REACHED_ICELAND",
		"REACHED_DESERT",
		"FRUIT_TAKEN",
		"TOILET_MACHINE",
		"GAME_BOX_OBTAINED",
		"CYPHER_MASTER",
		"GHOST_RIDDLE",
		"TECHNOMANCERS_MET",
		"AVR_SPAMMER",
		"CLIMBED_LIGHTHOUSE",
		"POWER_GLOVE_ROBOT",
		"MALWARE_CREATED",
		"OCTOPUS_APPEARED",
		"OCTOPUS_FISHED",
		"MISSILE_READY",
		"DDOS_STARTED",
		"DISCOVERED_SPACE_AVR",
		"END_GAME"
	};

    public void UnlockAchievement(int achievementID){
        // For example, 5 becomes index 4, MERCHANT_MENACED_1_0. Numbers outside 1 to 33 fall
        // outside the array.
        int ID = achievementID - 1; // to get zero indexed
        Debug.Log("Unlocking achievement ID "+ID+ " On GOG");
        var statsAndAchievementObj = GameObject.Find("GOGConnector");

        if(statsAndAchievementObj != null){
            statsAndAchievementObj.transform.GetComponent<StatsAndAchievements>().SetAchievement(Achievements[ID]);
        }
    }

    public void ResetAchievements(){
        var statsAndAchievementObj = GameObject.Find("GOGConnector");
        if(statsAndAchievementObj != null){
            statsAndAchievementObj.transform.GetComponent<StatsAndAchievements>().ResetStatsAndAchievements();
        }
    }
}
