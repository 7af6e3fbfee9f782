using System;
using System.IO;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>An action that counts its runs and then calls onRun, when set.</summary>
public class CountingAction : AC.Action
{
	public int count;
	public System.Action onRun;
	public override float Run() { count++; onRun?.Invoke(); return 0f; }
}

/// <summary>Each test starts a new run of the game: no objects, no variables, no saved prefs.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".json");
		File.Delete(PlayerPrefs.FilePath);
		EngineHost.Reset();
	}

	/// <summary>A new object holding T, optionally under a parent.</summary>
	protected static T Make<T>(string name, GameObject parent = null) where T : Component
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>A DialogueOption object whose first action speaks text, with a translation into language 1.</summary>
	protected static DialogueOption Line(string name, string text, int lineID = -1, string translation = null)
	{
		var option = Make<DialogueOption>(name);
		option.actions.Add(new ActionSpeech { messageText = text, lineID = lineID });
		if (translation != null) KickStarter.runtimeLanguages.AddTranslation(lineID, 1, translation);
		return option;
	}

	/// <summary>A UI Text label named name.</summary>
	protected static Text Label(string name, GameObject parent = null) { return Make<Text>(name, parent); }
}
