using UnityEngine;

/// <summary>
/// Screen positions and x-scales in the scenes are authored for a 16:9 screen. On another screen
/// shape they are stretched by the ratio of the two aspects, so that something placed near an
/// edge stays near that edge; on a 16:9 screen they come back unchanged.
/// </summary>
public class UIResolutionSet {

	// The reference shape as whole numbers, so that a 16:9 screen gives a factor of exactly 1.
	const int Referencewidth = 16;
	const int Referenceheight = 9;

	static float Aspectfactor ()
	{
		return (float)(Screen.width * Referenceheight) / (Screen.height * Referencewidth);
	}

	/// <summary>
	/// The position with its x mapped to the current screen; y and z are kept.
	/// </summary>
	public static Vector3 checkPosition (Vector3 Pos)
	{
		Pos.x = newPosX (Pos.x);
		return Pos;
	}

	public static float newPosX (float Posx)
	{
		return Posx * Aspectfactor ();
	}

	public static float newScaleValue (float Scalevalue)
	{
		return Scalevalue * Aspectfactor ();
	}
}
