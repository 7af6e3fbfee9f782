/*
 * Places a smuggler relative to the player. SetPosition copies the main camera's position onto a
 * separate camera and finds the player's viewport position. If the player is at or right of 45
 * percent across, it moves the "SmugglerMarker" object left by that overshoot and runs the walk
 * cutscene. Otherwise it places the smuggler at the viewport offsets and sets global boolean 115.
 */
using UnityEngine;
using AC;

public class Smuggler : MonoBehaviour
{
    public float currentXOffset;
    public float currentYOffset;
    public GameObject smugglerCamera;
    public GameObject smugglerMarker;
    public ActionListAsset walkCutscene;

    private void SetPosition()
    {
        smugglerMarker = GameObject.Find("SmugglerMarker");
        Vector3 playerPosition = GameObject.Find("The Player (Nathan)").transform.position;

        GameObject mainCamera = GameObject.Find("Main Camera");
        smugglerCamera.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z);

        Camera shadowCamera = smugglerCamera.GetComponent<Camera>();
        Vector3 screenPoint = shadowCamera.WorldToViewportPoint(playerPosition);
        if (screenPoint.x >= 0.45f)
        {
            // Example: viewport x 0.55 gives an offset of 0.10, which is divided by
            // PixelTools.PIXEL_SIZE before being subtracted from the player's x.
            float xOffset = screenPoint.x - 0.45f;
            Vector3 markerPosition = new Vector3(playerPosition.x - (xOffset / PixelTools.PIXEL_SIZE), playerPosition.y, playerPosition.z);
            smugglerMarker.transform.position = markerPosition;
            walkCutscene.Interact();
        }
        else
        {
            SmugglerAppear();
            GlobalVariables.SetBooleanValue(115, true);
        }
    }

    private void SmugglerAppear()
    {
        // The z of 500 is the distance in front of the main camera at which the viewport point
        // becomes a world position.
        Vector3 spawnScreenPosition = Camera.main.ViewportToWorldPoint(new Vector3(currentXOffset, currentYOffset, 500.0f));
        this.transform.position = spawnScreenPosition;
        GlobalVariables.SetBooleanValue(101, false);
    }
}
