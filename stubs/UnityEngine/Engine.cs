// Plain stand-in for the Unity engine's player loop, scene loading, coroutines and time: the host
// registers scenes built in code and runs frames; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float until;

		public WaitForSeconds(float seconds)
		{
			// The deadline is fixed when the object is made, so a kept instance yielded again
			// waits no more; Unity counts the seconds from each yield.
			until = Time.time + seconds;
		}
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the end of the frame: all but the DontDestroyOnLoad objects go.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		/// <summary>The scene is added over a few frames, its progress rising meanwhile.</summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			Engine.loads.Add(op);
			return op;
		}
	}

	/// <summary>What the host calls: scenes by name, frames, the quit, and the errors the scripts raised.</summary>
	public static class Engine
	{
		public const int FrameRate = 30;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<Exception> errors = new List<Exception>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static string pendingLevel;
		internal static bool loading;
		static int frameCount;
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		public static IEnumerable<GameObject> Objects {
			get { return objects.ToArray(); }
		}

		public static GameObject Find(string name)
		{
			return objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>OnMouseUpAsButton for the active object of that name whose collider is enabled.</summary>
		public static bool Click(string name)
		{
			GameObject go = objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.components.OfType<Collider2D>().Any(c => c.enabled));
			if (go == null)
				return false;
			foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
				script.Send("OnMouseUpAsButton");
			return true;
		}

		internal static void Report(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static GameObject GameObjectOf(Object obj)
		{
			return obj as GameObject ?? ((Component)obj).gameObject;
		}

		/// <summary>Builds a registered scene beside what is loaded, then wakes its active scripts.</summary>
		public static void Build(string name)
		{
			int first = objects.Count;
			loading = true;
			scenes[name]();
			loading = false;
			Application.loadedLevelName = name;
			WakeAll(objects.Skip(first).ToList());
		}

		static void WakeAll(List<GameObject> created)
		{
			foreach (GameObject go in created)
				if (go.activeInHierarchy)
					foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
						Awaken(script);
		}

		internal static void Awaken(MonoBehaviour script)
		{
			if (script == null)
				return;
			if (!script.awoken) {
				script.awoken = true;
				script.Send("Awake");
			}
			if (script.enabled)
				script.Send("OnEnable");
		}

		internal static void Switched(GameObject go, bool on)
		{
			foreach (Component c in go.components.ToList()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (on)
					Awaken(script);
				else if (script != null && script.awoken && script.enabled)
					script.Send("OnDisable");
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					Switched(child.gameObject, on);
		}

		/// <summary>Copies an object with its children; references inside the copy point at the copy.</summary>
		internal static Object Clone(Object original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			loading = true;
			GameObject root = Copy(GameObjectOf(original), null, copies);
			loading = false;
			foreach (Component c in copies.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = field.GetValue(c) as Object;
						if ((object)value != null && copies.ContainsKey(value))
							field.SetValue(c, copies[value]);
					}
			WakeAll(copies.Values.OfType<GameObject>().ToList());
			return copies[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.SetActive(source.activeSelf);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				// MemberwiseClone copies every field, private ones too, and leaves list and array
				// fields shared between original and copy; Unity's Instantiate copies only
				// serialized fields, with lists of their own.
				Component clone = (Component)memberwiseClone.Invoke(c, null);
				if (clone is MonoBehaviour script)
					script.awoken = script.started = false;
				copy.Attach(clone);
				copies[c] = clone;
			}
			foreach (Transform child in source.transform)
				Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		internal static void Step(Coroutine co)
		{
			co.frame = frameCount;
			try {
				if (co.routine.MoveNext())
					co.wait = co.routine.Current;
				else
					co.done = true;
			} catch (Exception e) {
				co.done = true;
				Report(e);
			}
		}

		static bool Ready(object wait)
		{
			if (wait is WaitForSeconds seconds)
				return Time.time >= seconds.until;
			if (wait is AsyncOperation op)
				return op.isDone;
			if (wait is Coroutine co)
				return co.done;
			return true;
		}

		static bool Live(MonoBehaviour script)
		{
			return script != null && script.enabled && script.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>One frame: Start, Update, Invoke, coroutines, loads, OnGUI, then destroys and LoadLevel.</summary>
		public static void Frame()
		{
			frameCount++;
			// Every frame advances a fixed 1/30 second times timeScale, so timeScale 0.5 gives
			// 1/60; Unity measures the real time the frame took.
			Time.deltaTime = Time.timeScale / FrameRate;
			Time.time += Time.deltaTime;
			for (bool more = true; more;) {
				more = false;
				foreach (MonoBehaviour script in Scripts())
					if (!script.started && Live(script)) {
						script.started = more = true;
						script.Send("Start");
					}
			}
			foreach (MonoBehaviour script in Scripts())
				if (script.started && Live(script))
					script.Send("Update");
			foreach (var call in invokes.Where(i => i.time <= Time.time).ToList()) {
				invokes.Remove(call);
				if (call.owner != null)
					call.owner.Send(call.method);
			}
			foreach (Coroutine co in coroutines.ToList()) {
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
					co.done = true;
				if (!co.done && co.frame < frameCount && Ready(co.wait))
					Step(co);
			}
			coroutines.RemoveAll(co => co.done);
			foreach (AsyncOperation op in loads.ToList()) {
				// The scene is built on the third frame after the call, when progress reaches 0.9;
				// in Unity the pace depends on the load itself.
				op.progress += 0.3f;
				if (op.progress >= 0.9f) {
					loads.Remove(op);
					Build(op.scene);
					op.progress = 1f;
					op.isDone = true;
				}
			}
			GUI.Begin();
			// OnGUI runs once per frame here; Unity calls it at least twice a frame, once for each
			// GUI event such as layout and repaint.
			foreach (MonoBehaviour script in Scripts())
				if (script.started && Live(script))
					script.Send("OnGUI");
			Input.EndFrame();
			foreach (Object obj in toDestroy.ToList())
				DestroyNow(obj);
			toDestroy.Clear();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keep).ToList())
					DestroyNow(go);
				Build(level);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = obj as Component;
				if (c != null) {
					if (c is MonoBehaviour script && script.awoken && Live(script))
						script.Send("OnDisable");
					c.gameObject.components.Remove(c);
				}
				obj.destroyed = true;
				return;
			}
			foreach (Transform child in go.transform)
				DestroyNow(child.gameObject);
			// No OnDestroy message is sent, here or for a destroyed component; Unity sends
			// OnDestroy to the scripts it destroys.
			if (go.activeInHierarchy)
				foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>())
					if (script.awoken && script.enabled)
						script.Send("OnDisable");
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		/// <summary>OnApplicationQuit for every script, then the prefs saved, as when the player closes the game.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour script in Scripts())
				script.Send("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>Forgets every object, timer and input, as a new run of the player would.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			invokes.Clear();
			loads.Clear();
			errors.Clear();
			pendingLevel = null;
			frameCount = 0;
			Time.time = 0;
			Time.timeScale = 1f;
			Screen.showCursor = true;
			AudioListener.volume = 1f;
			Input.Reset();
			GUI.Begin();
		}
	}
}
