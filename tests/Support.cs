using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new run of the game: no objects, no variables, no saved prefs.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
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
}
