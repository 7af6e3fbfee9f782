/*
 * Chooses between small and default player sprites. InitPlayerSprites records UseSmallSprites in
 * AC global boolean 316, then runs the matching ActionList asset and sets the player's speed
 * scales.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AC;
using GalaxyPixelEngine;

public class PlayerSpriteSettings : MonoBehaviour
{
    public string PlayerName;

    public bool UseSmallSprites;

    /// <summary>
    /// The speed scales are 4.75 for the small sprites and 5.5 for the default ones.
    /// </summary>
    private float SmallPlayerWalkSpeed = 4.75f;
    private float SmallPlayerRunSpeed = 4.75f;
    private float DefaultPlayerWalkSpeed = 5.5f;
    private float DefaultPlayerRunSpeed = 5.5f;

    public void InitPlayerSprites()
    {
        GlobalVariables.SetBooleanValue(316, UseSmallSprites);

        if (UseSmallSprites == true) {
            Debug.Log("[PlayerSpriteSettings] using small sprites.");
            setPlayerSprites("PlayerSpriteSettings_NathanSetSmallSprites", SmallPlayerRunSpeed, SmallPlayerRunSpeed);
        }
        else {
            Debug.Log("[PlayerSpriteSettings] using default sprites.");
            setPlayerSprites("PlayerSpriteSettings_NathanSetDefaultSprites", DefaultPlayerWalkSpeed, DefaultPlayerRunSpeed);
        }      
    }

    private void setPlayerSprites(string actionListName, float walkSpeed, float runSpeed) {
        // With no AC player, only a log entry is written and nothing runs, though variable 316 has
        // already been set.
        GameObject player = KickStarter.player != null ? KickStarter.player.gameObject : null;
        if (player != null) {
            // The asset is loaded by name from the PlayerSpriteSettings folder under Resources,
            // and it runs before the speed scales are assigned.
            ActionListAsset actionList = (ActionListAsset)Resources.Load("PlayerSpriteSettings/" + actionListName);
            actionList.Interact();

            player.transform.GetComponent<Player>().runSpeedScale = walkSpeed;
            player.transform.GetComponent<Player>().walkSpeedScale = runSpeed;
        }
        else {
            Debug.Log("[Player Sprite Settings] Player is null!");
        }
    }

}
