/*
 * Each time this is enabled under direct movement, runs ForceJoypadControlActionList; under any
 * other movement method it does nothing.
 */
using UnityEngine;

public class PauseForceJoypadControl : MonoBehaviour
{
	public AC.ActionListAsset ForceJoypadControlActionList;

    public void OnEnable()
    {
        if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct)
        {
            ForceJoypadControlActionList.Interact();
        }
    }
}
