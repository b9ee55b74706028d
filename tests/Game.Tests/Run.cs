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
	public static T Field<T>(object target, string field) { return (T)Inspector.Get(target, field); }

	public static bool Printed(string text) { return Player.Output.Any(l => l.Contains(text)); }
}
