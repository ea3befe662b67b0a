using System;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project example -- [--ngui] SCENE, then one command a line on standard input.
/// Prefs are kept in playerprefs.txt in the working folder.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		bool ngui = Array.IndexOf(args, "--ngui") >= 0;
		int scene;
		if (!int.TryParse(Array.Find(args, a => a != "--ngui"), out scene) || scene < 0 || scene > 5)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- [--ngui] SCENE (0-5)");
			return 2;
		}
		Engine.output = Console.WriteLine;
		PlayerPrefs.file = "playerprefs.txt";
		Player.start(scene, ngui);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Player.run(line);
		return 0;
	}
}
