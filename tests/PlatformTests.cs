using AC;
using UnityEngine;
using Xunit;

public class PlatformTests : EngineTest
{
	[Fact]
	public void ChangeInputMethodToJoystickIsSavedForTheNextRun()
	{
		ActionListAsset list = ScriptableObject.CreateInstance<ActionListAsset>();
		list.actions.Add(new ActionChangeInputMethod { inputMethod = "joystick" });
		list.Interact();

		Assert.Equal(InputMethod.KeyboardOrController, KickStarter.settingsManager.inputMethod);
		EngineHost.Reset();
		Assert.Equal("joystick", PlayerPrefs.GetString("inputMethodOverride"));
		Assert.Equal("direct", PlayerPrefs.GetString("movementMethodOverride"));
	}
}
