// Stand-in for the Unity engine's player loop: the scene's objects, messages sent by name, one frame at a
// time with that frame's input, Invoke timers, 2D triggers, raycasts, Destroy and LoadLevel at the end of
// a frame. The example builds the scenes and drives the frames; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances the clock by exactly 1/30 s, unlike Unity, where frame time varies
		/// with the device.
		/// </summary>
		public const float frameTime = 1f / 30f;
		internal const int seed = 7;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Tuple<double, MonoBehaviour, string>> invokes = new List<Tuple<double, MonoBehaviour, string>>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Action> nextFrame = new List<Action>();
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		static List<string> drawing = new List<string>();
		static List<string> drawn = new List<string>();
		static bool building;

		internal static int frame;
		internal static int levelFrame;
		internal static int pendingLevel = -1;
		internal static Touch[] touches = new Touch[0];
		internal static bool escape;
		static string pressed;

		/// <summary>Builds scene n, as Unity loads it.</summary>
		public static Action<int> loadScene;
		/// <summary>Where engine events are printed.</summary>
		public static Action<string> output = s => { };
		public static int level { get; private set; } = -1;
		public static bool quit { get; internal set; }
		public static IList<GameObject> objects { get { return scene.ToArray(); } }

		/// <summary>A new run: the last scene is unloaded (OnDisable, then OnDestroy to all), prefs emptied, the clock and Random restarted.</summary>
		public static void reset()
		{
			unload();
			nextFrame.Clear();
			frame = levelFrame = 0;
			pendingLevel = level = -1;
			quit = false;
			PlayerPrefs.file = null;
			// Random restarts from a fixed seed on each reset, so runs repeat; Unity seeds it
			// differently on each start.
			Random.generator = new System.Random(seed);
			Screen.width = 960;
			// The screen is fixed at 960 by 640, unlike Unity, where Screen reports the real
			// display.
			Screen.height = 640;
			OnePF.OpenIAB.reset();
			Soomla.Profile.SoomlaProfile.reset();
			AdColony.reset();
		}

		/// <summary>Unloads the scene (OnDisable, then OnDestroy to all) and builds scene n; its OnEnables follow the build.</summary>
		public static void load(int n)
		{
			unload();
			level = n;
			levelFrame = frame;
			print("scene " + n + " loaded");
			building = true;
			try { loadScene(n); }
			finally { building = false; }
			foreach (GameObject go in scene.ToArray())
				if (go.activeInHierarchy) foreach (MonoBehaviour b in behaviours(go)) enable(b);
		}

		/// <summary>Every object unloaded (OnDisable, then OnDestroy to all), with its timers, triggers and GUI.</summary>
		static void unload()
		{
			foreach (GameObject go in scene.ToArray()) destroyNow(go);
			invokes.Clear();
			doomed.Clear();
			touching.Clear();
			drawn.Clear();
		}

		/// <summary>One frame: Start, physics and triggers, Update, the NGUI click, Invokes, OnGUI, end of frame.</summary>
		public static void step(Touch[] frameTouches = null, bool escapeDown = false, GameObject click = null, string press = null)
		{
			// No Awake, FixedUpdate or LateUpdate is ever sent, unlike Unity's player loop, which
			// calls each of them.
			frame++;
			touches = frameTouches ?? new Touch[0];
			escape = escapeDown;
			pressed = press;
			foreach (Action later in nextFrame.ToArray()) later();
			nextFrame.Clear();
			foreach (MonoBehaviour b in live())
				if (!b.started) { b.started = true; send(b, "Start"); }
			physics();
			foreach (MonoBehaviour b in live())
				if (b.started && b.gameObject.activeInHierarchy) send(b, "Update");
			if (click) foreach (MonoBehaviour b in behaviours(click)) send(b, "OnClick");
			foreach (var call in invokes.ToArray())
				if (call.Item1 <= frame * frameTime + 1e-4)
				{
					invokes.Remove(call);
					if (call.Item2) send(call.Item2, call.Item3);
				}
			drawing = new List<string>();
			// OnGUI is sent once a frame, unlike Unity, which calls it for each GUI event, at
			// least one layout and one repaint a frame.
			foreach (MonoBehaviour b in live())
				if (b.gameObject.activeInHierarchy) send(b, "OnGUI");
			if (!drawing.SequenceEqual(drawn))
			{
				if (drawing.Count == 0) print("GUI cleared");
				foreach (string item in drawing) print("GUI " + item);
			}
			drawn = drawing;
			foreach (Object o in doomed.ToArray()) destroyNow(o as GameObject);
			doomed.Clear();
			touches = new Touch[0];
			escape = false;
			if (pendingLevel >= 0)
			{
				int n = pendingLevel;
				pendingLevel = -1;
				load(n);
			}
		}

		/// <summary>True when the last frame's OnGUI drew a button with this label.</summary>
		public static bool drewButton(string label) { return drawn.Contains("button [" + label + "]"); }

		internal static void print(string message)
		{
			output(string.Format(CultureInfo.InvariantCulture, "[{0:0.00}] {1}", Time.timeSinceLevelLoad, message));
		}

		internal static void register(GameObject go) { scene.Add(go); }

		/// <summary>Takes an object out of the scene so it serves only as a prefab to Instantiate.</summary>
		public static GameObject prefab(GameObject go)
		{
			scene.Remove(go);
			return go;
		}

		internal static void added(Component c)
		{
			if (!building && c is MonoBehaviour b && c.gameObject.activeInHierarchy) enable(b);
		}

		internal static GameObject find(string name)
		{
			return scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		internal static Camera mainCamera()
		{
			return scene.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
				.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		}

		internal static void setActive(GameObject go, bool value)
		{
			bool was = go.activeInHierarchy;
			go.activeSelfValue = value;
			if (building || was == go.activeInHierarchy) return;
			changed(go, value);
		}

		static void changed(GameObject go, bool active)
		{
			foreach (MonoBehaviour b in behaviours(go))
				if (active) enable(b); else disable(b);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) changed(child.gameObject, active);
		}

		internal static void destroy(Object o)
		{
			if (!doomed.Contains(o)) doomed.Add(o);
		}

		static void destroyNow(GameObject go)
		{
			if (!go) return;
			if (go.activeInHierarchy) changed(go, false);
			foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
			foreach (MonoBehaviour b in behaviours(go)) send(b, "OnDestroy");
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			scene.Remove(go);
		}

		internal static GameObject instantiate(GameObject original, Vector3 position)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.activeSelfValue = original.activeSelfValue;
			copy.transform.position = position;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component made = c.copyTo(copy);
				if (made is MonoBehaviour b) b.started = b.enabledSent = false;
				copy.components.Add(made);
			}
			if (!building && copy.activeInHierarchy) foreach (MonoBehaviour b in behaviours(copy)) enable(b);
			print("instantiate " + copy.name + " at " + position);
			return copy;
		}

		internal static void invoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(Tuple.Create(frame * frameTime + (double)delay, target, method));
		}

		internal static void later(Action action) { nextFrame.Add(action); }

		internal static void draw(string item) { drawing.Add(item); }

		internal static bool press(string label)
		{
			if (pressed != label) return false;
			pressed = null;
			return true;
		}

		/// <summary>The nearest active BoxCollider under the ray's point, in front of it.</summary>
		internal static Collider raycast(Ray ray)
		{
			BoxCollider nearest = null;
			foreach (GameObject go in scene.Where(g => g.activeInHierarchy))
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				Vector3 p = go.transform.position;
				if (box == null || Math.Abs(p.x - ray.origin.x) > box.size.x / 2 || Math.Abs(p.y - ray.origin.y) > box.size.y / 2
					|| p.z + box.size.z / 2 < ray.origin.z) continue;
				if (nearest == null || p.z < nearest.transform.position.z) nearest = box;
			}
			return nearest;
		}

		static void physics()
		{
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			foreach (GameObject go in scene.Where(g => g.activeInHierarchy).ToArray())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null)
				{
					// Bodies move only by their velocity, with no gravity and no collision
					// response, unlike a dynamic Rigidbody2D in Unity.
					go.transform.position.x += body.velocity.x * frameTime;
					go.transform.position.y += body.velocity.y * frameTime;
				}
				BoxCollider2D box = go.GetComponent<BoxCollider2D>();
				if (box != null) boxes.Add(box);
			}
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			List<Tuple<Collider2D, Collider2D>> entered = new List<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					bool moving = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
					if (!moving || Math.Abs(pa.x - pb.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(pa.y - pb.y) >= (a.size.y + b.size.y) / 2) continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create<Collider2D, Collider2D>(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			touching = now;
			foreach (var pair in entered)
			{
				if (!pair.Item1 || !pair.Item2) continue;
				// Any overlap where one side has a Rigidbody2D sends OnTriggerEnter2D, and no
				// OnTriggerStay2D or OnTriggerExit2D follows; Unity sends trigger messages only
				// when a collider is a trigger, otherwise OnCollisionEnter2D, plus the stay and
				// exit messages.
				foreach (MonoBehaviour b in behaviours(pair.Item1.gameObject)) send(b, "OnTriggerEnter2D", pair.Item2);
				foreach (MonoBehaviour b in behaviours(pair.Item2.gameObject)) send(b, "OnTriggerEnter2D", pair.Item1);
			}
		}

		static MonoBehaviour[] behaviours(GameObject go)
		{
			return go.components.OfType<MonoBehaviour>().ToArray();
		}

		/// <summary>Behaviours of the scene's active objects, in the order they were made.</summary>
		static List<MonoBehaviour> live()
		{
			return scene.Where(go => go.activeInHierarchy).SelectMany(behaviours).ToList();
		}

		static void enable(MonoBehaviour b)
		{
			if (b.enabledSent) return;
			b.enabledSent = true;
			send(b, "OnEnable");
		}

		static void disable(MonoBehaviour b)
		{
			if (!b.enabledSent) return;
			b.enabledSent = false;
			send(b, "OnDisable");
		}

		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		/// <summary>Calls the behaviour's method of that name, if it has one; an exception is printed, as Unity logs it.</summary>
		static void send(MonoBehaviour b, string name, params object[] args)
		{
			if (!b) return;
			Tuple<Type, string> key = Tuple.Create(b.GetType(), name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { print("exception in " + b.GetType().Name + "." + name + ": " + e.InnerException); }
		}
	}
}
