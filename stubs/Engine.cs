// Stand-in for the Unity player loop (Unity is not here): the live objects, Awake/Start/FixedUpdate/
// Update/coroutines/OnGUI called by name as Unity calls them, Destroy and LoadLevel at the end of the
// frame. The host (example/) builds the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Length of one frame and of the fixed step, in seconds (50 frames a second).</summary>
		public const float Step = 0.02f;

		static readonly List<GameObject> live = new List<GameObject>();
		static readonly List<Tuple<Object, double>> doomed = new List<Tuple<Object, double>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static double fixedTime;
		internal static double time;
		internal static string pendingLevel;

		/// <summary>Builds the named scene's objects (not yet live); set by the host.</summary>
		public static Func<string, IEnumerable<GameObject>> SceneBuilder;
		/// <summary>Prefabs that Resources.Load hands out, by name.</summary>
		public static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		/// <summary>Contacts the host delivers after this frame's physics step, as Unity does.</summary>
		public static Action Contacts;
		public static bool QuitRequested;
		public static int FrameCount, LoadFrame;

		/// <summary>Forgets every object, preference and input, as a fresh start of the game.</summary>
		public static void Reset()
		{
			live.Clear(); doomed.Clear(); coroutines.Clear(); Resources.Clear(); Log.Clear(); OpenedUrls.Clear();
			PlayerPrefs.DeleteAll();
			time = fixedTime = 0; FrameCount = 0; QuitRequested = false; pendingLevel = null; Contacts = null;
			Time.timeScale = 1; Time.deltaTime = 0;
			Application.loadedLevelName = null;
			Input.Clear();
			GUI.Clear();
		}

		public static IEnumerable<GameObject> Live() { return live.Where(g => !g.destroyed).ToList(); }

		/// <summary>Makes a scene object or a copy live, then wakes its behaviours.</summary>
		public static void Activate(params GameObject[] roots)
		{
			var fresh = roots.SelectMany(r => r.transform.Tree()).Select(t => t.gameObject).Where(g => !g.live).ToList();
			foreach (var g in fresh) { g.live = true; live.Add(g); }
			foreach (var b in fresh.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
				if (!b.awoken && !b.destroyed) { b.awoken = true; Send(b, "Awake"); }
		}

		/// <summary>Calls a message by name, public or not; an IEnumerator result runs as a coroutine.
		/// A script's exception is logged and the frame goes on, as in Unity.</summary>
		public static object Send(MonoBehaviour b, string message, params object[] args)
		{
			var key = Tuple.Create(b.GetType(), message + args.Length);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (var t = b.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return null;
			try
			{
				var result = m.Invoke(b, args);
				if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Log.Add("error: " + b.GetType().Name + "." + message + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		/// <summary>Sends a message to every behaviour on the object.</summary>
		public static void SendToAll(GameObject g, string message, params object[] args)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) Send(b, message, args);
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			return Live().SelectMany(g => g.components).OfType<MonoBehaviour>()
				.Where(b => b.enabled && !b.destroyed && b.started == started).ToList();
		}

		/// <summary>One frame: Start, the fixed steps, Update, coroutines, OnGUI, then Destroy and
		/// LoadLevel take effect.</summary>
		public static void Frame()
		{
			FrameCount++;
			foreach (var b in Behaviours(false))
				if (!b.destroyed && !b.started) { b.started = true; Send(b, "Start"); }
			var ready = Behaviours(true);
			fixedTime += Step * Time.timeScale;
			while (fixedTime >= Step - 1e-7)
			{
				fixedTime -= Step;
				Time.deltaTime = Step;
				foreach (var b in ready) if (b.enabled && !b.destroyed) Send(b, "FixedUpdate");
			}
			var contacts = Contacts;
			Contacts = null;
			if (contacts != null) contacts();
			Time.deltaTime = Step * Time.timeScale;
			time += Time.deltaTime;
			foreach (var b in ready) if (b.enabled && !b.destroyed) Send(b, "Update");
			foreach (var c in coroutines.ToList())
				if (c.owner.destroyed) coroutines.Remove(c);
				else if (c.steppedIn != FrameCount && time >= c.resumeAt) Advance(c);
			GUI.Clear();
			foreach (var b in Behaviours(true)) if (b.enabled && !b.destroyed) Send(b, "OnGUI");
			Input.EndFrame();
			foreach (var d in doomed.ToList())
				if (d.Item2 <= time) { doomed.Remove(d); Remove(d.Item1); }
			if (pendingLevel != null) LoadNow();
		}

		static void LoadNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			GameObject[] scene;
			// As in Unity, a level the build lacks is only an error and the scene stays.
			try { scene = SceneBuilder(level).ToArray(); }
			catch (ArgumentException e) { Log.Add("error: " + e.Message); return; }
			foreach (var g in Live().Where(g => g.transform.parent is null && !g.keep)) Remove(g);
			Application.loadedLevelName = level;
			LoadFrame = FrameCount;
			Activate(scene);
		}

		internal static void Destroy(Object obj, float t) { doomed.Add(Tuple.Create(obj, time + t)); }

		static void Remove(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go is null) { obj.destroyed = true; ((Component)obj).owner.components.Remove((Component)obj); return; }
			foreach (var t in go.transform.Tree().ToList())
			{
				t.gameObject.destroyed = true;
				live.Remove(t.gameObject);
				foreach (var c in t.gameObject.components) c.destroyed = true;
			}
			if (!(go.transform.parent is null)) go.transform.parent.children.Remove(go.transform);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.steppedIn = FrameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Log.Add("error: coroutine of " + c.owner.GetType().Name + ": " + e.Message); more = false; }
			if (!more) { coroutines.Remove(c); return; }
			var wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? time : time + wait.seconds;
		}

		/// <summary>Copies a GameObject tree; references inside the copy point at the copy.</summary>
		internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var root = Copy(source, parent, map);
			foreach (var b in map.Values.OfType<MonoBehaviour>())
				for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var value = f.GetValue(b);
						Object mapped;
						if (value is Object && map.TryGetValue((Object)value, out mapped)) f.SetValue(b, mapped);
						else if (value is Object[] && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
						{
							var array = (Object[])((Object[])value).Clone();
							for (int i = 0; i < array.Length; i++)
								if (!(array[i] is null) && map.TryGetValue(array[i], out mapped)) array[i] = mapped;
							f.SetValue(b, array);
						}
					}
			return root;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (var c in source.components.Skip(1))
			{
				var copy = c.Copy();
				copy.owner = go;
				var b = copy as MonoBehaviour;
				if (b != null) b.awoken = b.started = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children) Copy(child.gameObject, go.transform, map);
			return go;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int steppedIn;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
