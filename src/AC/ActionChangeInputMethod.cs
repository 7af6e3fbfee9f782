/*
 * Custom action that sets the input method from a string and saves matching input and movement
 * overrides in PlayerPrefs for ActionRestoreInputMethod to read back.
 */
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public class ActionChangeInputMethod : Action
	{
		public string inputMethod;

		public ActionChangeInputMethod ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Custom;
			title = "Change Input Method";
			description = "Change between Joy or Mouse";
		}
		
		
		public override float Run ()
		{			
			string movementMethod = string.Empty;
			
			// Only the exact lowercase strings "joystick" and "mouse" change the setting; any
			// other value leaves it as it was and saves an empty movement override.
			if (inputMethod == "joystick")
			{
				KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
				movementMethod = "direct";
			}
			else if (inputMethod == "mouse")
			{
				KickStarter.settingsManager.inputMethod = InputMethod.MouseAndKeyboard;
				movementMethod = "straightToCursor";
			}
			
			PlayerPrefs.SetString("movementMethodOverride", movementMethod);
			PlayerPrefs.SetString("inputMethodOverride", inputMethod);

			PlayerPrefs.Save();

			isRunning = false;
			return 0f;
		}
		
		
		/// <summary>
		/// Skipping makes the same instant change as running.
		/// </summary>
		public override void Skip ()
		{
			Run();
		}
	}
}
