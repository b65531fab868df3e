using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: starts the game at scene 0 and plays it from typed commands, as a player
/// (and, with menu, a designer in the editor) would.
/// </summary>
public static class Host {
	public const string Usage = "commands: click NAME | tap X Y | touch [X Y] | steer -1|0|1 | run N [SECONDS] | show | look NAME | menu NAME ITEM | quit";

	/// <summary>Loads scene 0 with the prefs of that file and plays until the game's first frame.</summary>
	public static void Boot(string prefsPath, DeviceType device) {
		Engine.Reset();
		SystemInfo.deviceType = device;
		PlayerPrefs.path = prefsPath;
		Scenes.Register();
		Engine.Load(0);
		// The registered scenes hand on to t1 by themselves; at most ten frames are tried, so Boot
		// still returns if t1 never comes. The frame after that plays t1's first frame.
		for (int i = 0; i < 10 && Engine.sceneName != "t1"; i++) Run(1);
		Run(1);
	}

	/// <summary>Plays one command; returns what it has to say.</summary>
	public static string Command(string line) {
		// Runs of spaces give no empty words, and a blank line gives no words at all, which
		// answers with the empty string.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.FirstOrDefault()) {
				case null: return "";
				case "click":
					GameObject target = Find(words[1]);
					if (target == null) return "no object named " + words[1];
					Engine.Click(target);
					// One frame is played so the click has taken effect before the next command.
					Run(1);
					return "";
				case "tap":
					Engine.Tap(new Vector2(Number(words[1]), Number(words[2])));
					Run(1);
					return "";
				case "touch":
					// Touch and steer only set input and play no frame, so they take effect on the
					// next run. With fewer than two numbers, null is passed.
					Engine.Touch(words.Length > 2 ? new Vector2(Number(words[1]), Number(words[2])) : (Vector2?) null);
					return "";
				case "steer":
					// Out-of-range values are clamped: "steer 5" steers as 1.
					Input.horizontal = Math.Clamp(Number(words[1]), -1, 1);
					return "";
				case "run":
					// Frames default to 0.02 s, so "run 50" plays one second.
					Run(int.Parse(words[1]), words.Length > 2 ? Number(words[2]) : 0.02f);
					return "";
				case "show": return Show();
				case "look":
					// Copies whose name carries "(Clone)" match too, and every match gets a line.
					var found = Engine.sceneObjects.Where(g => g.name == words[1] || g.name == words[1] + "(Clone)").ToList();
					return found.Any() ? string.Join("\n", found.Select(Look)) : "no object named " + words[1];
				case "menu":
					GameObject owner = Find(words[1]);
					if (owner == null) return "no object named " + words[1];
					// A menu item may hold spaces, so all words after the object name are joined
					// again to form it.
					return Menu(owner, string.Join(" ", words.Skip(2))) ? "" : "no menu item " + string.Join(" ", words.Skip(2));
				case "quit":
					Application.Quit();
					Run(1);
					return "";
			}
		} catch (TargetInvocationException e) {
			return "Error: " + e.InnerException.Message;
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) { }
		return Usage;
	}

	/// <summary>
	/// Invariant culture, so "0.5" reads the same whatever the machine's locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	/// <summary>Plays that many frames of that length in seconds.</summary>
	static void Run(int frames, float frameLength = 0.02f) {
		// The length stays set, and each later Run without one resets it to 0.02, so a click after
		// "run 5 0.1" plays at 0.02.
		Engine.frameLength = frameLength;
		// Stops early once the game has quit, as after "quit".
		for (int i = 0; i < frames && Engine.running; i++) {
			string before = Engine.sceneName;
			Engine.Frame();
			if (Engine.sceneName != before) Engine.onLog?.Invoke("-- scene " + Engine.sceneName + " --");
		}
	}

	/// <summary>The object of that name, an active one first.</summary>
	static GameObject Find(string name) => Engine.sceneObjects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

	/// <summary>Runs the context-menu item of a component on that object, as the editor does.</summary>
	public static bool Menu(GameObject owner, string item) {
		// Non-public instance methods count too; only the first matching method runs, and it is
		// invoked with no arguments.
		foreach (var component in owner.GetComponents<Component>())
			foreach (var method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (method.GetCustomAttributes<ContextMenu>().Any(m => m.menuItem == item)) {
					method.Invoke(component, null);
					return true;
				}
		return false;
	}

	/// <summary>State, world, coins, fuel, the car, what the screen shows, cameras, prefs and quality.</summary>
	public static string Show() {
		var text = new StringBuilder("scene " + Engine.sceneName);
		Game game = Game.instance;
		// Outside t1 there is no Game, and only the scene name is shown.
		if (game != null)
			text.Append($", state {game.currentState}, world {game.currentWorld}, coins {game.coinsCollected}, fuel {game.fuelLevel:0.0}/{game.fuelTank:0.0}, car at {game.Player.position}");
		var shown = Engine.sceneObjects.Where(g => g.activeInHierarchy).ToList();
		IEnumerable<T> All<T>() where T : Component => shown.SelectMany(g => g.GetComponents<T>());
		void List(string label, IEnumerable<string> items) {
			if (items.Any()) text.Append($"\n  {label}: " + string.Join(", ", items));
		}
		foreach (var t in All<GUIText>().Where(t => t.enabled && t.text != ""))
			text.Append($"\n  text {t.name} \"{t.text.Replace("\n", " ")}\" at {t.screenRect}");
		// A texture with alpha 0 is invisible and is left out.
		foreach (var t in All<GUITexture>().Where(t => t.enabled && t.texture != null && t.color.a > 0))
			text.Append($"\n  texture {t.texture.name} at {t.screenRect}");
		foreach (var m in All<TextMesh>().Where(m => m.text != ""))
			text.Append($"\n  3D text {m.name} \"{m.text.Replace("\n", " ")}\"");
		foreach (var (rect, image) in GUI.drawn)
			text.Append($"\n  drawn {image.name} at {rect}");
		text.Append("\n  cameras on: " + string.Join(", ", All<Camera>().Where(c => c.enabled).Select(c => c.name)));
		List("animations", All<Animation>().Where(a => a.playing != null).Select(a => a.name + " " + a.playing));
		List("sounds", All<AudioSource>().Where(a => a.isPlaying).Select(a => a.name + ":" + a.clip.name));
		// An effect is named with its parent, such as "car2 fire", since the cars' effects are
		// their children.
		List("effects", All<ParticleSystem>().Where(p => p.isPlaying).Select(p => (p.transform.parent ?? p.transform).name + " " + p.name));
		// There is no garage line while no car model is shown.
		if (game != null && game.CarChooserScript.CurrentCarModel != null) {
			var model = game.CarChooserScript.CurrentCarModel.GetComponent<CarModel>();
			text.Append($"\n  garage car {game.CarChooserScript.currentCar} in {model.allRenderer[0].material.name}, unlocked {game.CarChooserScript.isUnlocked()}");
		}
		text.Append("\n  prefs: " + string.Join(" ", PlayerPrefs.all.Select(p => p.Key + "=" + p.Value)));
		text.Append($"\n  quality {QualitySettings.GetQualityLevel()} ({QualitySettings.names[QualitySettings.GetQualityLevel()]})");
		return text.ToString();
	}

	/// <summary>Whether the object is active, where it stands and how it turns, its renderer and its body's velocity.</summary>
	static string Look(GameObject g) {
		string line = $"{g.name}: {(g.activeInHierarchy ? "active" : "inactive")}, at {g.transform.position}, rotation {g.transform.rotation.eulerAngles}";
		Renderer renderer = g.GetComponent<Renderer>();
		if (renderer != null) line += $", renderer {(renderer.enabled ? "on" : "off")} in {renderer.material.name}";
		if (g.rigidbody != null) line += $", velocity {g.rigidbody.velocity}";
		return line;
	}
}
