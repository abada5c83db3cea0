/*
 * The start: registers the three levels, loads level 0 and runs the player on the commands typed
 * on standard input. `--demo` starts the lite build (LoadingTextss.DEMO set), `--ipad` the iPad
 * build (Platform.iPad set).
 */
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		Levels.Demo = args.Contains("--demo");
		Levels.IPad = args.Contains("--ipad");
		Levels.Register();
		Player.Start();
		Player.Run(Console.In);
	}
}
