/*
 * Runs three in-game shop panels (knives, bombs, medkits), each with three priced tiers, and turns
 * clicks on their 3D buy buttons into purchases stored in PlayerPrefs. Update raycasts on each
 * left-button release and hands the object it hits to Clickcontrol, which chooses a branch from
 * the object's name and its Count label. Each up method reads the cash balance and tweens its
 * panel in; when a UIcontrol exists, it also disables the controls and pauses the game shortly
 * afterwards. Each down method tweens its panel out and schedules Showcontrols, which resumes time
 * and restores the controls. Buystatus and the cached Availablecash are the state these calls
 * share.
 */
using UnityEngine;

public class Buyclick : MonoBehaviour {

	public GameObject Cam;
	public GameObject Knifesset,Bombset,Medikit,Blackbg,Knifebg,Knifeclose,Knife1,Knife2,Knife3,Buyknife1,Buyknife2,Buyknife3;
	public TextMesh Buytext,Avalilableamount;
	public GameObject  Bombbg,Bombclose,Bomb1,Bomb2,Bomb3,Buybomb1,Buybomb2,Buybomb3;
	public TextMesh Buybombtext,BAvailableamount;
	public GameObject  Medikitbg,Mediclose,Medkit1,Medkit2,Medikit3,Buymed1,Buymed2,Buymed3;
	public TextMesh Buymedtext,MAvailableamount;
	/// <summary>
	/// Set in Awake, so other scripts reach the most recently awakened instance through it.
	/// </summary>
	public static Buyclick Mee;
	public string Knifesnow="********************",Bombssetnow="******************",Medikitnow="********************";
	/// <summary>
	/// Names the open panel: Knife, Bomb or Medikit while it is open, and a single space when
	/// closed. The up methods set it and the down methods reset it.
	/// </summary>
	public string Buystatus=" ";
	/// <summary>
	/// Tier prices by zero-based index. Start and Clickcontrol read indices 0 to 2, so each array
	/// needs at least three entries. Prices may be fractional, because a purchase rounds the
	/// remaining cash up.
	/// </summary>
	public float[] Knifecosts,Bombcosts,Medikitcosts;
	/// <summary>
	/// Cash balance cached from PlayerPrefs. Purchases compare against this copy rather than
	/// rereading the stored value, so it is refreshed in Start and on each panel open, and updated
	/// after each purchase.
	/// </summary>
	float Availablecash;
	RaycastHit hit;
	Ray ray;
	/// <summary>
	/// Zero-based tier of the buy button clicked last, parsed from the button's name.
	/// </summary>
	int Buyvalue;
	void Awake(){
		Mee=this;
	}
	// Use this for initialization
	void Start () {  
		Buystatus=" ";
		// Hides every child of the three panels at once so they start invisible. The up methods
		// later fade selected children back to alpha 1.
		foreach (Transform Knifesobjs in Knifesset.transform) {
			iTween.FadeTo (Knifesobjs.gameObject, iTween.Hash ("a", 0, "time", 0.01));
		}
		foreach (Transform Bombssetobjs in Bombset.transform) {
			iTween.FadeTo (Bombssetobjs.gameObject, iTween.Hash ("a", 0, "time", 0.01));
		}
		foreach (Transform Medikitobjs in Medikit.transform) {
			iTween.FadeTo (Medikitobjs.gameObject, iTween.Hash ("a", 0, "time", 0.01));
		}
		// Each buy button shows its price in a child TextMesh named Count. Clickcontrol replaces
		// this label with Equipped after a purchase and reads it to decide whether the button
		// still sells.
		Buyknife1.transform.FindChild("Count").GetComponent<TextMesh>().text=""+Knifecosts[0];
		Buyknife2.transform.FindChild("Count").GetComponent<TextMesh>().text=""+Knifecosts[1];
		Buyknife3.transform.FindChild("Count").GetComponent<TextMesh>().text=""+Knifecosts[2];

		Buybomb1.transform.FindChild("Count").GetComponent<TextMesh>().text=""+Bombcosts[0];
		Buybomb2.transform.FindChild("Count").GetComponent<TextMesh>().text=""+Bombcosts[1];
		Buybomb3.transform.FindChild("Count").GetComponent<TextMesh>().text=""+Bombcosts[2];

		Buymed1.transform.FindChild("Count").GetComponent<TextMesh>().text=""+Medikitcosts[0];
		Buymed2.transform.FindChild("Count").GetComponent<TextMesh>().text=""+Medikitcosts[1];
		Buymed3.transform.FindChild("Count").GetComponent<TextMesh>().text=""+Medikitcosts[2];
		Availablecash=PlayerPrefs.GetInt(Upgradepage.Earnedcash);

	
		}
	public void Knifeup(){
		// Rereads the stored balance so that changes made elsewhere show before the panel opens.
		Availablecash=PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		Avalilableamount.text=""+Availablecash;
		
		// The backdrop and panel jump into place almost at once, then the contents fade in after a
		// 0.15 s delay. Every panel tween ignores time scale, so it still plays after the game is
		// paused.
		iTween.MoveTo (Blackbg, iTween.Hash ("y", 0, "time", 0.01,"ignoretimescale",true));
		iTween.MoveTo (Knifesset, iTween.Hash ("y", 0, "time", 0.01,"ignoretimescale",true));

		iTween.FadeTo (Knifebg, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Knife1, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Knife2, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Knife3, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buyknife1, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buyknife2, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buyknife3, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buytext.gameObject, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Avalilableamount.gameObject, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Knifeclose.gameObject, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));

		// The pause steps run only when a UIcontrol instance exists; without one, the panel opens
		// and time is left as it was.
		if (UIcontrol.Mee) {
			UIcontrol.Mee.Disablecontrols ();
			// Invoke counts scaled time, so time is set running first, or a paused game would
			// never reach Maketimeidle. Cancelling beforehand keeps a single pause queued. The
			// pause lands at 0.35 s, after the fade-in has finished (0.15 s delay plus 0.1 s fade
			// gives 0.25 s).
			Time.timeScale=1;
			CancelInvoke("Maketimeidle");
			Invoke("Maketimeidle",0.35f);
			if (UIcontrol.Mee.Meleesetup.activeSelf) {
				UIcontrol.Mee.Meleesetup.SetActive(false);
			}
			// Called with false while the panel is open. Showcontrols calls the same methods with
			// true once the panel closes, for whichever held object is active.
			Player.Mee.Checkbombs(false);
			Player.Mee.Checkknifes(false);
		}
		Buystatus="Knife";
	}
	public void Knifedown(){
		
		// Closing timeline: the backdrop leaves at once, the contents fade out between 0.15 s and
		// 0.25 s, and the panel slides to y 10 between 0.15 s and 0.5 s.
		iTween.MoveTo (Blackbg, iTween.Hash ("y", 20, "time", 0.01,"ignoretimescale",true));
		iTween.MoveTo (Knifesset, iTween.Hash ("y",10, "time", 0.35, "delay", 0.15,"ignoretimescale",true));

		iTween.FadeTo (Knifebg, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Knife1, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Knife2, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Knife3, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buyknife1, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buyknife2, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buyknife3, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buytext.gameObject, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Avalilableamount.gameObject, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Knifeclose.gameObject, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		if (UIcontrol.Mee) {
			// This method does not reset timeScale itself. The Knifeclose branch of Clickcontrol
			// sets time to 1 before calling here, so the scaled-time Invoke of Showcontrols can
			// fire. A pause still pending from opening is dropped so it cannot land after the
			// close.
			CancelInvoke("Maketimeidle");
			Invoke("Showcontrols",0.3f);
			// Cancels every pending Invoke on the store page instance, not one named method. This
			// needs Storepage.Mee to exist whenever UIcontrol.Mee does.
			Storepage.Mee.CancelInvoke();
		}
		
		Buystatus=" ";
	}
	/// <summary>
	/// Same sequence as Knifeup but for the bomb panel, with the pause scheduled at 0.3 s instead
	/// of 0.35 s.
	/// </summary>
	public void Bombup(){
		Availablecash=PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		
		BAvailableamount.text=""+Availablecash;
		iTween.MoveTo (Blackbg, iTween.Hash ("y", 0, "time", 0.01,"ignoretimescale",true));
		iTween.MoveTo (Bombset, iTween.Hash ("y", 0, "time", 0.01,"ignoretimescale",true));
		
		iTween.FadeTo (Bombbg, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Bomb1, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Bomb2, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Bomb3, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buybomb1, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buybomb2, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buybomb3, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buybombtext.gameObject, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (BAvailableamount.gameObject, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Bombclose.gameObject, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		if (UIcontrol.Mee) {
			UIcontrol.Mee.Disablecontrols ();
			Time.timeScale=1;
			CancelInvoke("Maketimeidle");
			Invoke("Maketimeidle",0.3f);
			if (UIcontrol.Mee.Meleesetup.activeSelf) {
				UIcontrol.Mee.Meleesetup.SetActive(false);
			}
			Player.Mee.Checkbombs(false);
			Player.Mee.Checkknifes(false);
		}
		Buystatus="Bomb";
	}
	public void Bombdown(){
		// Sets time running itself, so the Showcontrols Invoke below fires even when this is
		// called while the game is paused.
		Time.timeScale=1;
		iTween.MoveTo (Blackbg, iTween.Hash ("y", 20, "time", 0.01,"ignoretimescale",true));
		iTween.MoveTo (Bombset, iTween.Hash ("y",10, "time", 0.35, "delay", 0.15,"ignoretimescale",true));
		
		iTween.FadeTo (Bombbg, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Bomb1, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Bomb2, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Bomb3, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buybomb1, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buybomb2, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buybomb3, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buybombtext.gameObject, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (BAvailableamount.gameObject, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Bombclose.gameObject, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		if (UIcontrol.Mee) {
			
			CancelInvoke("Maketimeidle");
			Invoke("Showcontrols",0.3f);
			Storepage.Mee.CancelInvoke();
			
				
			
			
			}
		Buystatus=" ";
	}
	/// <summary>
	/// Same sequence as Knifeup but for the medkit panel. Time is set running at the start even
	/// when no UIcontrol instance exists.
	/// </summary>
	public void Medikitup(){
		Availablecash=PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		Time.timeScale=1;
		MAvailableamount.text=""+Availablecash;
		iTween.MoveTo (Blackbg, iTween.Hash ("y", 0, "time", 0.01,"ignoretimescale",true));
		iTween.MoveTo (Medikit, iTween.Hash ("y", 0, "time", 0.01,"ignoretimescale",true));
		
		iTween.FadeTo (Medikitbg, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Medkit1, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Medkit2, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Medikit3, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buymed1, iTween.Hash ("a",1,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buymed2, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buymed3, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buymedtext.gameObject, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (MAvailableamount.gameObject, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Mediclose.gameObject, iTween.Hash ("a",1, "time", 0.1, "delay", 0.15, "easetype", "Linear",  "ignoretimescale", true));
		if (UIcontrol.Mee) {
			UIcontrol.Mee.Disablecontrols ();
			Time.timeScale=1;
			CancelInvoke("Maketimeidle");
			Invoke("Maketimeidle",0.3f);
			if (UIcontrol.Mee.Meleesetup.activeSelf) {
				UIcontrol.Mee.Meleesetup.SetActive(false);
			}
			Player.Mee.Checkbombs(false);
			Player.Mee.Checkknifes(false);
		}
		Buystatus="Medikit";
	}
	public void Medikitdown(){
		
		// Time runs first for the same reason as in Bombdown.
		Time.timeScale=1;
		iTween.MoveTo (Blackbg, iTween.Hash ("y", 20, "time", 0.01,"ignoretimescale",true));
		iTween.MoveTo (Medikit, iTween.Hash ("y",10, "time", 0.35, "delay", 0.15,"ignoretimescale",true));
		
		iTween.FadeTo (Medikitbg, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Medkit1, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Medkit2, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Medikit3, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buymed1, iTween.Hash ("a",0,"time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buymed2, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buymed3, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Buymedtext.gameObject, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (MAvailableamount.gameObject, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		iTween.FadeTo (Mediclose.gameObject, iTween.Hash ("a",0, "time", 0.1, "delay", 0.15, "easetype", "Linear","ignoretimescale",true));
		if (UIcontrol.Mee) {
			CancelInvoke("Maketimeidle");
			Invoke("Showcontrols",0.3f);
			Storepage.Mee.CancelInvoke();
		}
		Buystatus=" ";
	}
	void Maketimerun(){
		Time.timeScale=1;
	}
	/// <summary>
	/// Pauses the game. The up methods queue it; the down methods and buy clicks cancel it.
	/// </summary>
	void Maketimeidle(){
		Time.timeScale=0;
	}
	/// <summary>
	/// Runs 0.3 s after a panel closes. Time resumes first. For a live player it restores the
	/// controls and their values, shows the crosshair again if zoom was on, clears melee, rechecks
	/// enemies, and re-enables the knife or bomb checks only for the held object that is active.
	/// </summary>
	void Showcontrols(){
		Time.timeScale=1;
		if (!Player.Mee.Isplayerdead) {
			UIcontrol.Mee.Enablecontrols ();		
			UIcontrol.Mee.Checkvalues ();
			if (UIcontrol.Mee.Iszoomclicked) {
				UIcontrol.Mee.Crosshairimage.SetActive(true);
			}
			  {
				if (Player.Mee) {
					Player.Mee.Ismeleeattack=false;
					
					Player.Mee.Checkenemies();
				}
				
				if (Player.Mee.Knifeobj.activeSelf) {
					Player.Mee.Checkknifes (true);
				}
				if (Player.Mee.Bombobj.activeSelf) {
					Player.Mee.Checkbombs (true);
				}
				 }
		} else {
			UIcontrol.Mee.Disablecontrols();
			// A dead player gets no controls back, and all three panels are closed whichever one
			// was open. The restores the closes queue again are dropped, so this runs once.
			Medikitdown ();
			Knifedown ();
			Bombdown ();
			CancelInvoke ("Showcontrols");
		}
	}
	void Update () {
		// Clicks are taken when the left button is released, and only while a store page exists
		// and is not showing. A pointer over a canvas element cancels the click, so a UI button
		// and a 3D button never both react to one press.
		if (Input.GetMouseButtonUp (0)) {
			if (Storepage.Mee && !Storepage.Mee.Isshowing) {

				if (Checkforcanvasobjects.CheckForCanvasObjectsfunc ()) {
					return;
		}
		
				
					// The ray comes from Cam's Camera component and reaches at most 1000 units;
					// the first collider it hits decides the button.
					ray = Cam.GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
					if (Physics.Raycast (ray, out hit, 1000)) {
			
						Clickcontrol (hit.transform.gameObject);
					}
			}
		}
	}
	/// <summary>
	/// Branches are tested in order: the three buy branches first, then the three close branches. A
	/// buy button whose Count label reads Equipped matches none of them, so after a purchase it
	/// ignores further clicks.
	/// </summary>
	void Clickcontrol(GameObject Obj){
		if (Obj.name.Contains ("Buyknife")&&Obj.transform.FindChild("Count").GetComponent<TextMesh>().text!="Equipped") {
				// A buy click that arrives before the pause from opening has fired cancels that
				// pause, so time keeps running.
				CancelInvoke("Maketimeidle");
				 // The tier comes from the text after the eight-letter prefix Buyknife. For
				 // example, Buyknife3 gives "3", and 3 minus 1 is index 2. A name with nothing
				 // after the prefix makes int.Parse throw.
				 Buyvalue = int.Parse (Obj.name.Substring (8)) - 1;

				// Worked example: cash 500 and cost 120.5 leave 379.5, which is stored rounded up
				// as 380 in both PlayerPrefs and the cache.
				if (Knifecosts [Buyvalue] <= Availablecash) {
				
					float Newvalue;
				
					Newvalue = Availablecash - Knifecosts [Buyvalue];
					PlayerPrefs.SetInt (Upgradepage.Earnedcash, Mathf.CeilToInt (Newvalue));
					Availablecash = Mathf.CeilToInt (Newvalue);
					int Knivesvalue = PlayerPrefs.GetInt (Upgradepage.Knifesavailable);
					// Tier n adds n knives: Buyknife2 (index 1) adds 2 to the stored count.
					Knivesvalue = Knivesvalue + Buyvalue + 1;
					PlayerPrefs.SetInt(Upgradepage.Knifesavailable, Knivesvalue);
				// The Equipped label keeps this button out of the buy branch on later clicks.
				Obj.transform.FindChild("Count").GetComponent<TextMesh>().text="Equipped";
				if(Currentupgradespage.Mee)
					Currentupgradespage.Mee.SetAvailKitValues();
			   } else {
			
				// With too little cash nothing is charged; the store page is asked to show its
				// largest coin pack instead.
				if(Storepage.Mee)
					Storepage.Mee.ShowHighestcoinpack();
			
			
			   }
				// The punch animation plays whether or not the purchase succeeded. The sound plays
				// only when a menu page exists.
				Buttonanim(Obj);

			if(Menupage.Mee){
			Menusounds.Mee.Playbuttonsound(3);
			}
			} else if (Obj.name.Contains ("Buybomb")&&Obj.transform.FindChild("Count").GetComponent<TextMesh>().text!="Equipped") {
				CancelInvoke("Maketimeidle");
				// Buybomb is seven letters long, so Buybomb1 gives index 0. A successful purchase
				// adds tier index plus 1 bombs.
				Buyvalue = int.Parse (Obj.name.Substring (7)) - 1;
				if (Bombcosts [Buyvalue] <= Availablecash) {
					float Newvalue;
					Newvalue = Availablecash - Bombcosts [Buyvalue];
					PlayerPrefs.SetInt (Upgradepage.Earnedcash, Mathf.CeilToInt (Newvalue));
					Availablecash = Mathf.CeilToInt (Newvalue);
					int Bombvalue = PlayerPrefs.GetInt (Upgradepage.Bombsavailable);
					Bombvalue = Bombvalue + Buyvalue + 1;
					PlayerPrefs.SetInt(Upgradepage.Bombsavailable, Bombvalue);
				
				Obj.transform.FindChild("Count").GetComponent<TextMesh>().text="Equipped";
				if(Currentupgradespage.Mee)
					Currentupgradespage.Mee.SetAvailKitValues();
			} else {
				
				if(Storepage.Mee)
					Storepage.Mee.ShowHighestcoinpack();
				
				
			}
				Buttonanim(Obj);

			if(Menupage.Mee){
			Menusounds.Mee.Playbuttonsound(3);
			}

		} else if (Obj.name.Contains ("Buymedikit")&&Obj.transform.FindChild("Count").GetComponent<TextMesh>().text!="Equipped") {
			CancelInvoke("Maketimeidle");
			// Buymedikit is ten letters long. The scene object's name must carry this prefix, not
			// the shorter one in the field names.
			Buyvalue = int.Parse (Obj.name.Substring (10)) - 1;
				if (Medikitcosts [Buyvalue] <= Availablecash) {
					float Newvalue;
					Newvalue = Availablecash - Medikitcosts [Buyvalue];
					PlayerPrefs.SetInt (Upgradepage.Earnedcash, Mathf.CeilToInt (Newvalue));
					Availablecash = Mathf.CeilToInt (Newvalue);
					int Medikitvalue = PlayerPrefs.GetInt (Upgradepage.Medikitavailable);
					Medikitvalue = Medikitvalue + Buyvalue + 1;
					PlayerPrefs.SetInt(Upgradepage.Medikitavailable, Medikitvalue);
				
				Obj.transform.FindChild("Count").GetComponent<TextMesh>().text="Equipped";
				if(Currentupgradespage.Mee)
					Currentupgradespage.Mee.SetAvailKitValues();
			} else { 
				
				if(Storepage.Mee)
					Storepage.Mee.ShowHighestcoinpack();
				
				
			}
				Buttonanim(Obj);

			if(Menupage.Mee){
			Menusounds.Mee.Playbuttonsound(3);
			}
		} else if (Obj.name == "Knifeclose"||(Obj.name.Contains ("Buyknife")&&Obj.transform.FindChild("Count").GetComponent<TextMesh>().text=="Equip")) {
			// Time runs before Knifedown so that its 0.3 s Invoke of Showcontrols is reached even
			// if the game was paused.
			Time.timeScale=1;
			Knifedown();

			if(Storepage.Mee){
				Storepage.Mee.Cancelit();
			}

			if(Currentupgradespage.Mee){
				// When an upgrades page is present, closing clears Upgradepage's click flag,
				// reruns its cash check and plays the button sound.
				Upgradepage.Mee.Isclicked=false;
				Upgradepage.Mee.Checkcash();
				Menusounds.Mee.Playbuttonsound(3);
			}
				
			Buttonanim(Obj);
			
		} else if (Obj.name == "Bombclose"||(Obj.name.Contains ("Buybomb")&&Obj.transform.FindChild("Count").GetComponent<TextMesh>().text=="Equip")) {

			// Same close steps as the knife branch, applied to the bomb panel.
			Time.timeScale=1;
			Bombdown();
			if(Storepage.Mee){
				Storepage.Mee.Cancelit();
			}

			if(Currentupgradespage.Mee){
			Upgradepage.Mee.Isclicked=false;
			Upgradepage.Mee.Checkcash();
			Menusounds.Mee.Playbuttonsound(3);
			}

			Buttonanim(Obj);

		} else if (Obj.name =="Medikitclose"||(Obj.name.Contains ("Buymedikit")&&Obj.transform.FindChild("Count").GetComponent<TextMesh>().text=="Equip")) {
			// Same close steps as the knife branch, applied to the medkit panel.
			Time.timeScale=1;
			Medikitdown();
			if(Storepage.Mee){
				Storepage.Mee.Cancelit();
			}
			if(Currentupgradespage.Mee){
				Upgradepage.Mee.Isclicked=false;
				Upgradepage.Mee.Checkcash();
				Menusounds.Mee.Playbuttonsound(3);
			}
			Buttonanim(Obj);
		}


    }
	/// <summary>
	/// Squeezes the clicked button by 0.05 on x and y for 0.75 s. Unlike the panel tweens it does
	/// not pass ignoretimescale, so it runs on scaled time and stalls while the game is paused.
	/// </summary>
	void Buttonanim(GameObject obj){
		iTween.PunchScale(obj,iTween.Hash("x",-0.05,"y",-0.05,"time",0.75,"easetype","Linear"));
	}

}
