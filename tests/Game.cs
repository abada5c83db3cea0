using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the player in process on typed commands, through the levels as the start builds them,
/// from a PlayerPrefs file that holds the given keys.
/// </summary>
public class Game {
	public string Output;
	public Dictionary<string, string> Prefs = new Dictionary<string, string>();
	string file = Path.GetTempFileName();

	public Game(params object[] prefs) {
		var lines = new List<string>();
		for (int i = 0; i < prefs.Length; i += 2)
			lines.Add(prefs[i] + "\t" + (prefs[i + 1] is int ? "int" : prefs[i + 1] is float ? "float" : "string") + "\t" + prefs[i + 1]);
		File.WriteAllLines(file, lines);
	}

	/// <summary>
	/// Starts the player, types the commands and reads the PlayerPrefs file it leaves.
	/// </summary>
	public Game Run(string commands, bool demo = false, bool iPad = false) {
		Levels.Demo = demo;
		Levels.IPad = iPad;
		Levels.Register();
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try {
			Player.Start(file);
			Player.Run(new StringReader(commands));
		} finally {
			Console.SetOut(console);
		}
		Output = output.ToString();
		Prefs = File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[2]);
		return this;
	}

	public string Pref(string key) { string v; return Prefs.TryGetValue(key, out v) ? v : null; }

	/// <summary>
	/// The output that came after the echo of the given command.
	/// </summary>
	public string After(string command) {
		int i = Output.LastIndexOf("> " + command + "\n");
		return i < 0 ? "" : Output.Substring(i);
	}

	/// <summary>
	/// The lines of the output holding every given part.
	/// </summary>
	public string[] Lines(params string[] parts) {
		return Output.Split('\n').Where(l => parts.All(l.Contains)).ToArray();
	}
}
