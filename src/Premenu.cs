/*
 * Prepares a first run and chooses the first scene. Awake turns on full screen, keeps the screen
 * awake and writes a default for each save key not yet in PlayerPrefs. It then starts two
 * coroutines: one downloads the level XML into Leveltarget.xmlDoc, and the other waits ten seconds
 * and then falls back to the bundled Levelsdata text asset. Whichever reaches Loadlevenow first
 * stops the other, because Loadlevenow stops every coroutine on this object. Helplevel1 loads
 * while the stored shown flag reads "false", and Menu loads otherwise.
 */
using UnityEngine;
using System.Collections;

public class Premenu : MonoBehaviour {

	public static string Isshown = "Isnotshown";
	bool Skipnow;
	public GameObject Titlebg;
	public GameObject Loadingbg;
	public TextMesh Loadingtext;
	WWW www; 
	void Awake () {
		Screen.fullScreen = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Each key is written only when it is absent, so a returning player's saved values are
		// kept. The values below are first-run defaults only.
		if (!PlayerPrefs.HasKey (Upgradepage.Knifesavailable)) {
			
			PlayerPrefs.SetInt (Upgradepage.Knifesavailable, 0);
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Bombsavailable)) {
			
			PlayerPrefs.SetInt (Upgradepage.Bombsavailable, 0);
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Medikitavailable)) {
			
			PlayerPrefs.SetInt (Upgradepage.Medikitavailable, 1);
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Earnedcash)) {
			
			PlayerPrefs.SetInt (Upgradepage.Earnedcash, 100);
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Snippergunsunlocked)) {
			
			// Unlock and upgrade keys hold fixed-length strings of '0' and '1' characters, six
			// long except the melee key at five.
			PlayerPrefs.SetString (Upgradepage.Snippergunsunlocked, "100000");
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Assaultgunsunlocked)) {
			
			PlayerPrefs.SetString (Upgradepage.Assaultgunsunlocked, "100000");
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Snippergunammo)) {
			
			PlayerPrefs.SetString (Upgradepage.Snippergunammo, "000000");
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Snippergunscope)) {
			
			PlayerPrefs.SetString (Upgradepage.Snippergunscope, "000000");
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Snippergunsilent)) {
			PlayerPrefs.SetString (Upgradepage.Snippergunsilent, "000000");
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Assalutgunammo)) {
			PlayerPrefs.SetString (Upgradepage.Assalutgunammo, "000000");
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Assalutgunscope)) {
			PlayerPrefs.SetString (Upgradepage.Assalutgunscope, "000000");
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Assalutgunsilent)) {
			PlayerPrefs.SetString (Upgradepage.Assalutgunsilent, "000000");
			
		}

		if (!PlayerPrefs.HasKey (Upgradepage.Levelsunlocked)) {
			
			PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, 1);
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Armorunlocked)) {
			PlayerPrefs.SetString (Upgradepage.Armorunlocked, "000000");
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Equipmentunlocked)) {
			PlayerPrefs.SetString (Upgradepage.Equipmentunlocked, "000000");
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Meleeunlocked)) {
			PlayerPrefs.SetString (Upgradepage.Meleeunlocked, "00000");
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Energyavailable)) {
			// Energy is seeded as the string "6", not as an int, so it must be read with
			// GetString.
			PlayerPrefs.SetString (Upgradepage.Energyavailable, "6");
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Totalkills)) {
			PlayerPrefs.SetInt (Upgradepage.Totalkills, 0);
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Totalheadshots)) {
			PlayerPrefs.SetInt (Upgradepage.Totalheadshots, 0);
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Totalsilentkills)) {
			PlayerPrefs.SetInt (Upgradepage.Totalsilentkills, 0);
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Totalbombkills)) {
			PlayerPrefs.SetInt (Upgradepage.Totalbombkills, 0);
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Totalmeleeunlocked)) {
			PlayerPrefs.SetInt (Upgradepage.Totalmeleeunlocked, 0);
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Failcount)) {
			PlayerPrefs.SetInt (Upgradepage.Failcount, 0);
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Upgradevisitcount)) {
			PlayerPrefs.SetInt (Upgradepage.Upgradevisitcount, 0);
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Issoundmute)) {
			PlayerPrefs.SetInt (Upgradepage.Issoundmute, 1);
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Puchasealllevels)) {
			PlayerPrefs.SetString (Upgradepage.Puchasealllevels, "false");
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Discountpurchased)) {
			PlayerPrefs.SetString (Upgradepage.Discountpurchased, "false");
			
		}
		if (!PlayerPrefs.HasKey (Upgradepage.Puchaseallguns)) {
			PlayerPrefs.SetString (Upgradepage.Puchaseallguns, "false");
			
		}
		if (!PlayerPrefs.HasKey (Premenu.Isshown)) {
			PlayerPrefs.SetString (Premenu.Isshown, "false");
			
		}
		
		if (!PlayerPrefs.HasKey (Upgradepage.Isshare)) {
			PlayerPrefs.SetString (Upgradepage.Isshare, "false");
			
		}

		// loadMissionData must start first, because it assigns www before its first yield and
		// CheckLoadedOrNot reads www ten seconds later.
		StartCoroutine (loadMissionData());
		StartCoroutine (CheckLoadedOrNot());
	}

	IEnumerator CheckLoadedOrNot(){

		// Execution gets past this wait only if loadMissionData has not yet called Loadlevenow,
		// because that call also stops this coroutine.
		yield return new WaitForSeconds (10);
		// A download still running has no error yet either, so only a finished one counts.
		if (www.isDone && www.error==null) {
			Debug.Log ("Levelsync loaded from S3 leave it..");
		}else
		
		
		{
			StopCoroutine(loadMissionData());
			// Fallback path: parse the bundled Levelsdata text before changing scene, so the next
			// scene always finds an XmlDocument.
			TextAsset txtAsset = (TextAsset)Resources.Load("Levelsdata");
			Leveltarget.xmlDoc = new System.Xml.XmlDocument();
			Leveltarget.xmlDoc.LoadXml(txtAsset.text);
			Debug.Log ("Levelsync Taken from REsouces--- Since time exceeds 10 sec to load from S3");
			// Chooses the scene by the same rule as the end of loadMissionData.
			if (PlayerPrefs.GetString(Premenu.Isshown) == "false") {
				Loading.Levelname ="Helplevel1";
				Loadlevenow ();
			} else {
				Loading.Levelname = "Menu";
				Loadlevenow ();
			}
			
			
		}
	}
	IEnumerator loadMissionData () {
		
		
		www = new WWW("https://levels.example/xmldata/Levelsdata2.xml");
		// Resumes once the request finishes or fails. On error, or on text that is not XML, the
		// bundled Levelsdata text is used, so Leveltarget.xmlDoc is set before any scene change.
		yield return www;
		
		bool fromS3 = www.error==null;
		if (fromS3) {
			
			
			// A new XmlDocument is assigned before parsing. If XmlException is thrown,
			// Leveltarget.xmlDoc briefly holds an empty document until the fallback below replaces
			// it.
			try {
				Leveltarget.xmlDoc=new System.Xml.XmlDocument();
				Leveltarget.xmlDoc.LoadXml(www.text);
				Debug.Log ("Levelsync Loaded from S3");
			} catch (System.Xml.XmlException) {
				fromS3 = false;
			}
		}
		if (!fromS3)
			
			
		{
			
			TextAsset txtAsset = (TextAsset)Resources.Load("Levelsdata");
			Leveltarget.xmlDoc = new System.Xml.XmlDocument();
			Leveltarget.xmlDoc.LoadXml(txtAsset.text);
			Debug.Log ("Levelsync Taken from REsouces");
			
						
		}

		// Example: on a fresh install Awake seeded this key with "false", so the first launch
		// loads Helplevel1. Any other stored value loads Menu.
		if (PlayerPrefs.GetString(Premenu.Isshown) == "false") {
			Loading.Levelname ="Helplevel1";
			Loadlevenow ();
		} else {
			Loading.Levelname = "Menu";
			Loadlevenow ();
		}
	}
	
	
	
	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Waits 2 s, plays promo.mp4 full screen and, after the frame ends, stores "true" under the
	/// shown key, so later launches go to Menu.
	/// </summary>
	IEnumerator Playmovieclipfunc(){
		yield return new WaitForSeconds(2);
		Handheld.PlayFullScreenMovie ("promo.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
		yield return new WaitForEndOfFrame ();
		PlayerPrefs.SetString (Premenu.Isshown, "true");
	}

	/// <summary>
	/// Loads whatever scene Loading.Levelname names, after four seconds.
	/// </summary>
	IEnumerator Playmovieclipfunc1(){
		
		yield return new WaitForSeconds(4);
		Loadlevenow ();
		
	}


	void Loadnow(){
	}
	void Loadlevenow(){
		// Stops both loading coroutines before the load, so the slower one cannot request a second
		// scene change.
		StopAllCoroutines ();
		Application.LoadLevel (Loading.Levelname);
	}

	/// <summary>
	/// Cycles the label through one to three dots every 0.15 s, which is 0.9 s per pass, then
	/// starts a fresh copy of itself to repeat.
	/// </summary>
	IEnumerator Texts(){
		Loadingtext.text = "Loading.";
		yield return new WaitForSeconds(0.15f);
		Loadingtext.text = "Loading..";
		yield return new WaitForSeconds(0.15f);
		Loadingtext.text = "Loading...";
		yield return new WaitForSeconds(0.15f);
		Loadingtext.text = "Loading.";
		yield return new WaitForSeconds(0.15f);
		Loadingtext.text = "Loading..";
		yield return new WaitForSeconds(0.15f);
		Loadingtext.text = "Loading...";
		yield return new WaitForSeconds(0.15f);
		StartCoroutine (Texts ());
		
		
	}
}
