// Stand-in for what the Unity engine does between the scripts: the frame loop (messages, coroutines,
// deferred Destroy, visibility, scene loading) and the player's settings. The host (example, tests) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly HashSet<Renderer> seen = new HashSet<Renderer>();
		static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
		internal static string activeScene = "";
		public const float FrameTime = 1 / 30f;

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static IEnumerable<GameObject> Objects => objects.ToArray();

		// Calls a message found by name (public or not, with or without its argument); an exception is logged.
		internal static object Send(MonoBehaviour mb, string message, params object[] args)
		{
			var key = (mb.GetType(), message, args.Length);
			if (!messages.TryGetValue(key, out var m))
				messages[key] = m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(x => x.Name == message).OrderByDescending(x => x.GetParameters().Length)
					.FirstOrDefault(x => x.GetParameters().Length <= args.Length);
			if (m == null) return null;
			try { return m.Invoke(mb, args.Take(m.GetParameters().Length).ToArray()); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		static IEnumerable<MonoBehaviour> Scripts() => objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

		/// <summary>
		/// The scene is replaced at once, whereas Unity's SceneManager.LoadScene completes in the
		/// next frame.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (var g in objects.ToArray()) Object.Destroy(g);
			DestroyQueued();
			activeScene = name;
			Time.timeSinceLevelLoad = 0;
			seen.Clear();
			scenes[name]();
		}

		public static void Frame(float dt = FrameTime)
		{
			// timeScale is not applied, whereas Unity scales deltaTime by it.
			Time.deltaTime = dt;
			Time.time += dt;
			Time.timeSinceLevelLoad += dt;
				// Awake waits for the next Frame, whereas Unity calls it when an active object's
				// component is created or activated. OnEnable, FixedUpdate and LateUpdate are
				// never sent here.
				foreach (var mb in Scripts().Where(m => !m.awoken && m.gameObject.activeInHierarchy))
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			foreach (var mb in Scripts().Where(m => !m.started && m.awoken && m.enabled && m.gameObject.activeInHierarchy))
			{
				mb.started = true;
				if (Send(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
			}
			foreach (var mb in Scripts().Where(m => m.started && m.enabled && m.gameObject.activeInHierarchy && !m.destroyed))
				Send(mb, "Update");
			RunCoroutines(c => c.Ready);
			UpdateVisibility();
			RunCoroutines(c => c.endOfFrame);
			DestroyQueued();
			Input.anyKeyDown = false;
			var load = loads.FirstOrDefault();
			if (load == null) return;
			load.progress = 0.9f;
			if (!load.allowSceneActivation) return;
			loads.Remove(load);
			if (scenes.ContainsKey(load.sceneName)) LoadScene(load.sceneName);
			else Debug.LogError("Scene '" + load.sceneName + "' couldn't be loaded");
			load.progress = 1;
			load.isDone = true;
		}

		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
		}

		static void RunCoroutines(Func<Coroutine, bool> due)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (due(c)) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		// A renderer is seen while it lies within 60 degrees of where the main camera looks.
		static void UpdateVisibility()
		{
			// Unlike Unity, where any camera's view of the renderer counts, only Camera.main is
			// checked, and nothing becomes visible without one.
			var cam = Camera.main;
			if (!cam) return;
			foreach (var r in objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Renderer>()).ToArray())
			{
				bool visible = r.enabled && Vector3.Angle(cam.transform.forward, r.transform.position - cam.transform.position) < 60;
				if (visible == seen.Contains(r)) continue;
				if (visible) seen.Add(r); else seen.Remove(r);
				r.gameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in batch.Where(o => !o.destroyed))
				{
					if (o is GameObject g)
					{
						foreach (var x in g.Tree().ToArray())
						{
							foreach (var mb in x.components.OfType<MonoBehaviour>().Where(m => m.awoken)) Send(mb, "OnDestroy");
							foreach (var c in x.components) c.destroyed = true;
							x.destroyed = true;
							objects.Remove(x);
						}
						g.transform.SetParent(null);
					}
					else if (o is Component c)
					{
						if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
						c.destroyed = true;
						c.gameObject.components.Remove(c);
					}
				}
			}
		}

		// The player quits: every script hears OnApplicationQuit, a last frame runs, the settings are written.
		public static void Quit()
		{
			foreach (var mb in Scripts()) Send(mb, "OnApplicationQuit");
			Frame();
			PlayerPrefs.Save();
		}

		// Back to a fresh start of the engine (tests): no objects, time 0, settings read again from file.
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) Object.Destroy(g);
			DestroyQueued();
			coroutines.Clear();
			loads.Clear();
			seen.Clear();
			activeScene = "";
			Time.time = Time.timeSinceLevelLoad = 0;
			Application.quitting = false;
			PlayerPrefs.loaded = null;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeSinceLevelLoad;
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static bool anyKeyDown;
		public static Vector3 mousePosition;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
		public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		// The scene is built by the builder the host registered under that name, at the end of a frame.
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { sceneName = sceneName };
			Host.loads.Add(op);
			return op;
		}
		public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
	}
}
