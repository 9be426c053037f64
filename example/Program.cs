// The start: does Unity's part. Builds the scene (GameScene), loads it and runs typed commands from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// PlayerPrefs file: --prefs FILE, else the SHEEP_PREFS environment variable, else playerprefs.txt here.
		string prefs = Environment.GetEnvironmentVariable("SHEEP_PREFS") ?? "playerprefs.txt";
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--prefs") prefs = args[i + 1];
		}
		PlayerPrefs.Path = prefs;
		// A line printed again at once (a log in Update) is shown once.
		string last = null;
		Host.Output = s => { if (s != last) Console.WriteLine(s); last = s; };
		GameScene.Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit") break;
			try {
				Commands.Run(line);
			} catch (Exception e) {
				Console.WriteLine("! " + e.Message);
			}
		}
		Host.Quit();
	}
}
