// Unity engine stand-in: the frame loop that does the engine's part (life cycle callbacks, time,
// Invoke, coroutines, messages, destruction, scene loading) and the scene-content placeholder rule.
// The host and the tests drive it with Simulation.Step; nothing here is Unity's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's main loop, stepped by the host or a test.</summary>
	public static class Simulation
	{
		/// <summary>Simulated seconds per frame (no real waiting).</summary>
		public const float FrameTime = 0.02f;
		/// <summary>Builds a scene by name; registered by the host or a test.</summary>
		public static Action<string> SceneLoader;
		/// <summary>Exceptions thrown by script callbacks during frames, as Unity logs them.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception> ();

		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>> ();
		static string pendingScene;

		internal static void Register (GameObject go) { objects.Add (go); }
		internal static List<GameObject> Objects () { return objects.Where (o => !o.destroyed).ToList (); }

		/// <summary>An empty world: no objects, time 0, empty PlayerPrefs and input, cleared logs.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ()) go.destroyed = true;
			objects.Clear ();
			pendingDestroy.Clear ();
			pendingScene = null;
			SceneLoader = null;
			Exceptions.Clear ();
			Debug.Messages.Clear ();
			Timers.Clear ();
			Coroutines.Clear ();
			Physics.Clear ();
			Input.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.Clear ();
			Application.loadedLevelName = "";
			Screen.SetResolution (Screen.DefaultWidth, Screen.DefaultHeight, true);
		}

		/// <summary>Runs frames of FrameTime each.</summary>
		public static void Step (int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame ();
		}
		/// <summary>Runs frames until the given simulated (unscaled) seconds have passed.</summary>
		public static void Run (float seconds) { Step ((int)Math.Ceiling (seconds / FrameTime - 1e-4)); }

		static void Frame ()
		{
			Time.Advance (FrameTime);
			Input.BeginFrame ();
			RunStarts ();
			Each ("FixedUpdate");
			Physics.Simulate ();
			Each ("Update");
			Timers.Run ();
			Coroutines.Resume (false);
			Each ("LateUpdate");
			Each ("OnGUI");
			Coroutines.Resume (true);
			EndFrame ();
		}

		static List<MonoBehaviour> Running ()
		{
			var list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && mb.awoken) list.Add (mb);
			}
			return list;
		}

		static void RunStarts ()
		{
			for (int round = 0; round < 10; round++) {
				var pending = Running ().Where (m => !m.started).ToList ();
				if (pending.Count == 0) return;
				foreach (MonoBehaviour mb in pending) {
					if (mb.started || !mb.isActiveAndEnabled) continue;
					mb.started = true;
					Messages.CallIfPresent (mb, "Start");
				}
			}
		}

		static void Each (string callback)
		{
			foreach (MonoBehaviour mb in Running ())
				if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Messages.CallIfPresent (mb, callback);
			if (callback == "Update")
				foreach (GameObject go in objects.ToArray ())
					if (go.activeInHierarchy)
						foreach (Component c in go.components.ToArray ())
							if (c is IFrameUpdate u && (!(c is Behaviour b) || b.enabled)) u.FrameUpdate ();
		}

		static void EndFrame ()
		{
			foreach (var entry in pendingDestroy.ToArray ())
				if (entry.Value <= Time.time) {
					pendingDestroy.Remove (entry);
					DestroyNow (entry.Key);
				}
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				LoadScene (scene);
			}
		}

		internal static void RequestScene (string name) { pendingScene = name; }

		static void LoadScene (string name)
		{
			foreach (GameObject go in Objects ())
				if (go.transform.parent == null && !go.keep) DestroyNow (go);
			Application.loadedLevelName = name;
			Time.LevelLoaded ();
			Debug.Log ("Scene loaded: " + name);
			if (SceneLoader != null) SceneLoader (name);
			else Debug.Log ("No scene is built for '" + name + "' here: the world stays empty.");
		}

		internal static void ScheduleDestroy (Object obj, float at) { pendingDestroy.Add (new KeyValuePair<Object, float> (obj, at)); }

		internal static void DestroyNow (Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) {
				if (go.activeInHierarchy)
					foreach (Behaviour b in Subtree (go).SelectMany (g => g.components).OfType<Behaviour> ())
						if (b.awoken && b.enabled) Disable (b);
				foreach (GameObject g in Subtree (go)) {
					foreach (Component c in g.components)
						if (c is MonoBehaviour mb && mb.awoken) Messages.CallIfPresent (mb, "OnDestroy");
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					Timers.Cancel (g);
					Coroutines.Stop (g);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
				objects.RemoveAll (o => o.destroyed);
			} else if (obj is Component c) {
				if (c is Transform) return;
				if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Disable (b);
				if (c is MonoBehaviour mb && mb.awoken) Messages.CallIfPresent (mb, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				// Only the destroyed script's own invokes end; the object's other scripts keep theirs.
				if (c is MonoBehaviour owner) Timers.Cancel (owner, null);
				if (c is MonoBehaviour m) Coroutines.Stop (m, r => true);
			} else obj.destroyed = true;
		}

		internal static IEnumerable<GameObject> Subtree (GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray ())
				foreach (GameObject g in Subtree (child.gameObject)) yield return g;
		}

		/// <summary>The active state of each object under the root of go, before a change.</summary>
		internal static List<KeyValuePair<GameObject, bool>> ActiveStates (GameObject go)
		{
			return Subtree (go).Select (g => new KeyValuePair<GameObject, bool> (g, g.activeInHierarchy)).ToList ();
		}

		/// <summary>Runs Awake/OnEnable or OnDisable for the objects whose active state changed.</summary>
		internal static void ApplyActivation (List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (var entry in before) {
				GameObject g = entry.Key;
				bool now = g.activeInHierarchy;
				if (now == entry.Value || g.destroyed) continue;
				foreach (Component c in g.components.ToArray ()) {
					if (!(c is Behaviour b) || c.destroyed) continue;
					if (now) {
						if (!b.awoken) Awaken (c);
						else if (b.enabled) Enable (b);
					} else if (b.awoken && b.enabled) {
						Disable (b);
						if (b is MonoBehaviour mb) Coroutines.Stop (mb, r => true);
					}
				}
			}
		}

		internal static void Awaken (Component c)
		{
			if (!(c is Behaviour b) || b.awoken) return;
			b.awoken = true;
			if (b is MonoBehaviour mb) Messages.CallIfPresent (mb, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Enable (b);
		}
		internal static void Enable (Behaviour b) { if (b is MonoBehaviour mb) Messages.CallIfPresent (mb, "OnEnable"); }
		internal static void Disable (Behaviour b) { if (b is MonoBehaviour mb) Messages.CallIfPresent (mb, "OnDisable"); }
	}

	/// <summary>A built-in component the engine moves on every frame (agents, audio, animation).</summary>
	internal interface IFrameUpdate { void FrameUpdate (); }

	/// <summary>Callbacks and messages found by name, private ones included.</summary>
	internal static class Messages
	{
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo> ();

		internal static MethodInfo Find (Type type, string name)
		{
			var key = new KeyValuePair<Type, string> (type, name);
			if (cache.TryGetValue (key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
				if (found != null) break;
			}
			cache[key] = found;
			return found;
		}

		internal static void CallIfPresent (MonoBehaviour mb, string name)
		{
			MethodInfo m = Find (mb.GetType (), name);
			if (m == null) return;
			object result = Call (mb, m, null, false);
			if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) Coroutines.Start (mb, routine, null);
		}

		internal static object Call (MonoBehaviour target, MethodInfo m, object value, bool hasValue)
		{
			ParameterInfo[] ps = m.GetParameters ();
			object[] args = new object[ps.Length];
			if (ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				if (!hasValue || value == null) args[0] = pt.IsValueType ? Activator.CreateInstance (pt) : null;
				else if (pt.IsInstanceOfType (value)) args[0] = value;
				else if (value is IConvertible && (pt.IsPrimitive || pt == typeof (string))) args[0] = Convert.ChangeType (value, pt);
				else args[0] = value;
			}
			try {
				return m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogException (e);
			}
			return null;
		}

		internal static bool Deliver (GameObject go, string method, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray ()) {
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				MethodInfo m = Find (mb.GetType (), method);
				if (m == null) continue;
				any = true;
				object result = Call (mb, m, value, hasValue);
				if (result is IEnumerator routine) Coroutines.Start (mb, routine, null);
			}
			return any;
		}

		internal static void Send (GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			if (!Deliver (go, method, value, hasValue) && options == SendMessageOptions.RequireReceiver && go.activeInHierarchy)
				Debug.LogError ("SendMessage " + method + " has no receiver!");
		}
		internal static void Upwards (GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = go.transform; t != null; t = t.parent) any |= Deliver (t.gameObject, method, value, hasValue);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError ("SendMessage " + method + " has no receiver!");
		}
		internal static void Broadcast (GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject g in Simulation.Subtree (go).ToList ()) any |= Deliver (g, method, value, hasValue);
			if (!any && options == SendMessageOptions.RequireReceiver && go.activeInHierarchy) Debug.LogError ("BroadcastMessage " + method + " has no receiver!");
		}
	}

	/// <summary>Invoke and InvokeRepeating, on scaled time.</summary>
	internal static class Timers
	{
		class Entry { public MonoBehaviour owner; public string method; public float due; public float repeat; }
		static readonly List<Entry> entries = new List<Entry> ();

		internal static void Clear () { entries.Clear (); }
		internal static void Invoke (MonoBehaviour owner, string method, float time, float repeat)
		{
			entries.Add (new Entry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
		}
		internal static void Cancel (MonoBehaviour owner, string method) { entries.RemoveAll (e => e.owner == (object)owner && (method == null || e.method == method)); }
		internal static void Cancel (GameObject go) { entries.RemoveAll (e => e.owner.gameObject == (object)go); }
		internal static bool IsInvoking (MonoBehaviour owner, string method) { return entries.Any (e => e.owner == (object)owner && (method == null || e.method == method)); }

		internal static void Run ()
		{
			foreach (Entry e in entries.OrderBy (x => x.due).ToArray ()) {
				if (e.due > Time.time || !entries.Contains (e)) continue;
				if (e.repeat > 0) e.due += e.repeat; else entries.Remove (e);
				if (e.owner.destroyed) { entries.Remove (e); continue; }
				MethodInfo m = Messages.Find (e.owner.GetType (), e.method);
				if (m == null) Debug.LogError ("Trying to Invoke method: " + e.owner.GetType ().Name + "." + e.method + " couldn't be called.");
				else Messages.Call (e.owner, m, null, false);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;
	}

	/// <summary>Coroutines: run to their first yield at once, then resumed each frame by what they wait for.</summary>
	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine> ();

		internal static void Clear () { running.Clear (); }

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine, method = method };
			c.stack.Push (routine);
			running.Add (c);
			Advance (c);
			return c;
		}

		internal static void Stop (MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in running.ToArray ())
				if (c.owner == (object)owner && which (c)) { c.done = true; running.Remove (c); }
		}
		internal static void Stop (GameObject go)
		{
			foreach (Coroutine c in running.ToArray ())
				if (c.owner.gameObject == (object)go) { c.done = true; running.Remove (c); }
		}

		static bool Ready (Coroutine c, bool endOfFrame)
		{
			object w = c.waitingFor;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt;
			if (w is Coroutine other) return other.done;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		internal static void Resume (bool endOfFrame)
		{
			foreach (Coroutine c in running.ToArray ()) {
				if (c.done || !running.Contains (c) || !Ready (c, endOfFrame)) continue;
				Advance (c);
			}
		}

		static void Advance (Coroutine c)
		{
			while (!c.done) {
				IEnumerator top = c.stack.Peek ();
				bool moved;
				try {
					moved = top.MoveNext ();
				} catch (Exception e) {
					Debug.LogException (e);
					Finish (c);
					return;
				}
				if (c.done) return;
				if (!moved) {
					c.stack.Pop ();
					if (c.stack.Count == 0) { Finish (c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push (nested); continue; }
				c.waitingFor = y;
				if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				return;
			}
		}

		static void Finish (Coroutine c)
		{
			c.done = true;
			running.Remove (c);
		}
	}

	/// <summary>
	/// What loading a scene would put in a script's serialised fields: "" for strings, empty arrays
	/// and lists, and blank placeholders for engine objects. Fields of the game's own types stay null.
	/// </summary>
	internal static class SceneContent
	{
		static readonly Assembly engine = typeof (Object).Assembly;

		internal static bool IsEngineComponent (Type t) { return typeof (Component).IsAssignableFrom (t) && t.Assembly == engine && t != typeof (Component) && t != typeof (Behaviour) && t != typeof (MonoBehaviour); }
		internal static Type Concrete (Type t)
		{
			if (t == typeof (Collider)) return typeof (BoxCollider);
			if (t == typeof (Renderer)) return typeof (MeshRenderer);
			return t;
		}

		internal static bool Serialised (FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined (typeof (SerializeField), false);
		}

		internal static IEnumerable<FieldInfo> Fields (Type type)
		{
			for (Type t = type; t != null && t.Assembly != engine; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialised (f)) yield return f;
		}

		internal static void Fill (Component script)
		{
			foreach (FieldInfo f in Fields (script.GetType ())) {
				if (f.GetValue (script) != null) continue;
				Type t = f.FieldType;
				bool hidden = f.IsDefined (typeof (HideInInspector), false);
				if (t == typeof (string)) f.SetValue (script, "");
				else if (t.IsArray) f.SetValue (script, Array.CreateInstance (t.GetElementType (), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) f.SetValue (script, Activator.CreateInstance (t));
				else if (!hidden) f.SetValue (script, Placeholder (t, f.Name));
			}
		}

		internal static object Placeholder (Type t, string name)
		{
			if (t == typeof (GameObject)) return PlaceholderObject (name);
			if (IsEngineComponent (t)) {
				GameObject go = PlaceholderObject (name);
				return t == typeof (Transform) ? go.transform : go.GetComponent (t);
			}
			if (typeof (Object).IsAssignableFrom (t) && t.Assembly == engine && !t.IsAbstract && t != typeof (Object)) {
				var asset = (Object)Activator.CreateInstance (t, true);
				asset.name = name;
				return asset;
			}
			return null;
		}

		internal static GameObject PlaceholderObject (string name) { return new GameObject (name) { placeholder = true }; }

		internal static Transform PlaceholderChild (Transform parent, string name)
		{
			GameObject go = PlaceholderObject (name);
			go.transform.SetParent (parent, false);
			return go.transform;
		}
	}

	/// <summary>Instantiate: copies a GameObject tree, pointing references inside it at the copies.</summary>
	internal static class Cloner
	{
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (original is GameObject go) return CloneTree (go, position, rotation, parent);
			if (original is Component c) {
				GameObject copy = CloneTree (c.gameObject, position, rotation, parent);
				int index = c.gameObject.components.IndexOf (c);
				return copy.components[index];
			}
			var asset = (Object)Activator.CreateInstance (original.GetType (), true);
			CopyAll (original, asset);
			asset.destroyed = false;
			return asset;
		}

		static GameObject CloneTree (GameObject original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Build (original, map);
			copy.name = original.name + "(Clone)";
			Transform t = copy.transform;
			if (parent != null) t.SetParent (parent, false);
			t.localPosition = original.transform.localPosition;
			t.localRotation = original.transform.localRotation;
			t.localScale = original.transform.localScale;
			if (parent == null) {
				t.position = position ?? original.transform.position;
				t.rotation = rotation ?? original.transform.rotation;
			}
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields (from, (Component)pair.Value, map);
			var before = new List<KeyValuePair<GameObject, bool>> ();
			foreach (GameObject g in Simulation.Subtree (copy)) {
				before.Add (new KeyValuePair<GameObject, bool> (g, false));
				g.selfActive = ((GameObject)map.First (p => p.Value == (object)g).Key).selfActive;
			}
			Simulation.ApplyActivation (before);
			return copy;
		}

		static GameObject Build (GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (original.name) { placeholder = original.placeholder, layer = original.layer, tag = original.tag };
			copy.selfActive = false;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components) {
				if (c is Transform || c.destroyed) continue;
				var cc = (Component)Activator.CreateInstance (c.GetType (), true);
				cc.gameObject = copy;
				copy.components.Add (cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children) {
				GameObject childCopy = Build (child.gameObject, map);
				childCopy.transform.SetParent (copy.transform, false);
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
				childCopy.transform.localScale = child.localScale;
			}
			return copy;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			IEnumerable<FieldInfo> fields = from is MonoBehaviour ? SceneContent.Fields (from.GetType ()) : EngineFields (from.GetType ());
			foreach (FieldInfo f in fields) f.SetValue (to, Remap (f.GetValue (from), map));
		}

		static IEnumerable<FieldInfo> EngineFields (Type type)
		{
			for (Type t = type; t != typeof (Component) && t != typeof (Behaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) yield return f;
		}

		static void CopyAll (object from, object to)
		{
			for (Type t = from.GetType (); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue (to, f.GetValue (from));
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue (o, out Object mapped) ? mapped : o;
			if (value is Array a && typeof (Object).IsAssignableFrom (a.GetType ().GetElementType ())) {
				Array copy = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue (Remap (a.GetValue (i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType ().IsGenericType && typeof (Object).IsAssignableFrom (value.GetType ().GetGenericArguments ()[0])) {
				var copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) copy.Add (Remap (item, map));
				return copy;
			}
			return value;
		}
	}
}
