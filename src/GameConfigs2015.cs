using UnityEngine;
using System.Collections;
using Parse;

/// <summary>
/// The backend counters and the shared settings read from the backend: quits per level and
/// rewarded videos watched, the promoted game's address, the install referrer, and the free
/// energy a push gives.
/// </summary>
public class GameConfigs2015 : MonoBehaviour {
	public static GameConfigs2015 mee;
	// Counts quits per level, under "L" plus the level number.
	public static ParseObject myQuits;
	// Counts other events, such as rewarded videos shown ("VAds").
	public static ParseObject myOthers;
	public static string DownLoadFreegameData = "http://links.example/unfinishedmission/freegame";
	// The install referrer; empty when the game was installed without one.
	public static string myrefff = string.Empty;
	// Set by a "fulllives" push; the free energy can then be claimed once.
	public bool GotUnlimitedLives;

	void Awake()
	{
		mee = this;
		myQuits = new ParseObject("Quits");
		myOthers = new ParseObject("Others");
	}

	/// <summary>
	/// Claims the free energy a push has given: the energy is filled up. Without such a push
	/// nothing is given.
	/// </summary>
	public static void cliamNow()
	{
		if (!mee || !mee.GotUnlimitedLives)
		{
			Debug.Log("No free energy to claim");
			return;
		}
		mee.GotUnlimitedLives = false;
		// AddLives stops at the maximum, so this fills the energy.
		CountTimer.Instance.AddLives(CountTimer.Maxlives);
	}
}
