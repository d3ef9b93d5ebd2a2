// Stand-in of the engine's player loop, time and application: the start registers the scenes and
// runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, Android }

	public class YieldInstruction
	{
		internal virtual bool ready { get { return true; } }
	}

	public class WaitForSeconds : YieldInstruction
	{
		readonly double until;
		/// <summary>
		/// The wait is timed from construction, so an instance that is kept and yielded again is
		/// already ready. Unity times a WaitForSeconds from each yield.
		/// </summary>
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
		internal override bool ready { get { return Time.time >= until; } }
	}

	public class WaitForFixedUpdate : YieldInstruction { }

	public class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
		internal override bool ready { get { return isDone; } }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, fixedDeltaTime = 0.02f, realtimeSinceStartup;
		public static int frameCount;
		public static double time, fixedTime;
	}

	public static class Application
	{
		/// <summary>
		/// The platform and language are fixed values here. Unity reports those of the running
		/// device.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string dataPath = "Data", loadedLevelName;
		public static int loadedLevel;

		public static void LoadLevel(string name) { LoadLevelAsync(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Player.pendingScene = name;
			return Player.pendingLoad = new AsyncOperation();
		}

		/// <summary>
		/// Saves the prefs and ends the player loop.
		/// </summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			Player.running = false;
		}

		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
	}

	public static class Player
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string invoke;
			public object wait;
			public int frame;
		}

		/// <summary>
		/// Real seconds that one frame lasts.
		/// </summary>
		public static float frameTime = 0.02f;
		public static bool running = true;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static string pendingScene;
		internal static AsyncOperation pendingLoad;
		static readonly List<string> scenes = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Register(string scene, Action build)
		{
			if (!scenes.Contains(scene)) scenes.Add(scene);
			builders[scene] = build;
		}

		/// <summary>
		/// Takes the object and its children out of the scene, as a prefab to instantiate.
		/// </summary>
		public static void Prefab(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
				t.gameObject.inScene = false;
				objects.Remove(t.gameObject);
			}
		}

		/// <summary>
		/// Removes every object and all pending work, for a new start.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) kill(go);
			routines.Clear();
			destroyQueue.Clear();
			Input.keys.Clear();
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
			Time.timeScale = 1;
			running = true;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Behaviour> all = behaviours();
			foreach (Behaviour b in all) sync(b);
			foreach (Behaviour b in all) {
				// Start is sent with no Awake before it. Unity calls Awake on each behaviour
				// before its OnEnable and Start.
				if (b.isActiveAndEnabled && !b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
			List<Behaviour> live = all.FindAll(b => b.started && b.isActiveAndEnabled);
			// During these FixedUpdate calls, Time.deltaTime keeps the frame's value. Inside
			// FixedUpdate, Unity returns fixedDeltaTime instead.
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time) {
				Time.fixedTime += Time.fixedDeltaTime;
				message(live, "FixedUpdate");
				resume(w => w is WaitForFixedUpdate);
			}
			// No LateUpdate is sent after Update here, unlike Unity.
			message(live, "Update");
			resume(w => !(w is WaitForFixedUpdate || w is WaitForEndOfFrame) && (!(w is YieldInstruction y) || y.ready));
			GUILayout.labels.Clear();
			// OnGUI is sent once per frame here. Unity can call it several times per frame, once
			// for each GUI event such as layout and repaint.
			message(live, "OnGUI");
			resume(w => w is WaitForEndOfFrame);
			Object[] destroyed = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in destroyed) kill(o);
			if (pendingScene != null) load();
			Input.keysDown.Clear();
		}

		/// <summary>
		/// Sends a message to every active behaviour, as the engine does with OnApplicationFocus.
		/// </summary>
		public static void Broadcast(string methodName, object value)
		{
			message(behaviours(), methodName, value);
		}

		static List<Behaviour> behaviours()
		{
			List<Behaviour> result = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray()) foreach (Component c in go.components) if (c is Behaviour b) result.Add(b);
			return result;
		}

		static void message(List<Behaviour> list, string methodName, object value = null)
		{
			foreach (Behaviour b in list) if (b.isActiveAndEnabled) Send(b, methodName, value);
		}

		/// <summary>
		/// Calls OnEnable or OnDisable where the behaviour's state changed since the last call.
		/// </summary>
		internal static void sync(Behaviour b)
		{
			bool on = b.isActiveAndEnabled;
			if (on != b.wasOn) {
				b.wasOn = on;
				Send(b, on ? "OnEnable" : "OnDisable");
			}
		}

		static void kill(Object o)
		{
			if (!o) return;
			if (o is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) kill(child.gameObject);
				foreach (Component c in go.components.ToArray()) kill(c);
				go.destroyed = true;
				objects.Remove(go);
				if (go.transform.parentTransform) go.transform.parentTransform.children.Remove(go.transform);
			}
			else {
				Component c = (Component)o;
				c.destroyed = true;
				if (c is Behaviour b) sync(b);
				c.gameObject.components.Remove(c);
			}
		}

		static void load()
		{
			string scene = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray()) if (!go.transform.parent && !go.keep) kill(go);
			Application.loadedLevel = scenes.IndexOf(scene);
			Application.loadedLevelName = scene;
			builders[scene]();
			pendingLoad.isDone = true;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string invoke, float delay)
		{
			Routine r = new Routine { owner = owner, body = body, invoke = invoke, wait = new WaitForSeconds(delay) };
			routines.Add(r);
			if (body != null) step(r);
		}

		static void resume(Func<object, bool> due)
		{
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (due(r.wait) && (r.frame < Time.frameCount || r.wait is WaitForEndOfFrame)) step(r);
			}
		}

		static void step(Routine r)
		{
			r.frame = Time.frameCount;
			if (r.invoke != null) {
				routines.Remove(r);
				Send(r.owner, r.invoke);
			}
			else if (r.body.MoveNext()) r.wait = r.body.Current;
			else routines.Remove(r);
		}

		/// <summary>
		/// Calls the named method of any access level, with the value where it takes one.
		/// </summary>
		internal static bool Send(object target, string methodName, object value = null)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + methodName + "(" + value?.GetType().FullName;
			if (!methods.TryGetValue(key, out MethodInfo found)) {
				for (Type t = type; t != null && found == null; t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						ParameterInfo[] p = m.GetParameters();
						if (m.Name == methodName && (value == null ? p.Length == 0 : p.Length == 1 && p[0].ParameterType.IsInstanceOfType(value))) found = m;
					}
				}
				methods[key] = found;
			}
			if (found == null) return false;
			try {
				found.Invoke(target, value == null ? null : new object[] { value });
			}
			catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}
