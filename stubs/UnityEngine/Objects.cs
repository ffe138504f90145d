// Unity engine stand-in: objects, GameObjects, components and transforms. Not Unity's code: a plain
// model that keeps the state the game's scripts read back, so they build and run without the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		static int nextId = 1;
		readonly int instanceId = nextId++;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags { get; set; }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return instanceId; }

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			bool aGone = !a, bGone = !b;
			if (aGone || bGone) return aGone && bGone;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t)
		{
			if (obj) Simulation.ScheduleDestroy (obj, Time.time + t);
		}
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate (Object original) { return Cloner.Clone (original, null, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone (original, position, rotation, null); }
		public static Object Instantiate (Object original, Transform parent) { return Cloner.Clone (original, null, null, parent); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Cloner.Clone (original, null, null, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone (original, position, rotation, null); }

		public static Object FindObjectOfType (Type type)
		{
			Object[] all = FindObjectsOfType (type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static T[] FindObjectsOfType<T> () where T : Object { return (T[])FindObjectsOfType (typeof (T)); }
		/// <summary>Components of active objects, in an array of the asked type.</summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			var found = new List<Object> ();
			foreach (GameObject go in Simulation.Objects ()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType (go)) found.Add (go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c)) found.Add (c);
			}
			Array result = Array.CreateInstance (type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue (found[i], i);
			return (Object[])result;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool selfActive = true;
		internal bool keep;
		/// <summary>Stands for a scene object the scene would hold: it answers for what it lacks.</summary>
		internal bool placeholder;
		readonly Transform ownTransform;
		string ownTag = "Untagged";

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			ownTransform = new Transform ();
			ownTransform.gameObject = this;
			components.Add (ownTransform);
			Simulation.Register (this);
			foreach (Type t in types) AddComponent (t);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is stored as the tag, and CompareTag is a plain string comparison. Unity
		/// instead reports an error for a tag that is not defined in the project.
		/// </summary>
		public string tag { get { return ownTag; } set { ownTag = value; } }
		public bool activeSelf { get { return selfActive; } }
		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }
		public bool activeInHierarchy {
			get {
				if (destroyed || !selfActive) return false;
				Transform p = ownTransform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		public bool CompareTag (string t) { return ownTag == t; }

		public void SetActive (bool value)
		{
			if (selfActive == value || destroyed) return;
			var before = Simulation.ActiveStates (this);
			selfActive = value;
			Simulation.ApplyActivation (before);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			// RequireComponent on the added type is not read, so no required component is added.
			// Unity adds the components that a class requires when that class is added.
			var c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour) SceneContent.Fill (c);
			if (activeInHierarchy) Simulation.Awaken (c);
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType (c)) return c;
			// On a placeholder, a missing engine component is created and returned. Unity's
			// GetComponent never adds a component and gives null when none matches.
			if (placeholder && SceneContent.IsEngineComponent (type))
				return AddComponent (SceneContent.Concrete (type));
			return null;
		}
		public Component GetComponent (string typeName)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType ().Name == typeName) return c;
			return null;
		}
		public T[] GetComponents<T> () { return Collect<T> (false, true); }
		public T GetComponentInChildren<T> ()
		{
			T[] all = Collect<T> (true, false);
			return all.Length > 0 ? all[0] : default (T);
		}
		public T[] GetComponentsInChildren<T> () { return Collect<T> (true, true); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return Collect<T> (true, includeInactive); }

		internal T[] Collect<T> (bool children, bool includeInactive)
		{
			var list = new List<T> ();
			CollectInto (list, children, includeInactive, true);
			return list.ToArray ();
		}
		void CollectInto<T> (List<T> list, bool children, bool includeInactive, bool top)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (!c.destroyed && c is T t) list.Add (t);
			if (!children) return;
			foreach (Transform child in ownTransform.children.ToArray ())
				child.gameObject.CollectInto (list, true, includeInactive, false);
		}

		public void SendMessage (string method) { Messages.Send (this, method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, object value) { Messages.Send (this, method, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string method, SendMessageOptions options) { Messages.Send (this, method, null, false, options); }
		public void SendMessage (string method, object value, SendMessageOptions options) { Messages.Send (this, method, value, true, options); }
		public void SendMessageUpwards (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Upwards (this, method, value, value != null, options);
		}
		public void SendMessageUpwards (string method, SendMessageOptions options) { Messages.Upwards (this, method, null, false, options); }
		public void BroadcastMessage (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Broadcast (this, method, value, value != null, options);
		}
		public void BroadcastMessage (string method, SendMessageOptions options) { Messages.Broadcast (this, method, null, false, options); }

		public static GameObject Find (string path)
		{
			foreach (GameObject go in Simulation.Objects ()) {
				if (!go.activeInHierarchy) continue;
				if (path.Contains ("/")) {
					string trimmed = path.TrimStart ('/');
					if (go.transform.parent == null && trimmed.StartsWith (go.name + "/")) {
						Transform t = go.transform.Find (trimmed.Substring (go.name.Length + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				} else if (go.name == path) return go;
			}
			return null;
		}
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] all = FindGameObjectsWithTag (tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			var list = new List<GameObject> ();
			foreach (GameObject go in Simulation.Objects ())
				if (go.activeInHierarchy && go.ownTag == tag) list.Add (go);
			return list.ToArray ();
		}
	}

	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag (string t) { return owner.CompareTag (t); }
		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public Component GetComponent (Type type) { return owner.GetComponent (type); }
		public Component GetComponent (string typeName) { return owner.GetComponent (typeName); }
		public T[] GetComponents<T> () { return owner.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return owner.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string method) { owner.SendMessage (method); }
		public void SendMessage (string method, object value) { owner.SendMessage (method, value); }
		public void SendMessage (string method, object value, SendMessageOptions options) { owner.SendMessage (method, value, options); }
		public void SendMessageUpwards (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessageUpwards (method, value, options); }
		public void BroadcastMessage (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.BroadcastMessage (method, value, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) {
					if (value) Simulation.Enable (this); else Simulation.Disable (this);
				}
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print (object message) { Debug.Log (message); }

		public void Invoke (string method, float time) { Timers.Invoke (this, method, time, -1f); }
		public void InvokeRepeating (string method, float time, float repeatRate) { Timers.Invoke (this, method, time, repeatRate); }
		public void CancelInvoke () { Timers.Cancel (this, null); }
		public void CancelInvoke (string method) { Timers.Cancel (this, method); }
		public bool IsInvoking (string method) { return Timers.IsInvoking (this, method); }
		public bool IsInvoking () { return Timers.IsInvoking (this, null); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Coroutines.Start (this, routine, null); }
		public Coroutine StartCoroutine (string method) { return StartCoroutine (method, null); }
		public Coroutine StartCoroutine (string method, object value)
		{
			MethodInfo m = Messages.Find (GetType (), method);
			if (m == null) {
				Debug.LogError ("Coroutine '" + method + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)Messages.Call (this, m, value, value != null);
			return routine == null ? null : Coroutines.Start (this, routine, method);
		}
		public void StopCoroutine (string method) { Coroutines.Stop (this, c => c.method == method); }
		public void StopCoroutine (IEnumerator routine) { Coroutines.Stop (this, c => c.root == routine); }
		public void StopCoroutine (Coroutine routine) { Coroutines.Stop (this, c => c == routine); }
		public void StopAllCoroutines () { Coroutines.Stop (this, c => true); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		Vector3 ownPosition = Vector3.zero;
		Quaternion ownRotation = Quaternion.identity;
		Vector3 ownScale = Vector3.one;

		public Vector3 localPosition { get { return ownPosition; } set { ownPosition = value; } }
		public Quaternion localRotation { get { return ownRotation; } set { ownRotation = value; } }
		public Vector3 localScale { get { return ownScale; } set { ownScale = value; } }
		public Vector3 localEulerAngles { get { return ownRotation.eulerAngles; } set { ownRotation = Quaternion.Euler (value); } }

		public Vector3 position {
			get { return parentTransform == null ? ownPosition : parentTransform.TransformPoint (ownPosition); }
			set { ownPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? ownRotation : parentTransform.rotation * ownRotation; }
			set { ownRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 lossyScale { get { return parentTransform == null ? ownScale : Vector3.Scale (parentTransform.lossyScale, ownScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }
		public void SetParent (Transform newParent) { SetParent (newParent, true); }
		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTransform) return;
			Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
			var before = Simulation.ActiveStates (gameObject);
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
			if (worldPositionStays) {
				position = p; rotation = r;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				ownScale = new Vector3 (Div (s.x, ps.x), Div (s.y, ps.y), Div (s.z, ps.z));
			}
			Simulation.ApplyActivation (before);
		}
		static float Div (float a, float b) { return b == 0 ? 0 : a / b; }

		public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index)
		{
			while (gameObject.placeholder && index >= children.Count) SceneContent.PlaceholderChild (this, "Child" + children.Count);
			return children[index];
		}
		public Transform FindChild (string path) { return Find (path); }
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) {
					// A placeholder makes up each missing path part as a new child. Unity's Find
					// returns null when any part of the path is missing, as happens here for other
					// objects.
					if (!t.gameObject.placeholder) return null;
					next = SceneContent.PlaceholderChild (t, part);
				}
				t = next;
			}
			return t;
		}
		public void DetachChildren () { foreach (Transform c in children.ToArray ()) c.SetParent (null, true); }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 local = Quaternion.Inverse (rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3 (Div (local.x, s.x), Div (local.y, s.y), Div (local.z, s.z));
		}
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

		public void LookAt (Transform target) { LookAt (target.position, Vector3.up); }
		public void LookAt (Vector3 point) { LookAt (point, Vector3.up); }
		public void LookAt (Vector3 point, Vector3 worldUp)
		{
			Vector3 dir = point - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation (dir, worldUp);
		}
		public void Rotate (Vector3 euler) { Rotate (euler, Space.Self); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z), Space.Self); }
		public void Rotate (float x, float y, float z, Space space) { Rotate (new Vector3 (x, y, z), space); }
		public void Rotate (Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler (euler);
			if (space == Space.Self) ownRotation = ownRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate (Vector3 axis, float angle) { ownRotation = ownRotation * Quaternion.AngleAxis (angle, axis); }
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void Translate (Vector3 v) { Translate (v, Space.Self); }
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z), Space.Self); }
		public void Translate (Vector3 v, Space space) { position += space == Space.Self ? TransformDirection (v) : v; }
	}

	[AttributeUsage (AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute (float min, float max) { } }
	[AttributeUsage (AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute { public RequireComponent (Type type) { } }
}
