/*
 * Runs one level's mission rules through the static Mee instance. Awake reads the level's settings
 * from the Levelsdata XML resource unless the scene name contains Helplevel, then schedules the
 * intro text and the first spawn-point pass. LateUpdate counts the mission timer down into
 * UIcontrol's timer text and, at zero, spots the player or just stops. Createenemies chooses
 * between the helicopter, a boss and a wave of normal enemies, and places each one at a point
 * Checkspwanpoints draws near the player. Checkforstandshoot scans every MoveAI and sends free
 * movers to new points when few are holding position.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Xml;

//******************************************************
// Missions
//******************************************************
public class Leveltarget : MonoBehaviour {
	/// <summary>
	/// Set in Awake so other scripts reach this level's instance; the last Leveltarget to wake
	/// replaces any earlier one.
	/// </summary>
	public static Leveltarget Mee;
	public int Noofenemiestokill;
	public bool Isspotanimtoshow = true;
	public int Enemieskilled;
	public int Bossbaseonkillcount = 100;
	public bool Issnipermode;
	public bool Issilenmission;
	public int AIplayerhealth = 10;
	public int AIBosshealth = 10;
	public int Timeseconds = 300;
	public string[] Enemytarget_Name;
	public string[] Assignnametoboss;
	public string Boss = "*************//*********";
	public GameObject Helicopterenemy;
	/// <summary>
	/// Once set, LateUpdate returns early and the countdown stops. LateUpdate sets it itself when
	/// the timer reaches zero outside the help levels.
	/// </summary>
	[HideInInspector]
	public bool Stoptimer = false;
	float startTime, restSeconds;
	int roundedRestSeconds, displaySeconds, displayMinutes;
	float countDownSeconds = 0;
	string text;
	public float targetseconds;
	public GameObject[] Normalenemies;
	public GameObject Spawnpointscontainer;
	public int Totalenemies;
	public int Enemiesperwave;
	public int Spawninterval;
	public GameObject[] Bossenemies;
	public int Bosscount;
	public int Bossspawninterval;
	private int Bossspawncount;
	private int Namecount;
	private Vector3 Spawnposition;
	int i;

	List<GameObject> Spawncollection = new List<GameObject> (); 
	List<GameObject> Newstandshoots = new List<GameObject> (); 
	void Awake(){
		Mee = this;
		// Help levels keep their inspector values; every other scene overwrites them from the XML
		// node for Levelselection.Selectedlevel.
		if (!Application.loadedLevelName.Contains ("Helplevel")) {
			Getdata();
		}
		// These flags are static, so they are cleared here to keep the previous level's state out
		// of this one.
		MoveAI.Isenemyseen = false;
		MoveAI.Islevelcomplete = false;
		MoveAI.Isattacking = false;
		Invoke ("Makecall", 2f);
		targetseconds = Timeseconds;
		Invoke ("Showtextnow", 1f);
		Invoke ("runActions", 0.5f);
	}
	void runActions(){
	}
	void Showtextnow(){
		if (!Application.loadedLevelName.Contains ("Helplevel")) {
			Showleveltext (1, 2f);
		}
	}
	void LateUpdate(){
		// RightControl runs the stand-and-shoot scan on every press, even after the timer has
		// stopped.
		if (Input.GetKeyDown (KeyCode.RightControl)) {
			Checkforstandshoot ();
		}

		if (MoveAI.Islevelcomplete || Stoptimer)
			return;
		targetseconds -= Time.deltaTime;
		restSeconds = targetseconds;
		// The ceiling keeps the display on the upper whole second: 125.4 s left shows 02:06. The
		// zero branch only matches while targetseconds is in (-1, 0].
		roundedRestSeconds = Mathf.CeilToInt (restSeconds);
		if (roundedRestSeconds == 0) { 
			// In a help level the timer neither stops nor spots the player. Once the time falls to
			// -1 this branch no longer matches, and the count runs on below zero.
			if(Level1help.Mee){
				return;
			}
			if(Level2help.Mee){
				return;
			}
			
			if(Isspotanimtoshow){
				Player.Mee.Playerspotted();
			}
			Stoptimer = true;
		}
		// Abs keeps the digits positive for negative rounded values. The string is only rebuilt
		// while targetseconds is non-negative, so below zero the last text stays.
		displaySeconds = Math.Abs (roundedRestSeconds % 60);
		displayMinutes = Math.Abs (roundedRestSeconds / 60);
		if (targetseconds >= 0) {
			text = string.Format ( "{0:00}:{1:00}",displayMinutes ,displaySeconds );
		}
		UIcontrol.Mee.Timertext.text = text;
		// This is true on every frame whose rounded value is 20, so Playbombtimersound can be
		// called on several frames within that second.
		if(Helicopterenemy && roundedRestSeconds == 20 && Helicopterenemy.name.Contains("Arrowsetup") && Helicopterenemy.transform.parent.name.Contains("Bombdiffuse")
		   && Helicopterenemy.transform.parent.GetComponent<Disablecollider>()){
			   Helicopterenemy.transform.parent.GetComponent<Disablecollider>().Playbombtimersound();
		   }
	}
	/// <summary>
	/// Runs after kills. Spawninterval and Bossspawninterval must be non-zero, or the modulo throws
	/// DivideByZeroException. The helicopter branch wins over the boss branch, and the boss branch
	/// wins over a normal wave. With Spawninterval 3, kills 3, 6 and 9 each start a wave of
	/// Enemiesperwave, or of the enemies left to spawn when fewer remain.
	/// </summary>
	public void Createenemies(){
		// A kill count of 0 also passes the modulo test. While Helicopterenemy is assigned and not
		// destroyed, every boss-interval kill lands here, so the boss branch below is never
		// reached.
		if (Helicopterenemy != null && (Enemieskilled == Bossbaseonkillcount || Enemieskilled % Bossspawninterval == 0)) {
				Helicopterenemy.SetActive(true);
				Showleveltext(2, 1f);
		}else if (Enemieskilled % Bossspawninterval == 0 && Totalenemies>0) {
			// Once every prefab in Bossenemies has spawned, a boss-interval kill still lands in
			// this branch and spawns nothing, so no normal wave comes on that kill.
			// Assignnametoboss needs an entry for each boss index, or the indexing throws.
			if(Bosscount < Bossenemies.Length){
				Checkspwanpoints();
				GameObject Tempobj = Instantiate(Bossenemies[Bosscount],Spawnposition,Quaternion.identity) as GameObject;
				Tempobj.transform.name = "" + Assignnametoboss[Bosscount];
				if(Tempobj.GetComponent<MoveAI>()){
					Tempobj.GetComponent<MoveAI>().Health = AIBosshealth;
				}
				if(Tempobj.GetComponent<DisableplayerAI>()){
					Tempobj.GetComponent<DisableplayerAI>().Assignitsname();
				}
				Bosscount ++;
				Totalenemies -- ;
			}
		}else if(Enemieskilled % Spawninterval == 0 && Totalenemies>0){
			// Spawnposition is redrawn for each enemy, so one wave can spread over several points.
			// Example: Enemiesperwave 4 with Totalenemies 2 spawns 2 and leaves 0, which ends all
			// later waves.
			for(int i = 0; i < Enemiesperwave && Totalenemies > 0; i ++)
			{
				Namecount ++;
				Checkspwanpoints();
				GameObject Tempobj = (GameObject)Instantiate(Normalenemies[GetAnEnemyNumb()],Spawnposition,Quaternion.identity);
				Tempobj.transform.name = "" + Tempobj.transform.name + Namecount;
				if(Tempobj.GetComponent<MoveAI>()){
					Tempobj.GetComponent<MoveAI>().Health = AIplayerhealth;
				}
				Totalenemies -- ;
			}
		}
		if (Level1help.Mee) {
			Invoke ("Callnow", 1f);
		}
		if(MoveAI.Isattacking){
			Invoke("Checkforstandshoot",1f);
		}
		MoveAI.Iskilledbyknife = false;
	}
	int val;
	int GetAnEnemyNumb(){
		val = UnityEngine.Random.Range(0, Normalenemies.Length);
		return val;
	}

	void Callnow(){
		Level1help.Mee.Checkhelp (6);
	}
	static Vector3 Playerpos;
	float distance;
	void Checkspwanpoints(){
		if(!Issnipermode){
			Playerpos = Player.Mee.transform.position;
			foreach(Transform tr in Spawnpointscontainer.transform)
			{	distance = Vector3.Distance(tr.position,Playerpos);
				// Playercount picks the direction. At 0 the code keeps points more than 5 units
				// ahead of the player on z; at any other value it keeps points more than 5 units
				// behind. Points beyond Rangetoactive + 5 are turned off. Example: player at z 10
				// with a range of 30; a point at z 18 that is 8 away is active only when
				// Playercount is 0.
				if(Checkwaypoints.Mee.Playercount == 0){
					if(distance > Checkwaypoints.Mee.Rangetoactive + 5){
							tr.gameObject.SetActive(false);
					}else if(tr.position.z > Playerpos.z + 5){
							tr.gameObject.SetActive(true);
					}else{
						tr.gameObject.SetActive(false);
					}
				}else{
					if(distance > Checkwaypoints.Mee.Rangetoactive + 5){
						tr.gameObject.SetActive(false);
					}else if(tr.position.z + 5  < Playerpos.z ){
						tr.gameObject.SetActive(true);
					}else{
						tr.gameObject.SetActive(false);
					}
				}
			}
			foreach(Transform tr in Spawnpointscontainer.transform)
			{
				if(tr.gameObject.activeSelf){
					Spawncollection.Add(tr.gameObject);
				}
			}
			// With no active point, Spawnposition keeps its previous value, which is Vector3.zero
			// before the first pick.
			if(Spawncollection.Count >0){
				Spawnposition = Spawncollection[UnityEngine.Random.Range(0,Spawncollection.Count)].transform.position;
			}
			Spawncollection.Clear();
		}else{
			foreach(Transform tr in Spawnpointscontainer.transform)
			{
				if(tr.gameObject.activeSelf){
					Spawncollection.Add(tr.gameObject);
				}
			}
			if(Spawncollection.Count >0){
				Spawnposition = Spawncollection[UnityEngine.Random.Range(0,Spawncollection.Count)].transform.position;
			}
			Spawncollection.Clear();
		}
	}
	public void Silentkillmission(){
		Invoke ("Playerspot", 2f);
	}
	void Playerspot(){
		Player.Mee.Playerspotted ();
	}
	int Count;
	public MoveAI[] MoveAIComponentHolders;
	public GameObject[] obj;
	void Checkforstandshoot(){
		Count = 0;
		// obj is kept after the scan, and Muteallplayershooting works on this last snapshot.
		MoveAIComponentHolders = UnityEngine.Object.FindObjectsOfType<MoveAI>();
		obj = new GameObject[MoveAIComponentHolders.Length];
		for(int i = 0; i < obj.Length; i++)
		{
			obj[i] = MoveAIComponentHolders[i].gameObject;
			// Count tallies enemies already standing to shoot. Newstandshoots collects the free
			// movers, which are the ones with none of the five flags set.
			if(obj[i].GetComponent<MoveAI>().Stayandshoot && !obj[i].GetComponent<MoveAI>().Alwaysfire && !obj[i].GetComponent<MoveAI>().Reachtarget 
			   && !obj[i].GetComponent<MoveAI>().Isonhelicopter && !obj[i].GetComponent<MoveAI>().Stopnow){
				Count ++;
			}
			if(!obj[i].GetComponent<MoveAI>().Alwaysfire && !obj[i].GetComponent<MoveAI>().Reachtarget && !obj[i].GetComponent<MoveAI>().Isonhelicopter 
			   && !obj[i].GetComponent<MoveAI>().Stayandshoot && !obj[i].GetComponent<MoveAI>().Stopnow){
				Newstandshoots.Add(obj[i]);
			}
		}
		// Free movers get a new move point only while three or fewer enemies hold position. Both
		// branches reach every collected mover that still exists and is not stopped.
		if (Count <= 3) {
			if(Newstandshoots.Count >= 2){
				for(int i = 0; i < Newstandshoots.Count; i ++)
				{
					if(Newstandshoots[i] && !Newstandshoots[i].GetComponent<MoveAI>().Stopnow){
						Newstandshoots[i].GetComponent<MoveAI>().Checkfornewmovepoint();
					}
				}
			}else if(Newstandshoots.Count>0 && Newstandshoots[0] && !Newstandshoots[0].GetComponent<MoveAI>().Stopnow){
				Newstandshoots[0].GetComponent<MoveAI>().Checkfornewmovepoint();
			}
		}
		Newstandshoots.Clear ();
	}

	[HideInInspector]
	public int Ischecked = 0;
	/// <summary>
	/// A kill breaks silence only if the shot was not silenced, was not a melee attack and was not
	/// a knife kill. The resulting MoveAI.Isattacking flag makes Createenemies rerun the
	/// stand-and-shoot scan.
	/// </summary>
	public void Checkmissionforsilent(){
		if(!UIcontrol.Issilentfire && !Player.Mee.Ismeleeattack && !MoveAI.Iskilledbyknife){
			Checkforsilenmission();
		}
	}
	public void Checkforsilenmission(){
		MoveAI.Isattacking = true;
	}
	public void Muteallplayershooting(){
		for(int i = 0; i < obj.Length; i++)
		{
			if(obj[i] && obj[i].GetComponent<AudioSource>()){
				obj[i].GetComponent<AudioSource>().mute = true;
			}
		}
	}




	void Makecall(){
		Checkspwanpoints();
	}
	//*****************************************
	// Get level data from resources
	//*****************************************
	public TextAsset textFile;               

	int Xmlenemies;
	int Xmlenemyindex;
	int Xmlsniper;
	int Xmlsilent;
	int Xmlspot;
	public static  XmlDocument xmlDoc;
	string Leveltext1;
	string Leveltext2;
	int Stringcount;

	void Getdata(){
		// xmlDoc is static, so the resource is parsed once and reused on later level loads. A null
		// XmlResolver stops external references in the XML from being resolved.
		if(xmlDoc == null){
			TextAsset Leveldata = (TextAsset)Resources.Load("Levelsdata");
			xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(Leveldata.text);
			Debug.Log("Jordan Taken from REsouces2");
		}
		string filepath = "Levels/Level" + Levelselection.Selectedlevel;
		// Each node matching Levels/Level<n>, such as Levels/Level3, overwrites the fields. With
		// duplicate nodes the last one wins, and with none the inspector values stay. A missing
		// attribute throws NullReferenceException, and a non-integer value makes int.Parse throw
		// FormatException.
		XmlNodeList infoList = xmlDoc.SelectNodes(filepath);
		for (int i = 0; i < infoList.Count; i++) {
			Timeseconds = int.Parse(infoList[i].Attributes["Timervalue"].Value);
			AIplayerhealth = int.Parse(infoList[i].Attributes["Dynamichealth"].Value);
			AIBosshealth = int.Parse(infoList[i].Attributes["Bosshealth"].Value);

			Noofenemiestokill = int.Parse(infoList[i].Attributes["Enemiestokill"].Value);
			Totalenemies = int.Parse(infoList[i].Attributes["Enemiestospawn"].Value);
			Spawninterval = int.Parse(infoList[i].Attributes["Enemiespawninterval"].Value);
			Xmlenemies = int.Parse(infoList[i].Attributes["Targetvalue"].Value);

			Xmlsilent = int.Parse(infoList[i].Attributes["Silentmission"].Value);
			Xmlsniper = int.Parse(infoList[i].Attributes["Snipermission"].Value);
			Xmlspot = int.Parse(infoList[i].Attributes["Spotanim"].Value);

			Bossbaseonkillcount = int.Parse(infoList[i].Attributes["Bossonkill"].Value);
			Bossspawninterval = int.Parse(infoList[i].Attributes["Bossspawn"].Value);
			
			Leveltext1 = infoList[i].Attributes["Leveltext"].Value.ToString ();
			Leveltext2 = infoList[i].Attributes["Additionaltext"].Value.ToString ();

			// Targetname attributes are numbered from 1: Targetvalue 3 reads Targetname1 to
			// Targetname3 into indexes 0 to 2. A value of 0 or less keeps the inspector array.
			if(Xmlenemies > 0 && "" + Xmlenemies != ""){
				Enemytarget_Name = new string[Xmlenemies];
				for(int j = 0; j < Enemytarget_Name.Length; j ++){
					Enemytarget_Name[j] = infoList[i].Attributes["Targetname" + (j + 1)].Value;
				}
			}
			if(Xmlsniper != 0){
				Issnipermode = true;
			}else{
				Issnipermode = false;
			}
			if(Xmlsilent != 0){
				Issilenmission = true;
			}else{
				Issilenmission = false;
			}
			if(Xmlspot != 0){
				Isspotanimtoshow = true;
			}else{
				Isspotanimtoshow = false;
			}
		}
	}

	public void Showleveltext(int Textcount , float delay){
		if(Textcount == 1){
			UIcontrol.Mee.Initialtext.transform.FindChild("Text").GetComponent<TextMesh>().text = Leveltext1;
			Invoke("Makeidle",delay + 2.75f);
		}else{
			if(UIcontrol.Mee.Initialtext.transform.FindChild("Okbtn")){
				UIcontrol.Mee.Initialtext.transform.FindChild("Okbtn").gameObject.SetActive(false);
			}
			UIcontrol.Mee.Initialtext.transform.FindChild("Text").GetComponent<TextMesh>().text = Leveltext2;
			}
		// A single space leaves the panel hidden. Otherwise the panel is cleared at once, moved to
		// y 1.5 after 0.25 s, faded in after delay + 1 and faded out after delay + 3.5. With the
		// intro's delay of 2, that means 3 s and 5.5 s, with Makeidle at 4.75 s.
		if(UIcontrol.Mee.Initialtext.transform.FindChild("Text").GetComponent<TextMesh>().text != " "){
			UIcontrol.Mee.Initialtext.SetActive(true);
			iTween.FadeTo(UIcontrol.Mee.Initialtext, iTween.Hash ("a", 0 ,  "time", 0.001, "delay", 0));
			iTween.MoveTo(UIcontrol.Mee.Initialtext, iTween.Hash("y",1.5, "time", 0.01, "delay", 0.25));
			iTween.FadeTo(UIcontrol.Mee.Initialtext, iTween.Hash ("a", 1 ,  "time", 0.5, "delay",delay + 1f));
			iTween.FadeTo(UIcontrol.Mee.Initialtext, iTween.Hash ("a", 0 ,  "time", 0.5, "delay", delay + 3.5));
		}
	}

	void Makeidle(){
		if(UIcontrol.Mee.Initialtext.transform.FindChild("Okbtn")){
			UIcontrol.Mee.Initialtext.transform.FindChild("Okbtn").gameObject.SetActive(true);
		}
		// A time scale of 0 freezes the countdown and every pending Invoke until other code sets
		// it back, as Loading and Melecam do.
		Time.timeScale = 0;
	}

	private static List<int> savedList = new List<int>();

}
