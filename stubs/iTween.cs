// A small working replacement of the iTween plug-in for the game's tweens, written from the game's
// calls; it is not the plug-in's code. Each tween is an iTween component on its target that waits
// its delay, changes its target over its time (or distance / speed) and ends on the exact target
// value; a punch or a shake ends where it started. Keys are case-insensitive, numbers of any
// numeric type are accepted, "easetype" takes an EaseType or its name in any case.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Each call adds one iTween component to its target, and Launch copies only the string keys into a
/// case-insensitive table. Update counts down the delay and then calls Begin, which reads the start
/// values and kills running tweens of the same family on the object. After that, Apply runs every
/// frame; when there is no loop, the last frame writes the end values, destroys the component and
/// sends "complete". The by, shake and punch tweens (and add for rotation) write an offset on a
/// tracked base, so other changes to the transform are kept.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
	}

	public enum LoopType { none, loop, pingPong }

	enum Kind
	{
		MoveTo, MoveFrom, MoveBy, ScaleTo, ScaleFrom, ScaleBy, RotateTo, RotateBy, RotateAdd,
		ColorTo, ColorFrom, AudioTo, ValueTo, ShakePosition, ShakeRotation, PunchScale
	}

	const float Eps = 1e-5f;
	/// <summary>Every tween not yet finished or stopped, for Stop() and Stop(type).</summary>
	static readonly List<iTween> live = new List<iTween> ();

	Hashtable args;
	Kind kind;
	string family;
	float time = 1f, delay, clock, elapsed;
	bool ignoreTimeScale, isLocal, running, stopped;
	LoopType loopType;
	string easeFamily = "Linear";
	int easeMode, cycle;

	// Absolute tweens: from/to values (vectors, euler angles, packed values).
	Vector3 v0, v1;
	Quaternion qEnd;
	Vector3[] path;
	float[] pathLength;
	// Relative tweens (by, add, shake, punch): the untouched base, the value last written and the offset in it.
	Vector3 amount, vBase, vLast, vLastOff;
	Quaternion qBase, qLast, qLastOff = Quaternion.identity;
	System.Random shakeRandom;
	// Colours, audio and values.
	readonly List<Component> colorTargets = new List<Component> ();
	readonly List<Color> c0 = new List<Color> (), c1 = new List<Color> ();
	AudioSource audioSource;
	float volume0, volume1, pitch0, pitch1;
	Color value0, value1;
	int valueKind;

	// ---- Public API -----------------------------------------------------------------------------

	/// <summary>Key/value pairs into a Hashtable, as the plug-in's Hash.</summary>
	public static Hashtable Hash (params object[] args)
	{
		var table = new Hashtable (args.Length / 2);
		if (args.Length % 2 != 0) {
			Debug.LogError ("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2) if (args[i] != null) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, Kind.MoveTo); }
	public static void MoveFrom (GameObject target, Hashtable args) { Launch (target, args, Kind.MoveFrom); }
	public static void MoveBy (GameObject target, Hashtable args) { Launch (target, args, Kind.MoveBy); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, args, Kind.ScaleTo); }
	public static void ScaleFrom (GameObject target, Hashtable args) { Launch (target, args, Kind.ScaleFrom); }
	public static void ScaleBy (GameObject target, Hashtable args) { Launch (target, args, Kind.ScaleBy); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch (target, args, Kind.RotateTo); }
	public static void RotateBy (GameObject target, Hashtable args) { Launch (target, args, Kind.RotateBy); }
	public static void RotateAdd (GameObject target, Hashtable args) { Launch (target, args, Kind.RotateAdd); }
	public static void ColorTo (GameObject target, Hashtable args) { Launch (target, args, Kind.ColorTo); }
	public static void ColorFrom (GameObject target, Hashtable args) { Launch (target, args, Kind.ColorFrom); }
	public static void FadeTo (GameObject target, Hashtable args) { Launch (target, args, Kind.ColorTo); }
	public static void FadeTo (GameObject target, float alpha, float time) { FadeTo (target, Hash ("alpha", alpha, "time", time)); }
	public static void AudioTo (GameObject target, Hashtable args) { Launch (target, args, Kind.AudioTo); }
	public static void ValueTo (GameObject target, Hashtable args) { Launch (target, args, Kind.ValueTo); }
	public static void PunchScale (GameObject target, Hashtable args) { Launch (target, args, Kind.PunchScale); }
	public static void ShakePosition (GameObject target, Hashtable args) { Launch (target, args, Kind.ShakePosition); }
	public static void ShakeRotation (GameObject target, Hashtable args) { Launch (target, args, Kind.ShakeRotation); }

	/// <summary>Stops every tween.</summary>
	public static void Stop ()
	{
		foreach (iTween t in live.ToArray ()) t.Kill ();
		live.Clear ();
	}
	/// <summary>Stops the tweens of one type ("move", "scale", "rotate", "color", "audio", "value", "shake", "punch").</summary>
	public static void Stop (string type)
	{
		foreach (iTween t in live.ToArray ()) if (t.OfType (type)) t.Kill ();
	}
	/// <summary>Stops every tween on the object.</summary>
	public static void Stop (GameObject target) { Stop (target, false); }
	public static void Stop (GameObject target, bool includechildren)
	{
		if (!target) return;
		foreach (iTween t in includechildren ? target.GetComponentsInChildren<iTween> (true) : target.GetComponents<iTween> ()) t.Kill ();
	}
	public static void Stop (GameObject target, string type)
	{
		if (!target) return;
		foreach (iTween t in target.GetComponents<iTween> ()) if (t.OfType (type)) t.Kill ();
	}

	// ---- Setting up -----------------------------------------------------------------------------

	static void Launch (GameObject target, Hashtable raw, Kind kind)
	{
		if (!target) return;
		var table = new Hashtable (StringComparer.OrdinalIgnoreCase);
		if (raw != null)
			foreach (DictionaryEntry e in raw) if (e.Key is string k) table[k] = e.Value;
		iTween t = target.AddComponent<iTween> ();
		t.Setup (table, kind);
	}

	void Setup (Hashtable table, Kind what)
	{
		args = table;
		kind = what;
		switch (kind) {
			case Kind.MoveTo: case Kind.MoveFrom: case Kind.MoveBy: family = "move"; break;
			case Kind.ScaleTo: case Kind.ScaleFrom: case Kind.ScaleBy: family = "scale"; break;
			case Kind.RotateTo: case Kind.RotateBy: case Kind.RotateAdd: family = "rotate"; break;
			case Kind.ColorTo: case Kind.ColorFrom: family = "color"; break;
			case Kind.AudioTo: family = "audio"; break;
			case Kind.ValueTo: family = "value"; break;
			case Kind.ShakePosition: family = "shakeposition"; break;
			case Kind.ShakeRotation: family = "shakerotation"; break;
			default: family = "punchscale"; break;
		}
		time = Math.Max (0f, Num (args["time"], 1f));
		delay = Math.Max (0f, Num (args["delay"], 0f));
		ignoreTimeScale = Flag (args["ignoretimescale"], false);
		isLocal = Flag (args["islocal"], false);
		object loop = args["looptype"];
		if (loop is LoopType lt) loopType = lt;
		else if (loop is string ls) Enum.TryParse (ls, true, out loopType);
		SetEase (args["easetype"]);
		live.RemoveAll (t => !t || !t.gameObject);
		live.Add (this);
	}

	void SetEase (object value)
	{
		EaseType ease = EaseType.easeOutExpo;
		if (value is EaseType e) ease = e;
		else if (value is string s && !Enum.TryParse (s, true, out ease)) ease = EaseType.easeOutExpo;
		string n = ease.ToString ();
		// The "spring" ease becomes easeOutBack in this stub, whereas the plug-in has its own
		// spring curve.
		if (ease == EaseType.spring) { easeFamily = "Back"; easeMode = 1; }
		else if (n.StartsWith ("easeInOut")) { easeFamily = n.Substring (9); easeMode = 2; }
		else if (n.StartsWith ("easeIn")) { easeFamily = n.Substring (6); easeMode = 0; }
		else if (n.StartsWith ("easeOut")) { easeFamily = n.Substring (7); easeMode = 1; }
		else easeFamily = "Linear";
	}

	bool OfType (string type)
	{
		return type != null && family.StartsWith (type.ToLowerInvariant ());
	}

	void Kill ()
	{
		live.Remove (this);
		if (stopped || !this || !gameObject) return;
		stopped = true;
		Destroy (this);
	}

	void OnDestroy () { live.Remove (this); }

	// ---- Running --------------------------------------------------------------------------------

	void Update ()
	{
		if (stopped || args == null) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!running) {
			clock += dt;
			if (clock < delay - Eps) return;
			running = true;
			elapsed = clock - delay;
			Begin ();
			if (stopped) return;
			Callback ("start", null, false);
			if (stopped) return;
		} else elapsed += dt;

		if (loopType == LoopType.none) {
			if (elapsed >= time - Eps) {
				Apply (1f, true);
				if (kind != Kind.ValueTo) Callback ("update", null, false);
				stopped = true;
				live.Remove (this);
				Destroy (this);
				Callback ("complete", null, false);
				return;
			}
			Apply (elapsed / time, false);
		} else {
			float period = Math.Max (time, 1e-3f);
			int n = (int)Math.Floor ((elapsed + Eps) / period);
			if (n > 0) { elapsed = Math.Max (0f, elapsed - n * period); cycle += n; }
			float p = elapsed / period;
			Apply (loopType == LoopType.pingPong && cycle % 2 == 1 ? 1f - p : p, false);
		}
		if (!stopped && kind != Kind.ValueTo) Callback ("update", null, false);
	}

	/// <summary>Reads the start values when the delay is over, and stops running tweens it replaces.</summary>
	void Begin ()
	{
		if (family != "value") {
			bool children = family == "color" && Flag (args["includechildren"], true);
			foreach (iTween other in children ? GetComponentsInChildren<iTween> (true) : GetComponents<iTween> ())
				if (other != this && other.running && !other.stopped && other.family == family) other.Kill ();
		}
		Vector3 v;
		switch (kind) {
			case Kind.MoveTo:
			case Kind.MoveFrom:
				v0 = v1 = Position ();
				if (kind == Kind.MoveTo && args.ContainsKey ("path")) { BeginPath (); break; }
				if (ReadVector (args["position"], out v)) v1 = v;
				v1 = Axes (v1);
				if (kind == Kind.MoveFrom) { Vector3 t = v0; v0 = v1; v1 = t; SetPosition (v0); }
				SpeedTime (Vector3.Distance (v0, v1));
				break;
			case Kind.MoveBy:
				amount = Amount (Vector3.zero);
				if (!(args["space"] is Space sp && sp == Space.World)) amount = transform.rotation * amount;
				isLocal = false;
				StartRelative (Position ());
				SpeedTime (amount.magnitude);
				break;
			case Kind.ScaleTo:
			case Kind.ScaleFrom:
			case Kind.ScaleBy:
				v0 = v1 = transform.localScale;
				if (kind == Kind.ScaleBy) v1 = Vector3.Scale (v0, Amount (Vector3.one));
				else {
					if (args["scale"] is Transform st) v1 = st.localScale;
					else if (ReadVector (args["scale"], out v)) v1 = v;
					v1 = Axes (v1);
				}
				if (kind == Kind.ScaleFrom) { Vector3 t = v0; v0 = v1; v1 = t; transform.localScale = v0; }
				SpeedTime (Vector3.Distance (v0, v1));
				break;
			case Kind.RotateTo:
				v0 = isLocal ? transform.localEulerAngles : transform.eulerAngles;
				Vector3 target = v0;
				if (args["rotation"] is Transform rt) target = isLocal ? rt.localEulerAngles : rt.eulerAngles;
				else if (ReadVector (args["rotation"], out v)) target = v;
				target = Axes (target);
				qEnd = Quaternion.Euler (target);
				v1 = new Vector3 (v0.x + Turn (target.x - v0.x), v0.y + Turn (target.y - v0.y), v0.z + Turn (target.z - v0.z));
				SpeedTime (Vector3.Distance (v0, v1));
				break;
			case Kind.RotateBy:
			case Kind.RotateAdd:
				amount = Amount (Vector3.zero) * (kind == Kind.RotateBy ? 360f : 1f);
				StartRotation ();
				SpeedTime (amount.magnitude);
				break;
			case Kind.ColorTo:
			case Kind.ColorFrom:
				BeginColor ();
				break;
			case Kind.AudioTo:
				audioSource = args["audiosource"] as AudioSource;
				if (!audioSource) audioSource = GetComponent<AudioSource> ();
				if (!audioSource) break;
				volume0 = volume1 = audioSource.volume;
				pitch0 = pitch1 = audioSource.pitch;
				volume1 = Num (args["volume"], volume0);
				pitch1 = Num (args["pitch"], pitch0);
				break;
			case Kind.ValueTo:
				value0 = Pack (args["from"], out valueKind);
				value1 = Pack (args["to"], out int toKind);
				if (toKind > valueKind) valueKind = toKind;
				break;
			case Kind.ShakePosition:
			case Kind.PunchScale:
				amount = Amount (Vector3.zero);
				// The fixed seed gives the same shake sequence on every run, whereas the plug-in
				// draws its shakes from UnityEngine.Random.
				shakeRandom = new System.Random (7);
				StartRelative (kind == Kind.PunchScale ? transform.localScale : Position ());
				break;
			case Kind.ShakeRotation:
				amount = Amount (Vector3.zero);
				shakeRandom = new System.Random (7);
				StartRotation ();
				break;
		}
	}

	void BeginPath ()
	{
		var nodes = new List<Vector3> ();
		if (Flag (args["movetopath"], true)) nodes.Add (v0);
		if (args["path"] is Vector3[] points) nodes.AddRange (points);
		else if (args["path"] is Transform[] marks)
			foreach (Transform m in marks) if (m) nodes.Add (isLocal ? m.localPosition : m.position);
		if (nodes.Count == 0) nodes.Add (v0);
		path = nodes.ToArray ();
		pathLength = new float[path.Length];
		for (int i = 1; i < path.Length; i++) pathLength[i] = pathLength[i - 1] + Vector3.Distance (path[i - 1], path[i]);
		SpeedTime (pathLength[path.Length - 1]);
	}

	void BeginColor ()
	{
		var found = new List<Component> ();
		if (Flag (args["includechildren"], true)) found.AddRange (GetComponentsInChildren<Component> (true));
		else found.AddRange (GetComponents<Component> ());
		foreach (Component c in found) {
			if (!(c is Renderer || c is TextMesh || c is Light)) continue;
			Color start = GetColor (c), end = start;
			if (args["color"] is Color col) end = col;
			if (args.ContainsKey ("r")) end.r = Num (args["r"], end.r);
			if (args.ContainsKey ("g")) end.g = Num (args["g"], end.g);
			if (args.ContainsKey ("b")) end.b = Num (args["b"], end.b);
			if (args.ContainsKey ("a")) end.a = Num (args["a"], end.a);
			if (args.ContainsKey ("alpha")) end.a = Num (args["alpha"], end.a);
			else if (args.ContainsKey ("amount")) end.a = Num (args["amount"], end.a);
			colorTargets.Add (c);
			if (kind == Kind.ColorFrom) { c0.Add (end); c1.Add (start); SetColor (c, end); }
			else { c0.Add (start); c1.Add (end); }
		}
	}

	void SpeedTime (float distance)
	{
		if (args.ContainsKey ("speed")) {
			float speed = Num (args["speed"], 0f);
			if (speed > 0f) time = distance / speed;
		}
	}

	/// <summary>Sets the tween to progress p (0..1); the final frame writes the exact end values.</summary>
	void Apply (float p, bool final)
	{
		float e = final ? 1f : Ease (p);
		switch (kind) {
			case Kind.MoveTo:
			case Kind.MoveFrom:
				SetPosition (path != null ? PathPoint (e) : Lerp (v0, v1, e));
				break;
			case Kind.MoveBy:
				DriveVector (amount * e);
				break;
			case Kind.ScaleTo:
			case Kind.ScaleFrom:
			case Kind.ScaleBy:
				transform.localScale = Lerp (v0, v1, e);
				break;
			case Kind.RotateTo:
				Quaternion r = final ? qEnd : Quaternion.Euler (Lerp (v0, v1, e));
				if (isLocal) transform.localRotation = r; else transform.rotation = r;
				break;
			case Kind.RotateBy:
			case Kind.RotateAdd:
				DriveRotation (final ? amount : amount * e);
				break;
			case Kind.ColorTo:
			case Kind.ColorFrom:
				for (int i = 0; i < colorTargets.Count; i++)
					if (colorTargets[i]) SetColor (colorTargets[i], final ? c1[i] : Lerp (c0[i], c1[i], e));
				break;
			case Kind.AudioTo:
				if (!audioSource) break;
				audioSource.volume = final ? volume1 : volume0 + (volume1 - volume0) * e;
				audioSource.pitch = final ? pitch1 : pitch0 + (pitch1 - pitch0) * e;
				break;
			case Kind.ValueTo:
				Callback ("update", Unpack (final ? value1 : Lerp (value0, value1, e), valueKind), true);
				break;
			case Kind.ShakePosition:
				DriveVector (final ? Vector3.zero : Shake (p));
				break;
			case Kind.ShakeRotation:
				DriveRotation (final ? Vector3.zero : Shake (p));
				break;
			case Kind.PunchScale:
				// This punch curve is a sine over one and a half periods that fades linearly to
				// zero, not the plug-in's own punch curve.
				DriveVector (final ? Vector3.zero : amount * (float)(Math.Sin (p * Math.PI * 3) * (1 - p)));
				break;
		}
	}

	Vector3 Shake (float p)
	{
		float left = 1f - p;
		return new Vector3 (amount.x * left * Rand (), amount.y * left * Rand (), amount.z * left * Rand ());
	}
	float Rand () { return (float)(shakeRandom.NextDouble () * 2 - 1); }

	Vector3 PathPoint (float e)
	{
		float total = pathLength[path.Length - 1];
		if (path.Length == 1 || total <= 0f) return path[path.Length - 1];
		if (e >= 1f) return path[path.Length - 1];
		float d = e * total;
		for (int i = 1; i < path.Length; i++) {
			if (d > pathLength[i] && i < path.Length - 1) continue;
			float segment = pathLength[i] - pathLength[i - 1];
			// Paths follow straight segments between nodes in this stub, whereas the plug-in moves
			// along a curved spline through them.
			return Lerp (path[i - 1], path[i], segment <= 0f ? 1f : (d - pathLength[i - 1]) / segment);
		}
		return path[path.Length - 1];
	}

	// ---- Relative tweens: they add an offset to whatever else moves the object ----------------

	Vector3 RelativeValue () { return kind == Kind.PunchScale ? transform.localScale : Position (); }

	void StartRelative (Vector3 start) { vBase = vLast = start; vLastOff = Vector3.zero; }

	void DriveVector (Vector3 offset)
	{
		Vector3 current = RelativeValue ();
		if (!Same (current, vLast)) vBase = current - vLastOff;
		if (kind == Kind.PunchScale) transform.localScale = vBase + offset; else SetPosition (vBase + offset);
		vLast = RelativeValue ();
		vLastOff = offset;
	}

	void StartRotation () { qBase = qLast = transform.localRotation; qLastOff = Quaternion.identity; }

	void DriveRotation (Vector3 euler)
	{
		Quaternion current = transform.localRotation, offset = Quaternion.Euler (euler);
		if (!Same (current, qLast)) qBase = current * Quaternion.Inverse (qLastOff);
		transform.localRotation = qBase * offset;
		qLast = transform.localRotation;
		qLastOff = offset;
	}

	Vector3 Position () { return isLocal ? transform.localPosition : transform.position; }
	void SetPosition (Vector3 p) { if (isLocal) transform.localPosition = p; else transform.position = p; }

	// ---- Callbacks ----------------------------------------------------------------------------

	/// <summary>Sends "on" + what to its target object (default this one) with its params, or the value.</summary>
	void Callback (string what, object value, bool hasValue)
	{
		object method = args["on" + what];
		if (method == null) return;
		object param = hasValue ? value : args["on" + what + "params"];
		if (method is string name) {
			object target = args["on" + what + "target"];
			GameObject receiver = target is GameObject go ? go : target is Component c && c ? c.gameObject : target == null ? gameObject : null;
			if (receiver) receiver.SendMessage (name, param, SendMessageOptions.DontRequireReceiver);
		} else if (method is Delegate d) {
			try {
				d.DynamicInvoke (d.Method.GetParameters ().Length == 0 ? null : new[] { param });
			} catch (System.Reflection.TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
		}
	}

	// ---- Values from the table ------------------------------------------------------------------

	static float Num (object value, float fallback)
	{
		if (value == null || value is bool) return fallback;
		try { return Convert.ToSingle (value, CultureInfo.InvariantCulture); } catch (Exception) { return fallback; }
	}

	static bool Flag (object value, bool fallback)
	{
		if (value is bool b) return b;
		if (value is string s && bool.TryParse (s, out bool parsed)) return parsed;
		return value == null ? fallback : Num (value, 0f) != 0f;
	}

	static bool ReadVector (object value, out Vector3 v)
	{
		if (value is Vector3 v3) { v = v3; return true; }
		if (value is Vector2 v2) { v = new Vector3 (v2.x, v2.y, 0f); return true; }
		if (value is Transform t && t) { v = t.position; return true; }
		v = Vector3.zero;
		return false;
	}

	/// <summary>The value with the "x", "y", "z" keys given replacing its components.</summary>
	Vector3 Axes (Vector3 v)
	{
		return new Vector3 (Num (args["x"], v.x), Num (args["y"], v.y), Num (args["z"], v.z));
	}

	/// <summary>"amount" (a Vector3) or the "x", "y", "z" keys, the missing ones at fallback.</summary>
	Vector3 Amount (Vector3 fallback)
	{
		if (ReadVector (args["amount"], out Vector3 v)) fallback = v;
		return Axes (fallback);
	}

	static Color Pack (object value, out int packed)
	{
		if (value is Color c) { packed = 3; return c; }
		if (value is Vector3 v3) { packed = 2; return new Color (v3.x, v3.y, v3.z, 0f); }
		if (value is Vector2 v2) { packed = 1; return new Color (v2.x, v2.y, 0f, 0f); }
		packed = 0;
		return new Color (Num (value, 0f), 0f, 0f, 0f);
	}

	static object Unpack (Color c, int packed)
	{
		switch (packed) {
			case 3: return c;
			case 2: return new Vector3 (c.r, c.g, c.b);
			case 1: return new Vector2 (c.r, c.g);
			default: return c.r;
		}
	}

	// ---- Colours --------------------------------------------------------------------------------

	static Color GetColor (Component c)
	{
		if (c is SpriteRenderer sr) return sr.color;
		if (c is Renderer r) return r.material.color;
		if (c is TextMesh tm) return tm.color;
		if (c is Light l) return l.color;
		return Color.white;
	}

	static void SetColor (Component c, Color value)
	{
		if (c is SpriteRenderer sr) sr.color = value;
		else if (c is Renderer r) r.material.color = value;
		else if (c is TextMesh tm) tm.color = value;
		else if (c is Light l) l.color = value;
	}

	// ---- Small maths ----------------------------------------------------------------------------

	static Vector3 Lerp (Vector3 a, Vector3 b, float t)
	{
		return t == 1f ? b : new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	static Color Lerp (Color a, Color b, float t)
	{
		return t == 1f ? b : new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}

	/// <summary>An angle difference brought into -180..180, for the shorter way round.</summary>
	static float Turn (float degrees)
	{
		degrees %= 360f;
		if (degrees > 180f) degrees -= 360f;
		else if (degrees < -180f) degrees += 360f;
		return degrees;
	}

	static bool Same (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
	static bool Same (Quaternion a, Quaternion b) { return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w; }

	float Ease (float t)
	{
		if (easeMode == 0) return EaseIn (easeFamily, t);
		if (easeMode == 1) return 1f - EaseIn (easeFamily, 1f - t);
		return t < 0.5f ? EaseIn (easeFamily, 2f * t) / 2f : 1f - EaseIn (easeFamily, 2f - 2f * t) / 2f;
	}

	static float EaseIn (string family, float t)
	{
		switch (family) {
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Quart": return t * t * t * t;
			case "Quint": return t * t * t * t * t;
			case "Sine": return (float)(1 - Math.Cos (t * Math.PI / 2));
			case "Expo": return t <= 0f ? 0f : (float)Math.Pow (2, 10 * (t - 1));
			case "Circ": return (float)(1 - Math.Sqrt (Math.Max (0, 1 - t * t)));
			case "Back": return t * t * (2.70158f * t - 1.70158f);
			case "Bounce": return 1f - BounceOut (1f - t);
			case "Elastic":
				if (t <= 0f || t >= 1f) return t;
				return (float)(-Math.Pow (2, 10 * (t - 1)) * Math.Sin ((t - 1.075) * 2 * Math.PI / 0.3));
			default: return t;
		}
	}

	static float BounceOut (float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}

/// <summary>A named path of nodes placed in the scene, as the plug-in's path component.</summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3> ();

	/// <summary>The nodes of the active path with this name (any case), or null when there is none.</summary>
	public static Vector3[] GetPath (string requestedName)
	{
		foreach (iTweenPath p in FindObjectsOfType<iTweenPath> ())
			if (string.Equals (p.pathName, requestedName, StringComparison.OrdinalIgnoreCase)) return p.nodes.ToArray ();
		Debug.Log ("No path with the name '" + requestedName + "' exists.");
		return null;
	}
}
