using System;
using System.Linq;
using UnityEngine;

// The start: loads scene 0 (the argument Handheld plays on a handheld device), shows the splash
// and the menu, then plays the commands typed on standard input, one a line.
Engine.onLog = Console.WriteLine;
Engine.onRendered = () => { if (Engine.sceneName == "Splash") Console.WriteLine(Host.Show()); };
Host.Boot(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "player.prefs", args.Contains("Handheld") ? DeviceType.Handheld : DeviceType.Desktop);
Console.WriteLine(Host.Show());
Console.WriteLine(Host.Usage);
string line;
while (Engine.running && (line = Console.ReadLine()) != null) {
	string said = Host.Command(line);
	if (said != "") Console.WriteLine(said);
}
