// The start: plays the host's part for the boot scene. It builds the scene as the game holds it, runs
// frames until the scene changes, then prints the active scene, the input and movement methods and the
// subtitle factor. Usage: dotnet run --project example [steam|gog]
using System;
using AC;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		string market = args.Length > 0 ? args[0].ToLowerInvariant() : "";

		ActionListAsset restore = ScriptableObject.CreateInstance<ActionListAsset>();
		restore.actions.Add(new ActionRestoreInputMethod());
		Resources.Register("InputRestore/Input_RestorePreferredMethod", restore);

		// The achievement objects live under PlatformConnector, so they outlast the boot scene with it.
		PlatformConnector connector = new GameObject("PlatformConnector").AddComponent<PlatformConnector>();
		var steam = new GameObject("SteamAchievementManager");
		steam.transform.SetParent(connector.transform, false);
		steam.AddComponent<SteamStatsAndAchievements>();
		steam.SetActive(false);
		var gogConnector = new GameObject("GOGConnector");
		gogConnector.transform.SetParent(connector.transform, false);
		gogConnector.AddComponent<StatsAndAchievements>();
		gogConnector.SetActive(false);
		var gogAchievements = new GameObject("GOGAchievementManager");
		gogAchievements.transform.SetParent(connector.transform, false);
		gogAchievements.AddComponent<AchievementsDelegateGOG>();
		new GameObject("MusicEngine").AddComponent<AudioSource>();

		connector.marketPlace = market == "steam" ? PlatformConnector.MarketPlace.Steam
			: market == "gog" ? PlatformConnector.MarketPlace.GOG : PlatformConnector.MarketPlace.None;
		connector.steamConnector = steam;
		connector.gogConnector = gogConnector;

		string boot = SceneManager.GetActiveScene().name;
		for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().name == boot; frame++)
			EngineHost.Step();

		Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
		Console.WriteLine("Input method: " + KickStarter.settingsManager.inputMethod);
		Console.WriteLine("Movement method: " + KickStarter.settingsManager.movementMethod);
		Console.WriteLine("Subtitle factor: " + KickStarter.speechManager.screenTimeFactor);
	}
}
