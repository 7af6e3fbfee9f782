/*
 * Each frame, switches input mode by running an action list asset when the other device is used:
 * mouse movement in keyboard-or-controller mode, or Rewired cursor and button input in mouse mode.
 */
using UnityEngine;
using AC;


public class HotswapInputMethod : MonoBehaviour
{
	public ActionListAsset EnableJoystick;
	public ActionListAsset EnableMouse;
	
	private Rewired.Player rewiredPlayer = null;
	
	// Update is called once per frame
	void Update()
	{
		CheckForInputChange();
	}
	
	void Start()
		{
		// Caches Rewired player 0, which CheckForInputChange reads every frame.
		rewiredPlayer = Rewired.ReInput.players.GetPlayer(0);
	}
	
	void OnAwake()
	{
		rewiredPlayer = Rewired.ReInput.players.GetPlayer(0);
	}
	
	private void CheckForInputChange()
	{
		if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
		{
			if (Input.GetAxis("MouseAxis1") != 0)
			{
				EnableMouse.Interact();
			}
		}
		else if (KickStarter.settingsManager.inputMethod == InputMethod.MouseAndKeyboard) 
		{
			// Only a rightward axis of at least 0.5 counts, so -0.8 is ignored; pressing any of
			// the four buttons this frame also triggers the switch.
			if ((rewiredPlayer.GetAxis("Cursor Horizontal") >= 0.5f) || (rewiredPlayer.GetButtonDown("InteractionA") || rewiredPlayer.GetButtonDown("InteractionB") || rewiredPlayer.GetButtonDown("Inventory") || rewiredPlayer.GetButtonDown("Journal") ))
			{
				EnableJoystick.Interact();
			}
		}
	}
}
