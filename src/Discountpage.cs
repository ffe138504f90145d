using UnityEngine;

/// <summary>
/// The discount popup of the level map, on the popup's own object (Levelselection.Discountset).
/// </summary>
public class Discountpage : MonoBehaviour {

	public static Discountpage Instance;

	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// Fades every part of the popup out, then parks it off screen at y 30 once the fades are done.
	/// </summary>
	public void Discountclose ()
	{
		foreach (Transform Child in transform) {
			iTween.FadeTo (Child.gameObject, iTween.Hash ("a", 0, "time", 0.15, "delay", 0.25f));
		}
		iTween.MoveTo (gameObject, iTween.Hash ("y", 30, "time", 0.15, "delay", 0.5f));
	}
}
