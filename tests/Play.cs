// The tests' shared helper: each test starts from an empty world and empty PlayerPrefs, builds the
// objects its job touches, and plays it with taps, keys and frames.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play
{
	/// <summary>Scenes asked for with LoadLevel, in order.</summary>
	protected readonly System.Collections.Generic.List<string> Loaded = new System.Collections.Generic.List<string> ();

	protected Play ()
	{
		Debug.ToConsole = false;
		Simulation.Reset ();
		Simulation.SceneLoader = name => Loaded.Add (name);
	}

	/// <summary>A scene object carrying the given scripts, their fields filled as a scene fills them.</summary>
	protected static GameObject Make (string name, params Type[] scripts)
	{
		var go = new GameObject (name);
		foreach (Type t in scripts) go.AddComponent (t);
		return go;
	}

	/// <summary>A tappable object: a box collider at the position, under the parent if given.</summary>
	protected static GameObject Button (string name, Vector3 position, Transform parent = null)
	{
		var go = new GameObject (name);
		go.AddComponent<BoxCollider> ();
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>The main camera at the origin looking along +z.</summary>
	protected static Camera MainCamera (bool orthographic = true)
	{
		var go = new GameObject ("Main Camera") { tag = "MainCamera" };
		Camera cam = go.AddComponent<Camera> ();
		cam.orthographic = orthographic;
		return cam;
	}

	/// <summary>A tap on the object as the player makes it: pointer on it, press, a frame, release, a frame.</summary>
	protected static void Tap (GameObject target, Camera camera = null)
	{
		camera = camera ?? Camera.main;
		Input.SetPointer (camera.WorldToScreenPoint (target.transform.position));
		Input.SetMouseButton (0, true);
		Simulation.Step ();
		Input.SetMouseButton (0, false);
		Simulation.Step ();
	}

	protected static void Key (KeyCode key)
	{
		Input.SetKey (key, true);
		Simulation.Step ();
		Input.SetKey (key, false);
		Simulation.Step ();
	}

	protected static void Seconds (float s) { Simulation.Run (s); }

	/// <summary>No script threw during the run.</summary>
	protected static void NoScriptErrors ()
	{
		Assert.True (Simulation.Exceptions.Count == 0, string.Join ("\n", Simulation.Exceptions.Select (e => e.ToString ())));
	}
}
