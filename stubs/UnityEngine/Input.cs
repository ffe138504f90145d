// Unity engine stand-in: input. The host and the tests set the pointer, buttons, keys and touches for
// the next frame; mouse presses raycast from Camera.main to send OnMouseDown/OnMouseUp/OnMouseUpAsButton.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Escape = 27, Space = 32, C = 99, Z = 122, UpArrow = 273, DownArrow = 274, RightControl = 305, LeftControl = 306 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Vector3 pointer, lastPointer, nextPointer;
		static readonly bool[] buttons = new bool[3], lastButtons = new bool[3], nextButtons = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> (), lastKeys = new HashSet<KeyCode> (), nextKeys = new HashSet<KeyCode> ();
		static Touch[] touchList = new Touch[0], nextTouches = new Touch[0];
		static GameObject pressed;

		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButton (int b) { return buttons[b]; }
		public static bool GetMouseButtonDown (int b) { return buttons[b] && !lastButtons[b]; }
		public static bool GetMouseButtonUp (int b) { return !buttons[b] && lastButtons[b]; }
		public static bool GetKey (KeyCode k) { return keys.Contains (k); }
		public static bool GetKeyDown (KeyCode k) { return keys.Contains (k) && !lastKeys.Contains (k); }
		public static bool GetKeyUp (KeyCode k) { return !keys.Contains (k) && lastKeys.Contains (k); }
		/// <summary>
		/// Any axis other than the two mouse axes gives 0 here. Unity reads every axis set up in
		/// its Input Manager, such as Horizontal and Vertical from the keyboard.
		/// </summary>
		public static float GetAxis (string axis)
		{
			if (axis == "Mouse X") return (pointer.x - lastPointer.x) * 0.1f;
			if (axis == "Mouse Y") return (pointer.y - lastPointer.y) * 0.1f;
			return 0f;
		}
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch (int i) { return touchList[i]; }
		public static Touch[] touches { get { return (Touch[])touchList.Clone (); } }

		/// <summary>The pointer (mouse) position for the next frames, in screen pixels.</summary>
		public static void SetPointer (Vector3 screenPoint) { nextPointer = screenPoint; }
		public static void SetMouseButton (int button, bool down) { nextButtons[button] = down; }
		public static void SetKey (KeyCode key, bool down) { if (down) nextKeys.Add (key); else nextKeys.Remove (key); }
		/// <summary>The touches of the next frame only.</summary>
		public static void SetTouches (params Touch[] list) { nextTouches = list; }

		internal static void Clear ()
		{
			pointer = lastPointer = nextPointer = Vector3.zero;
			for (int i = 0; i < 3; i++) buttons[i] = lastButtons[i] = nextButtons[i] = false;
			keys.Clear (); lastKeys.Clear (); nextKeys.Clear ();
			touchList = nextTouches = new Touch[0];
			pressed = null;
		}

		internal static void BeginFrame ()
		{
			lastPointer = pointer;
			pointer = nextPointer;
			for (int i = 0; i < 3; i++) { lastButtons[i] = buttons[i]; buttons[i] = nextButtons[i]; }
			lastKeys.Clear (); lastKeys.UnionWith (keys);
			keys.Clear (); keys.UnionWith (nextKeys);
			touchList = nextTouches;
			nextTouches = new Touch[0];
			MouseEvents ();
		}

		static GameObject UnderPointer ()
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			RaycastHit hit;
			return Physics.Raycast (cam.ScreenPointToRay (pointer), out hit, cam.farClipPlane) ? hit.collider.gameObject : null;
		}

		/// <summary>
		/// Only OnMouseDown, OnMouseUp and OnMouseUpAsButton are sent here, and only for the left
		/// button. Unity also sends OnMouseDrag while the button is held, and OnMouseEnter,
		/// OnMouseOver and OnMouseExit as the pointer moves.
		/// </summary>
		static void MouseEvents ()
		{
			if (GetMouseButtonDown (0)) {
				pressed = UnderPointer ();
				if (pressed) pressed.SendMessage ("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			if (GetMouseButtonUp (0) && pressed) {
				GameObject target = pressed;
				pressed = null;
				target.SendMessage ("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				if (UnderPointer () == target) target.SendMessage ("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
