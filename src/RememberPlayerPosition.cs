/*
 * Saves and later restores the player's position and camera across a scene change through AC
 * global variables: 262 holds the scene name, 263 the saved flag, 264 the position and 302 the
 * camera name, while 74 is set true on save and false once restored. SavePlayerPosition records
 * these values. In the saved scene, TeleportPlayerToMarker moves the player back.
 * AllowOnStartActionsWhenGamePlayIsRestored waits until the game is paused or in gameplay, then
 * clears the values, restores the camera and fades it in. The object destroys itself after saving
 * and again after a restore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AC;
using GalaxyPixelEngine;


public class RememberPlayerPosition : MonoBehaviour
{

    public RememberPlayerPosition() {}

    public void SavePlayerPosition()
    {
        GameObject player = KickStarter.player.gameObject;
        Scene scene = SceneManager.GetActiveScene();
        

        GlobalVariables.SetStringValue(262, scene.name);
        GlobalVariables.SetBooleanValue(263, true );

        GlobalVariables.SetVector3Value(264, player.transform.position);

        GlobalVariables.SetBooleanValue(74, true);

        GlobalVariables.SetStringValue(302, KickStarter.mainCamera.attachedCamera.name);

        KickStarter.player.GetSpriteDirectionInt();

        Debug.Log("[RememberPlayerPosition] Saved Player Position");

        Destroy(this.gameObject);
    }


    public void TeleportPlayerToMarker()
    {
        // Teleports only if a position is saved and the active scene is the scene it was saved in;
        // otherwise nothing happens.
        var saved = GlobalVariables.GetBooleanValue(263); if (saved) {
        var sceneName = GlobalVariables.GetStringValue(262); if (SceneManager.GetActiveScene().name == sceneName) {
                Debug.Log("[RememberPlayerPosition] Restoring player position");

                var pos = GlobalVariables.GetVector3Value(264);
                KickStarter.player.Teleport(pos);
            }
        }
    }

    void ResetTeleportValues() {
        Debug.Log("[RememberPlayerPosition] Resetting player position variables");
        // Variables 74 and 302 are left alone here, so ResetCameraToPrevious can still read 302
        // afterwards.
        GlobalVariables.SetStringValue(262, string.Empty);
        GlobalVariables.SetBooleanValue(263, false);
        GlobalVariables.SetVector3Value(264, Vector3.zero);
    }

    public void ResetCameraToPrevious() {
        var prevCameraName = GlobalVariables.GetStringValue(302);
        // The camera object named in 302 must be found by GameObject.Find, which sees only active
        // objects, and it must carry a GameCamera2D.
        GameCamera2D newCam = GameObject.Find(prevCameraName).transform.GetComponent<GameCamera2D>();
        Debug.Log("[RememberPlayerPosition] Restoring camera to: " + newCam.name);
        KickStarter.mainCamera.SetGameCamera(newCam);
        // The main camera jumps straight to the restored camera, then the fade-in ActionList
        // loaded from Resources runs.
        KickStarter.mainCamera.SnapToAttached();

        Debug.Log("[RememberPlayerPosition] Fading in camera and turning player...");
        ActionListAsset actionList = (ActionListAsset)Resources.Load("PlayerPositionRestorer/CameraFadeIn");
        actionList.Interact();
    }
    
    public void AllowOnStartActionsWhenGamePlayIsRestored() {
        // Outside the saved scene nothing starts, so the restore waits for a call made from that
        // scene.
        var sceneName = GlobalVariables.GetStringValue(262); if (SceneManager.GetActiveScene().name == sceneName) {
                Debug.Log("[RememberPlayerPosition] Starting 'Allow Player Teleport' coroutine ");
                StartCoroutine(AllowOnStartActions());
            }
        else {
            Debug.Log("[RememberPlayerPosition] Player location will be restored in the next scene: " + sceneName);
        }
    }

    IEnumerator AllowOnStartActions() {
        // Polls once per frame until the state handler reports that the game is paused or in
        // gameplay.
        while (!KickStarter.stateHandler.IsPaused() && !KickStarter.stateHandler.IsInGameplay()) {
           yield return null;
        }

        Debug.Log("[RememberPlayerPosition] OnStart cutscene ended. Re-enabling player: Teleport action");
        GlobalVariables.SetBooleanValue(74, false);
        ResetTeleportValues();
        ResetCameraToPrevious();
        Destroy(this.gameObject);
        yield return null;
    }
}
