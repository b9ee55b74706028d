using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helper: a fresh start of the game, as a new process would have it, with the stand-ins at
/// their defaults.
/// </summary>
public static class Run
{
	static Dictionary<FieldInfo, object> gameStatics;

	public static void Fresh(int seed = 1)
	{
		Player.Reset();
		Player.Echo = false;
		if (gameStatics == null)
		{
			gameStatics = typeof(GameController).Assembly.GetTypes()
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly)
				.ToDictionary(f => f, f => f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> pair in gameStatics) pair.Key.SetValue(null, pair.Value);
		UnityEngine.Random.InitState(seed);
		Screen.width = 1280;
		Screen.height = 720;
		AdMobClass.deviceOnline = true;
		AdUnity.videoLoaded = true;
		AndroidJavaObject.installedPackages.Clear();
		OnlineManager.scores.Clear();
		OnlineManager.achievements.Clear();
		Scenes.Install();
	}

	/// <summary>A fresh start with these saved ints, then the scene loaded as the player loads it and its first frame.</summary>
	public static void Start(string scene, params object[] prefs)
	{
		Fresh();
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		Player.LoadScene(scene);
		Player.RunFrame();
	}

	public static GameObject Find(string name) { return Player.Find(name); }
	public static void Tap(string name) { Program.Tap(Program.ScreenPointOf(name)); }
	public static void Wait(float seconds) { Player.RunSeconds(seconds); }
	public static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
	public static string Label(string name) { return Find(name).GetComponent<UILabel>().text; }

	/// <summary>Runs frames until the condition holds; false when it did not within the time.</summary>
	public static bool Until(System.Func<bool> condition, float maxSeconds)
	{
		for (float t = 0f; t < maxSeconds; t += Player.FrameStep)
		{
			if (condition()) return true;
			Player.RunFrame();
		}
		return condition();
	}

	/// <summary>GamePlay on the map with these waves ("sort:count:time", waves split by '|').</summary>
	public static void Play(int map, string waves = null)
	{
		Fresh();
		PlayerPrefs.SetInt("Map", map);
		Scenes.nextWaves = waves;
		Player.LoadScene("GamePlay");
		Player.RunFrame();
	}

	public static T Field<T>(object target, string field) { return (T)Inspector.Get(target, field); }

	public static bool Printed(string text) { return Player.Output.Any(l => l.Contains(text)); }
}
