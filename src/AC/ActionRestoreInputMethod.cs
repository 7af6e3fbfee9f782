/*
 * Custom action that reads the input and movement overrides saved by ActionChangeInputMethod from
 * PlayerPrefs, applies them to the settings manager and logs the pair.
 */
using UnityEngine;

namespace AC
{
	[System.Serializable]
	public class ActionRestoreInputMethod : Action
	{

		public ActionRestoreInputMethod ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Custom;
			title = "Restore Input Method";
			description = "Restore preferred Input Method: Joy or Mouse";
		}
		
		
		public override float Run ()
		{		

			string movementMethod = PlayerPrefs.GetString("movementMethodOverride");
			string inputMethod = PlayerPrefs.GetString("inputMethodOverride");
			
			// Stored strings that match no branch below leave that setting unchanged, so the two
			// values are applied independently of each other.
			if (movementMethod != null && inputMethod != null)
			{
				if (inputMethod == "joystick")
				{
					KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
				}
				else if (inputMethod == "mouse")
				{
					KickStarter.settingsManager.inputMethod = InputMethod.MouseAndKeyboard;
				}

				// Movement is applied here, although ActionChangeInputMethod only saves this value
				// and sets the input method.
				if (movementMethod == "direct")
				{
					KickStarter.settingsManager.movementMethod = MovementMethod.Direct;
				}
				else if (movementMethod == "straightToCursor")
				{
					KickStarter.settingsManager.movementMethod = MovementMethod.StraightToCursor;
				}
				
				Debug.Log("Restored input method: " + inputMethod + " / " + movementMethod);
			}
				
			isRunning = false;
			return 0f;
		}
		
		
		/// <summary>
		/// Skipping applies the same restore as running.
		/// </summary>
		public override void Skip ()
		{
			Run();
		}
	}
}
