using UnityEngine;

/// <summary>
/// The main menu page of the Menu scene, with the loading overlay shown between pages and the
/// free-energy popup. Its Menu_Play button opens the level map; coming back from a level opens
/// the map at once.
/// </summary>
public class Menupage : MonoBehaviour {

	public GameObject Cam;
	public GameObject Menuset;
	public GameObject Loadingset;
	public GameObject Freegamepopup;
	public static Menupage Mee;
	/// <summary>
	/// Where the player came from, as the pages set it: "Levelselection" or "Upgrade".
	/// </summary>
	public static string Previousscene = "";

	bool Isshowing;
	Ray ray;
	RaycastHit hit;

	void Awake ()
	{
		Mee = this;
	}

	void Start ()
	{
		Loadingset.SetActive (false);
		iTween.MoveTo (Freegamepopup, iTween.Hash ("y", 30, "time", 0.01));
		if (Upgradepage.Isfromlevel) {
			Menudown ();
			// After Levelselection's own Start has hidden the map (its fades end at 1.5 s).
			Invoke ("Showmap", 1.5f);
		} else {
			Menuup ();
		}
	}

	void Update ()
	{
		if (Input.GetMouseButtonUp (0)) {
			if (Checkforcanvasobjects.CheckForCanvasObjectsfunc ())
				return;
			ray = Cam.GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 1000)) {
				if (hit.transform.name == "Menu_Play" && Isshowing) {
					Menudown ();
					Showloading ();
					Invoke ("Showmap", 0.75f);
					Menusounds.Mee.Playbuttonsound (3);
					Menusounds.Mee.Stopall (0);
					Menusounds.Mee.Levelselectionsound ();
				} else if (hit.transform.name == "Freegameclose") {
					Freegamepopupclose ();
					Menusounds.Mee.Playbuttonsound (3);
				}
			}
		}
	}

	void Showmap ()
	{
		Levelselection.Mee.Showlevelpage ();
	}

	/// <summary>
	/// Shows the loading overlay and hides it again 2 s later, once the next page is up. A second
	/// call restarts the 2 s.
	/// </summary>
	public void Showloading ()
	{
		Loadingset.SetActive (true);
		CancelInvoke ("Hideloading");
		Invoke ("Hideloading", 2f);
	}

	void Hideloading ()
	{
		Loadingset.SetActive (false);
	}

	public void Menuup ()
	{
		iTween.MoveTo (Menuset, iTween.Hash ("y", 0, "time", 0.01));
		Isshowing = true;
	}

	void Menudown ()
	{
		Isshowing = false;
		iTween.MoveTo (Menuset, iTween.Hash ("y", 10, "time", 0.01, "delay", 0.25));
	}

	/// <summary>
	/// Offers free energy when a mission can't start for want of it.
	/// </summary>
	public void Freegamepopupopen ()
	{
		iTween.MoveTo (Freegamepopup, iTween.Hash ("y", 0, "time", 0.15, "delay", 0.25));
	}

	void Freegamepopupclose ()
	{
		iTween.MoveTo (Freegamepopup, iTween.Hash ("y", 30, "time", 0.15));
	}
}
