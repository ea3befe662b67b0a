/*
 * Runs each test as a new game: start resets the static engine and the pause flag, routes engine
 * output into a list, writes the given prefs and only then starts a scene through Player. run
 * feeds commands one by one, and the helpers read texts, object presence, prefs and printed lines.
 * Because engine and prefs state is static, the assembly turns off parallel test runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the example: empty prefs, a fresh engine, then one scene and its commands.
/// </summary>
public abstract class SceneTest
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts with an empty list.
	/// </summary>
	protected readonly List<string> output = new List<string>();

	protected void start(int scene, bool ngui = false, params (string key, int value)[] prefs)
	{
		Engine.reset();
		Utility.gamepaused = false;
		for (int i = 0; i < 3; i++) LoadLevelSelect.SwipeRight();
		Engine.output = output.Add;
		// Prefs are written before the scene starts so its startup code reads them, and a later
		// duplicate key overwrites an earlier one.
		foreach (var pref in prefs) PlayerPrefs.SetInt(pref.key, pref.value);
		Player.start(scene, ngui);
	}

	protected void run(params string[] commands)
	{
		foreach (string command in commands) Player.run(command);
	}

	protected static string text(string name)
	{
		GameObject go = GameObject.Find(name);
		TextMesh mesh = go.GetComponent<TextMesh>();
		// Reads a TextMesh, and otherwise falls back to an NGUI label.
		return mesh != null ? mesh.text : go.GetComponent<UILabel>().text;
	}

	protected static bool shown(string name) { return GameObject.Find(name) != null; }

	/// <summary>
	/// -1 stands for a key never written, which tests use to assert that nothing was saved.
	/// </summary>
	protected static int pref(string key) { return PlayerPrefs.GetInt(key, -1); }

	protected bool printed(string fragment) { return output.Any(line => line.Contains(fragment)); }
}
