// Stand-in for the Unity engine's services (PlayerPrefs, QualitySettings, Application,
// SystemInfo, Screen, Input, Debug, Time, GUI) and its script attributes. Not Unity itself: each
// keeps plain state that the host in Engine.cs sets or reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public enum DeviceType { Unknown, Handheld, Console, Desktop }
public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class ContextMenu : Attribute {
	public readonly string menuItem;
	public ContextMenu(string itemName) { menuItem = itemName; }
}

/// <summary>The host's edit-mode frames reach only behaviours that carry this.</summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class ExecuteInEditMode : Attribute { }

public sealed class WaitForSeconds {
	public readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

/// <summary>Ints kept in memory; Save writes them to the file at path, which the next start reads.</summary>
public static class PlayerPrefs {
	static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
	static string file;
	public static string path {
		get => file;
		set {
			file = value;
			ints.Clear();
			if (File.Exists(value))
				foreach (var line in File.ReadAllLines(value).Select(l => l.Split('=')).Where(p => p.Length == 2))
					ints[line[0]] = int.Parse(line[1]);
		}
	}
	public static IEnumerable<KeyValuePair<string, int>> all => ints;
	public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
	public static void SetInt(string key, int value) => ints[key] = value;
	public static void Save() {
		if (file != null) File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
	}
	public static void DeleteAll() => ints.Clear();
}

public static class QualitySettings {
	public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
	static int level = 3;
	public static int GetQualityLevel() => level;
	public static void SetQualityLevel(int index) => level = Math.Clamp(index, 0, names.Length - 1);
	public static void IncreaseLevel(bool applyExpensiveChanges = false) => SetQualityLevel(level + 1);
	public static void DecreaseLevel(bool applyExpensiveChanges = false) => SetQualityLevel(level - 1);
}

public static class Application {
	/// <summary>False while the host builds a scene, as in the editor before play.</summary>
	public static bool isPlaying { get; internal set; }
	public static bool isEditor => !isPlaying;
	public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	public static void LoadLevel(int index) => Engine.pendingLevel = index;
	public static void LoadLevel(string name) => Engine.pendingLevel = name;
	public static void Quit() => Engine.quitting = true;
}

public static class SystemInfo {
	public static DeviceType deviceType = DeviceType.Desktop;
	public static string deviceModel = "Stand-in device";
}

public static class Screen {
	public const int width = 800, height = 480;
}

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	/// <summary>The Horizontal axis, as the host sets it.</summary>
	public static float horizontal;
	internal static bool mouseDown;
	public static Vector3 mousePosition { get; internal set; }
	public static Touch[] touches { get; internal set; } = new Touch[0];
	public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
	public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
}

public static class Debug {
	public static bool isDebugBuild = true;
	public static void Log(object message) => Engine.Write(message + "");
	public static void LogError(object message) => Engine.Write("Error: " + message);
	/// <summary>Draws nothing: the stand-in has no renderer.</summary>
	public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}

public static class Time {
	public static float timeScale = 1;
	public static float time => (float) Engine.now;
	public static float fixedTime => time;
	public static float deltaTime => Engine.frameLength;
}

public static class GUI {
	/// <summary>What OnGUI drew this frame.</summary>
	public static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();
	public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));
}
}
