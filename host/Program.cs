// The start: builds the first scene (one GameObject carrying Premenu), runs frames until Premenu
// asks for its next scene, and prints the log and that scene's name. Saved values are kept in a
// file beside the build between runs.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main ()
	{
		Simulation.Reset ();
		PlayerPrefs.KeepInFile (Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt"));
		string next = null;
		Simulation.SceneLoader = name => next = name;
		new GameObject ("Premenu").AddComponent<Premenu> ();
		for (int frame = 0; frame < 5000 && next == null; frame++) Simulation.Step ();
		Console.WriteLine ("Next scene: " + (next ?? "(none)"));
		return next == null || Simulation.Exceptions.Count > 0 ? 1 : 0;
	}
}
