using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reads the example's commands, turns each into frames of input for the engine stand-in, and prints what
/// the screen shows after it: objects shown (+), changed (~) or hidden (-), the camera's x and saved prefs.
/// </summary>
public static class Player
{
	static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
	static float cameraX;
	static Dictionary<string, int> prefs = new Dictionary<string, int>();

	/// <summary>Builds the scene and prints it; LoadLevel is followed into the next scene.</summary>
	public static void start(int scene, bool ngui)
	{
		Scenes.ngui = ngui;
		Engine.loadScene = Scenes.build;
		shown.Clear();
		prefs.Clear();
		cameraX = 0;
		Engine.load(scene);
		show();
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public static bool run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return !Engine.quit;
		Engine.output("> " + line.Trim());
		string argument = words.Length > 1 ? words[1].Trim() : "";
		int level = Engine.level;
		float number;
		bool numeric = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch (words[0])
		{
			case "wait" when numeric:
				for (int i = (int)Math.Round(number * 30); i > 0 && !Engine.quit; i--) Engine.step();
				break;
			case "tap":
				GameObject target = GameObject.Find(argument);
				Vector3 point = target && Camera.main ? Camera.main.WorldToScreenPoint(target.transform.position) : new Vector3(-1, -1, 0);
				if (point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height) return missing(argument);
				gesture(point, 0, 0);
				break;
			case "swipe" when numeric:
				gesture(new Vector3(Screen.width / 2, Screen.height / 2, 0), number, 2);
				break;
			case "drag" when numeric:
				gesture(new Vector3(Screen.width / 2, Screen.height / 2, 0), number, 30);
				break;
			case "move" when numeric && Camera.main:
				gesture(new Vector3(Camera.main.WorldToScreenPoint(new Vector3(number, 0, 0)).x, Screen.height / 2, 0), 0, 0);
				break;
			case "click":
				GameObject clicked = GameObject.Find(argument);
				if (!clicked) return missing(argument);
				Engine.step(click: clicked);
				settle(level);
				break;
			case "key" when argument == "escape":
				Engine.step(escapeDown: true);
				settle(level);
				break;
			case "press":
				if (!Engine.drewButton(argument)) return missing(argument);
				Engine.step(press: argument);
				settle(level);
				break;
			default:
				Engine.output("cannot read: " + line.Trim());
				return !Engine.quit;
		}
		show();
		return !Engine.quit;
	}

	static bool missing(string name)
	{
		Engine.output("not on screen: " + name);
		return !Engine.quit;
	}

	/// <summary>A finger down at start, moved dx pixels in the given number of frames, lifted, and a frame after.</summary>
	static void gesture(Vector3 start, float dx, int moves)
	{
		int level = Engine.level;
		Vector2 at = start;
		List<Touch> frames = new List<Touch> { new Touch { phase = TouchPhase.Began, position = at } };
		for (int i = 0; i < moves; i++)
		{
			at.x += dx / moves;
			frames.Add(new Touch { phase = TouchPhase.Moved, position = at, deltaPosition = new Vector2(dx / moves, 0) });
		}
		frames.Add(new Touch { phase = TouchPhase.Ended, position = at });
		foreach (Touch touch in frames)
		{
			if (Engine.quit || Engine.level != level) return;
			Engine.step(new[] { touch });
		}
		settle(level);
	}

	/// <summary>The frame after an input, unless it ended the game or loaded a scene.</summary>
	static void settle(int level)
	{
		if (!Engine.quit && Engine.level == level) Engine.step();
	}

	/// <summary>Runs the first frame of a scene just loaded, so its Start has run, then prints the changes.</summary>
	static void show()
	{
		if (Time.timeSinceLevelLoad == 0 && !Engine.quit) Engine.step();
		Dictionary<GameObject, string> now = new Dictionary<GameObject, string>();
		foreach (GameObject go in Engine.objects)
			if (go.activeInHierarchy) now[go] = describe(go);
		bool sameScene = shown.Keys.Any(go => go);
		foreach (KeyValuePair<GameObject, string> old in shown)
			if (sameScene && !now.ContainsKey(old.Key)) Engine.output("- " + old.Key.name);
		foreach (KeyValuePair<GameObject, string> item in now)
		{
			string before;
			if (!shown.TryGetValue(item.Key, out before)) Engine.output("+ " + item.Value);
			else if (before != item.Value) Engine.output("~ " + item.Value);
		}
		shown = now;
		if (Camera.main && Camera.main.transform.position.x != cameraX)
		{
			cameraX = Camera.main.transform.position.x;
			Engine.output(string.Format(CultureInfo.InvariantCulture, "camera x {0:0.00}", cameraX));
		}
		foreach (KeyValuePair<string, int> pref in PlayerPrefs.all)
		{
			int before;
			if (!prefs.TryGetValue(pref.Key, out before) || before != pref.Value) Engine.output("pref " + pref.Key + "=" + pref.Value);
		}
		prefs = PlayerPrefs.all.ToDictionary(p => p.Key, p => p.Value);
	}

	static string describe(GameObject go)
	{
		string text = go.name;
		TextMesh mesh = go.GetComponent<TextMesh>();
		UILabel label = go.GetComponent<UILabel>();
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		UISprite uisprite = go.GetComponent<UISprite>();
		if (mesh != null) text += " \"" + mesh.text + "\"";
		if (label != null) text += " \"" + label.text + "\"";
		if (sprite != null) text += " sprite " + (sprite.sprite == null ? "none" : sprite.sprite.name == "" ? "blank" : sprite.sprite.name);
		if (uisprite != null) text += " sprite " + uisprite.spriteName;
		if (go.GetComponent<BoxCollider2D>() != null) text += string.Format(CultureInfo.InvariantCulture, " at ({0:0.0}, {1:0.0})", go.transform.position.x, go.transform.position.y);
		return text;
	}
}
