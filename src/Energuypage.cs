using UnityEngine;

/// <summary>
/// The energy page of the Menu scene: one bar per energy held. Energycount mirrors the saved
/// "GameLifes"; it follows the timer's count events and every Checkbars.
/// </summary>
public class Energuypage : MonoBehaviour {

	public GameObject Energyset;
	public GameObject[] Bars;
	public int Energycount;
	public static Energuypage Mee;

	void Awake ()
	{
		Mee = this;
	}

	void OnEnable ()
	{
		CountTimer.UpdateLivesTextEvent += Checkbars;
	}

	void OnDisable ()
	{
		CountTimer.UpdateLivesTextEvent -= Checkbars;
	}

	void Start ()
	{
		// The page starts off screen, at y 30 like the other popups.
		iTween.MoveTo (Energyset, iTween.Hash ("y", 30, "time", 0.01));
		Checkbars (PlayerPrefs.GetInt ("GameLifes"));
	}

	/// <summary>
	/// Shows the first Count bars and hides the rest.
	/// </summary>
	public void Checkbars (int Count)
	{
		Energycount = Count;
		for (int i = 0; i < Bars.Length; i++) {
			Bars [i].SetActive (i < Count);
		}
	}

	public void Energyup ()
	{
		Checkbars (PlayerPrefs.GetInt ("GameLifes"));
		iTween.MoveTo (Energyset, iTween.Hash ("y", 0, "time", 0.15, "delay", 0.1, "easetype", "Linear"));
	}

	public void Energydown ()
	{
		iTween.MoveTo (Energyset, iTween.Hash ("y", 30, "time", 0.15, "easetype", "Linear"));
	}
}
