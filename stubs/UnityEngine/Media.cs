// Unity engine stand-in: assets (clips, textures, sprites, materials, text), audio, renderers, text
// meshes, animation, lights, immediate GUI and the UI canvas types. Nothing is drawn or heard: each
// keeps the values the game sets and answers from them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { public float length { get; set; } = 1f; }
	public class Texture : Object { public int width { get; set; } = 1; public int height { get; set; } = 1; }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class TextAsset : Object { public string text { get; set; } = ""; }
	public class AnimationClip : Object { public float length { get; set; } = 1f; }
	public class Shader : Object { }
	[System.Flags] public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public class Font : Object { }

	public class Material : Object
	{
		public Material () { shader = new Shader (); }
		public Material (string shaderSource) { shader = new Shader (); }
		public Shader shader { get; set; }
		/// <summary>
		/// The copy keeps the colour, the main texture and its offset but leaves shader null.
		/// Unity's copy takes the source's shader and all its properties, so a renderer's material
		/// instance has a null shader here.
		/// </summary>
		public Material (Material source) { color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		/// <summary>
		/// Only _Color is stored here, and GetColor returns it for any name. Unity keeps a separate
		/// value for each shader property.
		/// </summary>
		public void SetColor (string property, Color value) { if (property == "_Color") color = value; }
		public Color GetColor (string property) { return color; }
	}

	public class AudioSource : Behaviour, IFrameUpdate
	{
		float playingUntil = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		/// <summary>Clips started with PlayOneShot, newest last.</summary>
		public readonly List<AudioClip> OneShots = new List<AudioClip> ();
		public bool isPlaying { get; private set; }
		public void Play ()
		{
			isPlaying = clip != null;
			// The end time ignores pitch. In Unity a pitch of 2 halves how long the clip plays.
			playingUntil = Time.time + (clip == null ? 0 : clip.length);
		}
		public void PlayDelayed (float delay) { Play (); playingUntil += delay; }
		public void PlayOneShot (AudioClip oneShot) { OneShots.Add (oneShot); }
		public void PlayOneShot (AudioClip oneShot, float volumeScale) { OneShots.Add (oneShot); }
		public void Stop () { isPlaying = false; }
		public void Pause () { isPlaying = false; }
		void IFrameUpdate.FrameUpdate () { if (isPlaying && !loop && Time.time >= playingUntil) isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class Renderer : Component
	{
		Material shared = new Material ();
		Material own;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		/// <summary>This renderer's own copy, made on first use as Unity does.</summary>
		public Material material {
			get { if (own == null) own = new Material (shared) { name = shared.name + " (Instance)" }; return own; }
			set { own = value; }
		}
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class LineRenderer : Renderer
	{
		/// <summary>
		/// The position is dropped here, whereas Unity stores it for the line it draws.
		/// </summary>
		public void SetPosition (int index, Vector3 position) { }
	}
	public class TrailRenderer : Renderer { public float time { get; set; } = 5f; }
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName (string name) { return state == name; }
		/// <summary>
		/// This is always 1 here. Unity gives the length in seconds of the current state.
		/// </summary>
		public float length { get { return 1f; } }
	}

	/// <summary>Keeps its parameters and the state last played or crossfaded to.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public float speed { get; set; } = 1f;
		/// <summary>The state last played or crossfaded to.</summary>
		public string CurrentState { get; private set; } = "";
		public void Play (string state) { CurrentState = state; }
		public void Play (string state, int layer) { CurrentState = state; }
		public void CrossFade (string state, float duration) { CurrentState = state; }
		public void CrossFade (string state, float duration, int layer) { CurrentState = state; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) { return new AnimatorStateInfo { state = CurrentState }; }
		public void SetInteger (string name, int value) { parameters[name] = value; }
		public void SetFloat (string name, float value) { parameters[name] = value; }
		public int GetInteger (string name) { return parameters.TryGetValue (name, out object v) && v is int i ? i : 0; }
		public float GetFloat (string name) { return parameters.TryGetValue (name, out object v) && v is float f ? f : 0f; }
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	/// <summary>Legacy animation: the clip last played, with a state per clip name.</summary>
	public class Animation : Behaviour, IFrameUpdate
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		float playingUntil;
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public string CurrentClip { get; private set; } = "";
		public bool isPlaying { get; private set; }
		public AnimationState this[string name] {
			get {
				if (!states.TryGetValue (name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool Play () { return Play (clip != null ? clip.name : CurrentClip); }
		public bool Play (string name, PlayMode mode) { return Play (name); }
		/// <summary>
		/// Any name plays and gives true here, even a name with no clip. Unity returns false for a
		/// clip name the component does not have.
		/// </summary>
		public bool Play (string name)
		{
			CurrentClip = name;
			isPlaying = true;
			AnimationState s = this[name];
			s.time = 0;
			playingUntil = Time.time + s.length / (s.speed == 0 ? 1 : System.Math.Abs (s.speed));
			return true;
		}
		public void CrossFade (string name) { Play (name); }
		public void CrossFade (string name, float fade) { Play (name); }
		public void Stop () { isPlaying = false; }
		public void Rewind () { foreach (AnimationState s in states.Values) s.time = 0; }
		public void Rewind (string name) { this[name].time = 0; }
		void IFrameUpdate.FrameUpdate ()
		{
			if (isPlaying && this[CurrentClip].wrapMode != WrapMode.Loop && wrapMode != WrapMode.Loop && Time.time >= playingUntil) isPlaying = false;
		}
	}

	public class GUIText : Behaviour { public string text { get; set; } = ""; }
	public class GUIStyle { }
	/// <summary>A blank skin with one blank custom style.</summary>
	public class GUISkin : Object { public GUIStyle[] customStyles { get; set; } = { new GUIStyle () }; }
	public static class GUI
	{
		public static GUISkin skin { get; set; }
		public static Color color { get; set; } = Color.white;
		public static void DrawTexture (Rect position, Texture image) { }
	}
}

namespace UnityEngine.UI
{
	public class Canvas : Behaviour { }
	public class CanvasScaler : Behaviour { }
	public class GraphicRaycaster : Behaviour { }
}
