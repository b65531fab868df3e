using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's game, started from its scene 0 and played by commands, as a player would.</summary>
static class Session {
	/// <summary>Starts with these saved prefs ("points=40 unlocked=1") and stops at the menu of "t1".</summary>
	public static void Boot(string savedPrefs = "", DeviceType device = DeviceType.Desktop) {
		string prefs = Path.Combine(Path.GetTempPath(), "drive-tests-" + Environment.ProcessId + ".prefs");
		File.WriteAllText(prefs, savedPrefs.Replace(' ', '\n'));
		TotalPoints.shouldIUpdate = true;
		UnityEngine.Random.seed = 7;
		Host.Boot(prefs, device);
	}

	/// <summary>Boots as Boot does; returns what the screen showed in the splash scene.</summary>
	public static string BootShowingSplash(string savedPrefs = "", DeviceType device = DeviceType.Desktop) {
		string splash = null;
		Engine.onRendered = () => { if (Engine.sceneName == "Splash") splash = Host.Show(); };
		try {
			Boot(savedPrefs, device);
		} finally {
			Engine.onRendered = null;
		}
		return splash;
	}

	public static void Do(params string[] commands) {
		foreach (var command in commands) Assert.Equal("", Host.Command(command));
	}

	public static GameObject Find(string name) => Engine.sceneObjects.First(g => g.name == name);
	public static T Find<T>(string name) where T : Component => Find(name).GetComponent<T>();
	public static Game Game => global::Game.instance;
	public static Vector3 Car => Game.Player.position;
	/// <summary>The chosen car's model, which the run drives.</summary>
	public static CarModel CarModel => Game.CarChooserScript.CurrentCarModel.GetComponent<CarModel>();
	public static bool Logged(string text) => Engine.log.Any(line => line.Contains(text));
	public static WorldManager Worlds => Find<WorldManager>("WorldManager");

	/// <summary>Lays tile k at the road's end with the designer's world decider, which then moves on to tile 5.</summary>
	public static GameObject Lay(int k) {
		Worlds.worldDeciderEnabled = true;
		Worlds.worldDecider = Enumerable.Range(0, 7).Select(i => i == k).ToArray();
		Worlds.addNewWorld();
		Worlds.worldDecider = Enumerable.Range(0, 7).Select(i => i == 5).ToArray();
		return Worlds.worlds[k];
	}

	/// <summary>Starts a run with car 0 and steers it into the barrier on the starter tile.</summary>
	public static void Crash() {
		Do("click Play", "click StartGame", "run 150", "steer 1", "run 15", "steer 0", "run 70");
		Assert.Equal(PlayState.Crashed, Game.currentState);
	}

	/// <summary>Runs frames until it is reached.</summary>
	public static void Until(Func<bool> reached) {
		for (int i = 0; i < 2000 && !reached(); i++) Do("run 1");
		Assert.True(reached());
	}

	/// <summary>Starts a run with car 0 and a tank that lasts.</summary>
	public static void Drive() {
		Do("click Play", "click StartGame", "run 1");
		Game.fuelLevel = 100;
	}
}
