// One game per test, as the start runs it: the scene of example/, its own PlayerPrefs file, the log captured.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	public readonly string Prefs = Path.GetTempFileName();
	public readonly List<string> Log = new List<string>();

	// help: false marks the first-run help as done (a "Help" key), as every start after the first.
	public Play(bool help = false)
	{
		File.Delete(Prefs);
		PlayerPrefs.Path = Prefs;
		if (!help) PlayerPrefs.SetInt("Help", 1);
		Start();
	}

	// Loads the scene anew on the same save, as the next start of the program.
	public void Start()
	{
		Host.Output = Log.Add;
		GameScene.Start();
		Commands.Frames(1);
	}

	public void Run(params string[] lines)
	{
		foreach (string line in lines) Commands.Run(line);
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static createSheep Sheep { get { return Get<createSheep>("gameManager"); } }
	public static gameManager Game { get { return Get<gameManager>("gameManager"); } }

	// Opens a menu by its button and lets the rows fill and update.
	public static void Open(string button)
	{
		Commands.Run("press Canvas/" + button + " OnClick");
		Commands.Frames(2);
	}

	public static BuildListNode Row(string menu, int i)
	{
		return Commands.Resolve("MenuCreateObj/" + menu + "(Clone)/" + i).GetComponent<BuildListNode>();
	}

	public static string Text(string name)
	{
		return Get<UnityEngine.UI.Text>(name).text;
	}

	public void Dispose()
	{
		File.Delete(Prefs);
	}
}
