/*
 * Drives the first scene, Premenu, and the Loading scene, recording each requested scene in Loaded
 * instead of loading it. The Premenu tests compare first-launch defaults with a later launch.
 * Others replace Premenu's level download with a given task through reflection, to see it fall
 * back to the bundled levels.
 */
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The first scene (Premenu) and the Loading scene between scenes.</summary>
public class StartTests : Play
{
	/// <summary>
	/// The parsed levels are static, so each test starts with none and the asserts prove that
	/// Premenu filled them.
	/// </summary>
	public StartTests () { Leveltarget.xmlDoc = null; }

	void RunPremenu ()
	{
		Make ("Premenu", typeof (Premenu));
		// Steps until Premenu asks for a scene, at most 2000 frames, so a stuck start fails
		// instead of hanging.
		for (int i = 0; i < 2000 && Loaded.Count == 0; i++) Simulation.Step ();
	}

	[Fact]
	public void FirstLaunchWritesDefaultsLoadsBundledLevelsAndOpensTheTutorial ()
	{
		RunPremenu ();
		Assert.Equal (100, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Levelsunlocked));
		Assert.Equal ("100000", PlayerPrefs.GetString (Upgradepage.Snippergunsunlocked));
		Assert.Equal ("false", PlayerPrefs.GetString (Premenu.Isshown));
		Assert.Equal ("6", PlayerPrefs.GetString (Upgradepage.Energyavailable));
		Assert.NotNull (Leveltarget.xmlDoc.SelectSingleNode ("Levels/Level1"));
		Assert.Equal (new[] { "Helplevel1" }, Loaded);
		NoScriptErrors ();
	}

	[Fact]
	public void LaterLaunchOpensTheMenuAndKeepsProgress ()
	{
		PlayerPrefs.SetString (Premenu.Isshown, "true");
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 5000);
		RunPremenu ();
		Assert.Equal (new[] { "Menu" }, Loaded);
		Assert.Equal (5000, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		NoScriptErrors ();
	}

	/// <summary>Premenu started, its level download answered by the given task instead of the network.</summary>
	static void Download (Task<string> answer)
	{
		// Reads Premenu's private www request and replaces that request's private task, so the
		// download ends exactly as the given task does.
		object www = typeof (Premenu).GetField ("www", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (Make ("Premenu", typeof (Premenu)).GetComponent<Premenu> ());
		typeof (WWW).GetField ("request", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (www, answer);
	}

	[Fact]
	public void ASlowOrBrokenDownloadFallsBackToTheBundledLevels ()
	{
		// Still in progress at the 10 s watchdog.
		Download (new TaskCompletionSource<string> ().Task);
		// Nothing loads at 9.9 s. By 10.1 s the watchdog has fallen back to the bundled levels and
		// opened Helplevel1.
		Seconds (9.9f);
		Assert.Empty (Loaded);
		Seconds (0.2f);
		Assert.Equal (new[] { "Helplevel1" }, Loaded);
		Assert.NotNull (Leveltarget.xmlDoc.SelectSingleNode ("Levels/Level1"));

		// Finished, but the body is not XML.
		Leveltarget.xmlDoc = null;
		// Loaded still holds the first run's entry, so there are two Helplevel1 entries after this
		// run.
		Download (Task.FromResult ("<html>Bad gateway"));
		Seconds (0.1f);
		Assert.Equal (new[] { "Helplevel1", "Helplevel1" }, Loaded);
		Assert.NotNull (Leveltarget.xmlDoc.SelectSingleNode ("Levels/Level1"));
		NoScriptErrors ();
	}

	[Fact]
	public void LoadingAnimatesItsTextThenLoadsTheNamedScene ()
	{
		Loading.Levelname = "LEVEL2";
		TextMesh text = Make ("Loading", typeof (Loading)).GetComponent<Loading> ().Loadingtext;
		Simulation.Step ();
		Assert.Equal ("Loading.", text.text);
		// A dot is added every 0.15 s. The scene loads between 2.8 s and 3.1 s after the first
		// frame.
		Seconds (0.15f);
		Assert.Equal ("Loading..", text.text);
		Seconds (0.15f);
		Assert.Equal ("Loading...", text.text);
		Seconds (2.5f);
		Assert.Empty (Loaded);
		Seconds (0.3f);
		Assert.Equal (new[] { "LEVEL2" }, Loaded);
		NoScriptErrors ();
	}
}
