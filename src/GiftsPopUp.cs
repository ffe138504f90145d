using UnityEngine;

/// <summary>
/// The gift button, on its own object. It sits on the level map and moves to its place on the
/// upgrade screen while that screen is up.
/// </summary>
public class GiftsPopUp : MonoBehaviour {

	public static GiftsPopUp Instance;
	/// <summary>
	/// Where the button goes on the upgrade screen, authored like the scene's positions.
	/// </summary>
	public Vector3 Upgradepos;
	Vector3 Orgpos;

	void Awake ()
	{
		Instance = this;
		// Taken before any screen adjustment, so both places are mapped the same way below.
		Orgpos = transform.position;
	}

	/// <summary>
	/// Moves in when the upgrade screen comes up, 1.25 s after the map starts to leave.
	/// </summary>
	public void SetInUpgradePos ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", UIResolutionSet.checkPosition (Upgradepos), "time", 0.25, "delay", 1.25, "easetype", "Linear"));
	}

	public void SetGiftOrgPos ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position", UIResolutionSet.checkPosition (Orgpos), "time", 0.25, "delay", 0.5, "easetype", "Linear"));
	}
}
