// Stand-in for the Unity player's frame loop and its static services (Time, Input, Screen,
// Application, PlayerPrefs, Debug, coroutines and Invoke). The host drives it: it builds scenes,
// sets the input and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static int frame;
		static bool building;
		static string pendingScene;

		/// <summary>Every line an outside effect or a log printed, in order.</summary>
		public static readonly List<string> Output = new List<string>();
		/// <summary>Whether printed lines also go to the console.</summary>
		public static bool Echo = true;
		/// <summary>The scenes in build order.</summary>
		public static string[] SceneNames = new string[0];
		/// <summary>Builds the named scene's objects, as loading a scene file would.</summary>
		public static Action<string> SceneBuilder;
		public const float FrameStep = 1f / 60f;

		public static void Print(string line)
		{
			Output.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>The live objects of the running scene, in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(o => !o.destroyed && o.inScene); } }

		public static GameObject Find(string name)
		{
			GameObject found = SceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
			// Falls back to an inactive object with that name, unlike Unity's GameObject.Find,
			// which returns null for inactive objects.
			return found ?? SceneObjects.FirstOrDefault(o => o.name == name);
		}

		/// <summary>Takes the object and its children out of the running scene: a prefab.</summary>
		public static GameObject MakePrefab(GameObject root)
		{
			root.inScene = false;
			objects.Remove(root);
			foreach (Transform child in root.transform.children.ToArray()) MakePrefab(child.gameObject);
			return root;
		}

		/// <summary>Host control: a fresh start, with nothing loaded and time at zero.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			Output.Clear();
			Gizmos.lines.Clear();
			pendingScene = null;
			frame = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Application.loadedLevel = -1;
		}

		/// <summary>Loads a scene at once: everything not kept on load goes, the builder runs, then every Awake.</summary>
		public static void LoadScene(string sceneName)
		{
			int index = Array.IndexOf(SceneNames, sceneName);
			if (index < 0) throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
			}
			Application.loadedLevel = index;
			Print("scene loaded: " + sceneName);
			building = true;
			try { SceneBuilder(sceneName); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
			{
				if (go.inScene && !go.destroyed && go.activeInHierarchy) AwakeObject(go);
			}
		}

		internal static void QueueLoad(string sceneName) { pendingScene = sceneName; }

		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameStep);
			for (int i = 0; i < frames; i++) RunFrame();
		}

		public static void RunFrame()
		{
			frame++;
			Time.Advance();
			Input.Advance();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started && b.awoken && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			InputMessages();
			// FixedUpdate runs exactly once per frame, unlike Unity, which runs it zero or more
			// times per frame on its own fixed timestep.
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Call(b, "FixedUpdate", null);
			foreach (Rigidbody2D body in Components<Rigidbody2D>())
			{
				// Moves each body by its velocity only, once per frame, with no gravity or
				// collisions, unlike Unity's 2D physics.
				if (body.gameObject.activeInHierarchy) body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Call(b, "Update", null);
			RunInvokes();
			foreach (Coroutine c in coroutines.ToArray()) if (c.ReadyNow()) c.Step();
			foreach (Coroutine c in coroutines.ToArray()) if (c.waitEndOfFrame && !c.done) { c.waitEndOfFrame = false; c.Step(); }
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingScene != null)
			{
				string s = pendingScene;
				pendingScene = null;
				LoadScene(s);
			}
		}

		/// <summary>Sends OnApplicationPause to every running script, as the app leaves or regains the foreground.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Call(b, "OnApplicationPause", paused);
		}

		static bool Runs(MonoBehaviour b) { return b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		static MonoBehaviour[] Behaviours() { return Components<MonoBehaviour>(); }

		internal static T[] Components<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.inScene) continue;
				foreach (Component c in go.components.ToArray()) if (c is T && !c.destroyed) list.Add((T)c);
			}
			return list.ToArray();
		}

		static UIButton pressedButton;

		/// <summary>The object a press at this screen point hits, through the cameras from the top one down.</summary>
		static GameObject HitAt(Vector3 screen)
		{
			foreach (Camera cam in Components<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).OrderByDescending(c => c.depth))
			{
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(screen), out hit)) return hit.collider.gameObject;
			}
			return null;
		}

		/// <summary>A press sends OnMouseDown to the object it hits; a UIButton runs its onClick when the press ends on it, as NGUI clicks.</summary>
		static void InputMessages()
		{
			if (Input.GetMouseButtonDown(0))
			{
				GameObject target = HitAt(Input.mousePosition);
				pressedButton = target == null ? null : target.GetComponent<UIButton>();
				if (target != null) foreach (Component c in target.components.ToArray())
				{
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Call((MonoBehaviour)c, "OnMouseDown", null);
				}
			}
			if (Input.GetMouseButtonUp(0) && pressedButton != null)
			{
				GameObject target = HitAt(Input.mousePosition);
				if (target != null && target == pressedButton.gameObject) foreach (EventDelegate d in pressedButton.onClick.ToArray()) d.Execute();
				pressedButton = null;
			}
		}

		internal static void AwakeUnder(GameObject go)
		{
			if (building) return;
			AwakeObject(go);
		}

		static void AwakeObject(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) AwakeObject(child.gameObject);
		}

		/// <summary>Ends the coroutines of scripts that are destroyed or whose object is no longer active.</summary>
		internal static void StopInactiveCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner.gameObject.activeInHierarchy || c.owner.destroyed) c.done = true;
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
			}
			else
			{
				o.destroyed = true;
				Component c = o as Component;
				if (c != null) c.gameObject.components.Remove(c);
			}
			StopInactiveCoroutines();
			invokes.RemoveAll(i => i.owner != null && i.owner.destroyed);
		}

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		/// <summary>Calls a script's message method by name, whatever its access; false when it has none.</summary>
		internal static bool Call(MonoBehaviour b, string method, object arg)
		{
			string key = b.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methodCache.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				}
				methodCache[key] = m;
			}
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			IEnumerator routine = result as IEnumerator;
			if (routine != null) b.StartCoroutine(routine);
			return true;
		}

		internal class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public Action action;
			public float time, rate;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, Action action, float delay, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, action = action, time = Time.time + delay, rate = rate });
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				while (invokes.Contains(e) && e.time <= Time.time && !e.owner.destroyed && e.owner.gameObject.activeInHierarchy)
				{
					if (e.rate <= 0f) invokes.Remove(e);
					else e.time += e.rate;
					if (e.action != null) e.action();
					else Call(e.owner, e.method, null);
					if (e.rate <= 0f) break;
				}
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, waitEndOfFrame;
		int readyFrame;
		float resumeTime = -1f;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool ReadyNow()
		{
			if (done || waitEndOfFrame) return false;
			if (waitFor != null) return waitFor.done;
			if (resumeTime >= 0f) return Time.time >= resumeTime;
			return Player.frame >= readyFrame;
		}

		/// <summary>Runs the routine to its next yield.</summary>
		internal void Step()
		{
			waitFor = null;
			resumeTime = -1f;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						done = true;
						Player.coroutines.Remove(this);
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) resumeTime = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame) waitEndOfFrame = true;
				else if (y is Coroutine) waitFor = (Coroutine)y;
				else readyFrame = Player.frame + 1;
				return;
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = 0f;
			time = 0f;
			realtimeSinceStartup = 0f;
		}

		internal static void Advance()
		{
			deltaTime = Player.FrameStep * timeScale;
			time += deltaTime;
			// Real time also advances by a fixed 1/60 s per frame instead of by the wall clock,
			// unlike Unity.
			realtimeSinceStartup += Player.FrameStep;
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Vector3 mouse, mouseBefore;
		static bool button, buttonBefore;
		static Touch[] touches = new Touch[0];
		static Touch[] nextTouches = new Touch[0];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysFrame = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();

		/// <summary>Host control: the fingers for the next frame. One finger also moves the mouse, as on a phone.</summary>
		public static void SetTouches(params Touch[] fingers) { nextTouches = fingers; }
		/// <summary>Host control: holds or releases a key.</summary>
		public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }

		internal static void Reset()
		{
			mouse = mouseBefore = Vector3.zero;
			button = buttonBefore = false;
			touches = nextTouches = new Touch[0];
			keys.Clear();
			keysFrame.Clear();
			keysBefore.Clear();
		}

		internal static void Advance()
		{
			mouseBefore = mouse;
			buttonBefore = button;
			keysBefore = keysFrame;
			keysFrame = new HashSet<KeyCode>(keys);
			touches = nextTouches;
			nextTouches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToArray();
			if (touches.Length > 0)
			{
				mouse = touches[0].position;
				button = touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled;
			}
			else button = false;
		}

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is ever reported, unlike Unity, which also tracks buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && button && !buttonBefore; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && !button && buttonBefore; }
		public static bool GetKeyDown(KeyCode key) { return keysFrame.Contains(key) && !keysBefore.Contains(key); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>"Mouse X" / "Mouse Y": the pointer's movement this frame, at Unity's default sensitivity of 0.1 a pixel.</summary>
		public static float GetAxisRaw(string axisName)
		{
			if (axisName == "Mouse X") return (mouse.x - mouseBefore.x) * 0.1f;
			if (axisName == "Mouse Y") return (mouse.y - mouseBefore.y) * 0.1f;
			// Only the two mouse axes exist here, unlike Unity's default input settings, which
			// also define axes such as Horizontal; those throw here.
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed fields the host may set, unlike Unity, where these are read-only and give the real
		/// resolution.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) { Player.QueueLoad(name); }
		public static void LoadLevel(int index) { Player.QueueLoad(Player.SceneNames[index]); }
		/// <summary>
		/// Only prints the address, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Player.Print("url opened: " + url); }
		/// <summary>
		/// Only prints a line and the run goes on, unlike a Unity player, which exits.
		/// </summary>
		public static void Quit() { Player.Print("application quit"); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the run and are cleared by Player.Reset, unlike Unity,
		/// which keeps them between runs.
		/// </summary>
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>Host control: every saved key with its value.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Print("log: " + message); }
	}
}
