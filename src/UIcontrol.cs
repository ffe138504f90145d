/*
 * Runs the in-game HUD of a shooter level: it turns touches on a UI camera into actions (zoom,
 * dock, weapon swap, melee, bomb and knife throws, medikit, pause, sound, quit) and passes them to
 * the Player, the weapon manager and other singletons. Awake resets per-level statics and picks
 * the loadout; Start equips it, loads item counts and sets up audio. LateUpdate raycasts every
 * touch each frame and dispatches on the name or tag of the object it hits. Item counts live in
 * PlayerPrefs and are copied into private counters and HUD text by Checkvalues after each change.
 * Pause and the quit popup push the control group back in z, narrow the UI camera's culling mask,
 * and in the quit case freeze Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

public class UIcontrol : MonoBehaviour {
	
	public Camera Cam;
	public Camera Enemyuicam;
	public GameObject UIcontrolsgrp, Crosshairimage, Control, Meleesetup, Rotateparent, Alphascreen, Playerhealth, Armorhealth,
	Bloodimage, Bloodlevellow, Checkbomb, Checkknife, Pausesetup, Bulletsetup, Enemykillset, Timerset, Medikitset, Playerhealthset, Pausebuttonobj, 
	Firebtn, Zoombtn, Dockbtn, Swapbtn, Headshottextobj, Headshotimage, Bgsoundobj, Showlevelobj, Helipadobj, Initialtext, Quitset, Quitbg, Quitpopupbg, Quityes, Quitno;
	
	/// <summary>
	/// Shared across instances. It is set when a knife icon carrying a Checktargetposition is
	/// tapped, and Update then copies that target's position into Targetposition every frame while
	/// a melee opponent exists.
	/// </summary>
	public  static GameObject Targetobjecttotrace;
	public GameObject HealthAlertPop;
	
	/// <summary>
	/// Weapon indices passed to Changeweapon and Weaponmanager. InitialMeleetypeattack keeps the
	/// Awake value so that Meleenow can restore Meleetypeattack after a failed melee has set it to
	/// 0.
	/// </summary>
	public int Primaryweapon, Secondaryweapon, Meleetypeattack, InitialMeleetypeattack;
	
	/// <summary>
	/// Singleton reference assigned in Awake; other methods here also reach sounds through it.
	/// </summary>
	public static UIcontrol Mee=null;
	
	public TextMesh Noofbullets, Levefailtext, Levelcompletetext, Totalenemies, Noofenemieskilled, Timertext, Availableknifes, Availablebombs, Availablemedikit;
	
	public bool Meleefail, Iszoomclicked, Isreloading, Isgunfire, Isdocking, Isswaping, Iscontrol;
	
	public Vector3 Targetposition, Finalenemyposition;
	
	/// <summary>
	/// When false, and no enemy is attacking, each shot calls Leveltarget.Checkforsilenmission.
	/// </summary>
	public static bool Issilentfire;
	public bool Isclicked;
	/// <summary>
	/// Reset to 0 in Awake and raised by 100 for each headshot.
	/// </summary>
	public static float Extrabonus;
	
	public string Meleeenemyname = string.Empty;
	public string Finalhit="Enemy";
	public string Enemyname="Enemy";
	float distancebetween;
	/// <summary>
	/// Isbombs and Isknifes are the throw-mode toggles, and each check tap clears the other one.
	/// Isfps is cleared when the fire button enters the scope and set again one second later by
	/// MakeIsfps, which gates firing.
	/// </summary>
	public bool Ishelplevel, Isbombs, Isknifes, Isfps, Isfirstknifethrown, Isquitshowing;
	Showlevels Showlevelref;
	
	AudioSource[] Allaudio ;
	
	public AudioClip  Initialreload, Playerupsound, Playerdownsound ,Zoomsound,Swapsound,
					  Playareanormalsound,Playareafasttracksound,Heliinside,Helioutside,Completesound;
	public AudioClip[] Playareabgs;
	
	Player _player;
	Ray ray;
	RaycastHit hit;
	/// <summary>
	/// Private copies of the PlayerPrefs item counts. They are decremented here, written back, and
	/// then reread by Checkvalues.
	/// </summary>
	int Totalknifes, Totalbombs, Totalmedikits;
	/// <summary>
	/// Debounce for the bomb and knife check buttons. It is set on a tap and cleared 0.8 s later by
	/// Ischeckedfunc, so a second tap inside that window is ignored.
	/// </summary>
	bool Ischecked;

	/// <summary>
	/// Once CloseHealthAlert sets this, ShowHealthAlert does nothing until the next Awake clears
	/// it.
	/// </summary>
	public static bool HealthAlertShowed;

	// Use this for initialization
	void Awake () {
		// Assigned first so that other scripts can reach this instance from their own Start.
		Mee=this;
		
		Crosshairimage.SetActive(false);
		Initialtext.SetActive(false);
		
		// Must run before the copy below, because Setpos chooses Meleetypeattack.
		Setpos();
		
		InitialMeleetypeattack=Meleetypeattack;
		
		// Near-instant fades to alpha 0 hide both blood overlays at level start.
		iTween.FadeTo(Bloodimage, iTween.Hash("a", 0, "time", 0.01));
		iTween.FadeTo(Bloodlevellow, iTween.Hash("a", 0, "time", 0.01));
		
		Isclicked=false;
		
		Meleeclick.Clickcount=0;
		
		// Shows the sniper magazine count; in help levels Setpos has just set it to 10, so the
		// label reads "10".
		Noofbullets.text=string.Empty+Sniper.Magazinesvalue;
		
		// Clears the per-level statistics that the results screen reads through Checklevelstatus.
		Checklevelstatus.Totaltimebonus=Checklevelstatus.remainingDuration=Checklevelstatus.Totalaccuracy=Checklevelstatus.Noofkilled=Checklevelstatus.Noofheadshots=0;
		Extrabonus=0;
		MoveAI.Iskilledbyknife=false;
		// Silences this object's audio at once, then fades it back to full volume over 0.15 s
		// after a 2 s delay.
		iTween.AudioTo(gameObject, iTween.Hash("volume", 0, "time", 0.001, "delay", 0));
		iTween.AudioTo(gameObject, iTween.Hash("volume", 1, "time", 0.15, "delay", 2));

		#region Health Alert

		// Runs before the flag is reset, so it only hides the popup when HealthAlertShowed is
		// already false.
		ShowHealthAlert(false);
		HealthAlertShowed = false;

		#endregion
	} // Awake
	
	// Use this for initialization
	void Start ()
	{
		// Equips the primary weapon with the secondary as the alternate and no delay.
		// Changedweaponnumber records the active one, which the Swap branch compares against.
		StartCoroutine(Changeweapon.Mee.Changeweaponnow(Primaryweapon, Secondaryweapon, 0));
		Weaponmanager.Changedweaponnumber=Primaryweapon;
		
		Input.multiTouchEnabled=true;
		
		Checkkilledenemies();
		
		// In sniper mode the bomb and knife buttons are moved to x = 10, and Setpositions skips
		// them in that mode, so they stay there.
		if(Leveltarget.Mee.Issnipermode)
		{
			Vector3 temppos=Checkbomb.transform.localPosition;
			temppos.x=10f;
			Checkbomb.transform.position=temppos;
			Checkknife.transform.position=temppos;
		}
		
		// Overwrites the armor, melee and silencer unlock keys with a fixed string on every level
		// start, before Checkvalues loads the item counts.
		PlayerPrefs.SetString(Upgradepage.Armorunlocked, "000000");
		PlayerPrefs.SetString(Upgradepage.Meleeunlocked, "000000");
		
		PlayerPrefs.SetString(Upgradepage.Snippergunsilent, "000000");
		PlayerPrefs.SetString(Upgradepage.Assalutgunsilent, "000000");
		Checkvalues();
		
		Invoke("Initialreloadsound",4.5f);
		
		Normalsound();
		
		Showlevelref=FindObjectOfType<Showlevels>();
		
		Helipadobj.SetActive(false);
		// Theme 5 enables the helipad object, plays its inside clip, and fades its volume from 0
		// to 1 over 1.5 s after a 3 s delay.
		if(Levelselection.Selectedthemenumber==5)
		{
			Helipadobj.SetActive(true);
			Helipadinside();
			iTween.AudioTo(Helipadobj, iTween.Hash("volume", 0, "time", 0.01));
			iTween.AudioTo(Helipadobj, iTween.Hash("volume", 1, "time", 1.5, "delay", 3));
		}
		
		// Cached here. Update and LateUpdate use _player without a null check, so a Player must
		// exist by then.
		if(Player.Mee)
		{
			_player=Player.Mee;
		}
		
		// Mutes only the AudioSources that exist at this moment.
		if(_player && Pausescreen.Ismute)
		{
			Allaudio=FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			for(int i=0;i<Allaudio.Length;i++)
			{
				Allaudio[i].mute=true;
			}
		}
		
		// Repositions buttons for the screen width after 5 s, except in help levels.
		if(!Application.loadedLevelName.Contains("Helplevel"))
		{
			Invoke("Setpositions", 5f);
		}

		if(AdManager.instance)
		{
			AdManager.instance.RunActions(AdManager.PageType.InGame, Levelselection.Selectedlevel, 0);
		}
	}
	
	/// <summary>
	/// Uses UIResolutionSet.newPosX to write new x positions for the swap, fire, zoom and dock
	/// buttons and, outside sniper mode, the knife and bomb buttons. The y and z of each button are
	/// kept.
	/// </summary>
	void Setpositions()
	{
		Vector3 tempUIpos= Pausebuttonobj.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(-8.42f);
		
		tempUIpos=Playerhealthset.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(-7.434f);
		
		tempUIpos=Medikitset.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(-3.5f);
		
		tempUIpos=Timerset.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(2.2f);
		
		tempUIpos=Bulletsetup.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(4.69f );
		
		tempUIpos=Enemykillset.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(7.37f );
		
		tempUIpos= Swapbtn.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(6.96f);
		Swapbtn.transform.position= tempUIpos;
		
		tempUIpos= Firebtn.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(6.85f);
		Firebtn.transform.position= tempUIpos;
		
		tempUIpos= Zoombtn.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(-6.85f);
		Zoombtn.transform.position= tempUIpos;
		
		tempUIpos= Dockbtn.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(4f);
		Dockbtn.transform.position= tempUIpos;
		
		tempUIpos= Checkknife.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(1.1f);
		if(!Leveltarget.Mee.Issnipermode)
		{
			Checkknife.transform.position= tempUIpos;
		}
		tempUIpos= Checkbomb.transform.position;
		tempUIpos.x=UIResolutionSet.newPosX(-1.9f);
		if(!Leveltarget.Mee.Issnipermode)
		{
			Checkbomb.transform.position= tempUIpos;
		}
	}

	/// <summary>
	/// Help levels get a fixed loadout: sniper 7, assault 1, set power and magazine values, and
	/// melee type 2. Other levels take the selections from the upgrade and melee pages.
	/// </summary>
	void Setpos()
	{
		if(Application.loadedLevelName.Contains("Helplevel"))
		{
			Primaryweapon=7;
			Secondaryweapon=1;
			
			Sniper.Powervalue=80.0f;
			Weaponscript.Powervalue=10.0f;
			
			Sniper.Magazinesvalue=10.0f;
			Weaponscript.Magazinesvalue=20.0f;

			Meleetypeattack=2;
			Meleeclick.Clickcount=0;
		}
		else
		{
			Primaryweapon=Upgradepage.Selectedsnipergun;
			Secondaryweapon=Upgradepage.Selectedassaultgun;
			Meleetypeattack=Meleepage.Meleecountselected;
		}
		
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// The arrow keys step both weapon indices by one and re-equip. Up also plays the headshot
		// effect, which counts a headshot and adds to the bonus.
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			Primaryweapon++;
			Secondaryweapon++;
			StartCoroutine(Changeweapon.Mee.Changeweaponnow(Primaryweapon, Secondaryweapon, 0));
			Weaponmanager.Changedweaponnumber=Primaryweapon;
			
			Showheadshottext();
		}
		if(Input.GetKeyDown(KeyCode.DownArrow) )
		{
			Primaryweapon--;
			Secondaryweapon--;
			StartCoroutine(Changeweapon.Mee.Changeweaponnow(Primaryweapon, Secondaryweapon, 0));
			Weaponmanager.Changedweaponnumber=Primaryweapon;
		}
		


		// Once the player is dead or out of time, the back key and touches are ignored; the arrow
		// keys above still work.
		if(_player.Isplayerdead || _player.Istimeout)
		{
			return;
		}
		
		// The back key does nothing in help levels. Otherwise it closes the first open layer in
		// this order: quit popup, store, knife, bomb or medikit buy popup, pause. When none is
		// open, it opens the quit popup.
		if(Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
		{
			if(Level1help.Mee)
			{
				return;
			}
			
			if(Level2help.Mee)
			{
				return;
			}
			
			
			if(Initialtext.activeSelf)
			{
				Initialtext.SetActive(false);
			}
			
			if(Isquitshowing)
			{
				Quitdown();
			}
			else if(Storepage.Mee.Isshowing)
			{
				Storepage.Mee.Storedown();
				Time.timeScale=1;
			}
			else if(Buyclick.Mee.Buystatus=="Knife")
			{
				Buyclick.Mee.Knifedown();
				Time.timeScale=1;
			}
			else if(Buyclick.Mee.Buystatus=="Bomb")
			{
				Buyclick.Mee.Bombdown();
				Time.timeScale=1;
			}
			else if(Buyclick.Mee.Buystatus=="Medikit")
			{
				Buyclick.Mee.Medikitdown();
				Time.timeScale=1;
			}
			else if (Pausesetup.activeSelf)
			{
				if(_player.Knifeobj.activeSelf)
				{
					_player.Checkknifes(true);
				}
				
				if(_player.Bombobj.activeSelf)
				{
					_player.Checkbombs(true);
				}
				
				Enablecontrols();
				Pausesetup.SetActive(false);
				
				if(Iszoomclicked && Crosshairimage)
				{
					Crosshairimage.SetActive(true);
				}
			}
			else
			{
				Time.timeScale=1f;
				Quitup();
			}
		}
		
		// Each touch is tested in three passes, each with its own raycast from the UI camera.
		// Began touches go to Clickcontrol (not while running, reloading or docking) and to
		// Clickcontroller. Began or Stationary touches go to Continuousfire, so a held fire button
		// fires every frame. Isclicked ends up reflecting the last raycast, true when the hit
		// object's root is named UIsetup.
		for(int j=0; j< Input.touchCount; j++)
		{
			if(Input.GetTouch(j).phase==TouchPhase.Began && !_player.Isrunning && !Isreloading && !Isdocking)
			{
				ray=Cam.ScreenPointToRay(Input.GetTouch(j).position);
				
				if(Physics.Raycast(ray, out hit, Mathf.Infinity ))
					{
						Clickcontrol(hit.transform.name, hit.transform.gameObject);
						
						if(hit.transform.root.name=="UIsetup")
						{
							Isclicked=true;
						}
						else
						{
							Isclicked=false;
						}
					}
					else
					{
						Isclicked=false;
					}
			}
			
			if(Input.GetTouch(j).phase==TouchPhase.Began &&  !Isreloading && !Isdocking)
			{
				ray=Cam.ScreenPointToRay(Input.GetTouch(j).position);
				
				if(Physics.Raycast(ray, out hit, Mathf.Infinity ))
					{
						Clickcontroller(hit.transform.name, hit.transform.gameObject);
						
						if(hit.transform.root.name=="UIsetup")
						{
							Isclicked=true;
							
						}
						else
						{
							Isclicked=false;
						}
					}
					else
					{
						Isclicked=false;
					}
			}
			
			if((Input.GetTouch(j).phase==TouchPhase.Began ||Input.GetTouch(j).phase==TouchPhase.Stationary) && !_player.Isrunning && !Isreloading && !_player.Isplayerdead)
			{
				ray=Cam.ScreenPointToRay(Input.GetTouch(j).position);
				
				if(Physics.Raycast(ray, out hit, Mathf.Infinity ))
				{
					Continuousfire(hit.transform.name);
					
					if(hit.transform.root.name=="UIsetup")
					{
						Isclicked=true;
					}
					else
					{
						Isclicked=false;
					}
				}
				else
				{
					Isclicked=false;
				}
			}
		}//for ends
	}
	
	//Setting enemy position during melee - tapping timings
	void Update()
	{
		// An open buy popup (Buystatus other than a single space), the pause screen or the quit
		// popup hides the melee prompt.
		if((Buyclick.Mee && Buyclick.Mee.Buystatus!=" ") || Pausesetup.activeSelf|| Isquitshowing)
		{
			if(Meleesetup.activeSelf)
			{
				Meleesetup.SetActive(false);
			}
		}
		
		// While no enemy is attacking or seeing the player and the scope is off, the melee prompt
		// tracks the opponent. The opponent's local position is projected through the main camera
		// to normalized viewport space and back through the UI camera, and the prompt is placed 1
		// unit above it at z −100. Otherwise the prompt is hidden and melee is cancelled.
		if( !MoveAI.Isattacking && !_player.Fpssetup.activeSelf && !MoveAI.Isenemyseen)
		{
			if(Meleesetup.activeSelf && _player.Ismeleeattack
				&& !Rotateparent.GetComponent<Meleeclick>().Ismeleenow && Opponentmelee.Meleeopponent &&
				!Opponentmelee.Meleeopponent.GetComponent<DisableplayerAI>().Isdestroyed)
			{
				Vector3 meleepos=Meleesetup.transform.position;
				
				Vector3 enemypos= Opponentmelee.Meleeopponent.transform.localPosition;
				Vector3 vp = WorldToNormalizedViewportPoint(_player.Maincam.GetComponent<Camera>(), enemypos);
				Vector3 p = NormalizedViewportToWorldPoint(Cam, vp) ;	
						
				Meleesetup.transform.position=new Vector3(p.x, p.y + 1, -100);
			}
		}
		else
		{
			if(Meleesetup.activeSelf)
			{
				_player.Ismeleeattack=false;
				Meleesetup.SetActive(false);
				print("In active false 2nd");
			}
		}
		
		if(Opponentmelee.Meleeopponent && Targetobjecttotrace)
		{
			Targetposition=Targetobjecttotrace.GetComponent<Checktargetposition>().Targetobj.transform.position;
		}
	}
	
	/// <summary>
	/// Dispatches on the hit object's name first and its tag second, so an object whose name
	/// matches an earlier branch never reaches the Bombicon or Knifeicon tag checks. Isgunfire is
	/// cleared on every tap.
	/// </summary>
	void Clickcontrol(string Objname, GameObject Hitobject)
	{
		Isgunfire=false;
		
		// Zoom switches the player to first-person view and sends Zoom to the weapon 0.1 s later.
		// It toggles Iszoomclicked and, only when entering zoom, schedules the helipad outside
		// sound. It also advances help step 3 to 4.
		if(Objname=="Zoom")
		{
			_player.Nowenablefps();
			Isswaping=true;
			StartCoroutine(Zoomnow(0.1f));
			
			if(!Iszoomclicked)
			{
				Iszoomclicked=true;
				
				Helipadoutside();
			}
			else
			{
				Iszoomclicked=false;
			}
			
			if(Level1help.Mee && Level1help.Mee.Helpcount == 3)
			{
				Level1help.Mee.Checkhelp(4);
			}
			
			if(GetComponent<AudioSource>() && !Pausescreen.Ismute)
			{
				GetComponent<AudioSource>().clip=Mee.Zoomsound;
				GetComponent<AudioSource>().Play();
			}
		}
		else if(Objname=="Dock")
		{
			_player.Dockmove();
			Iszoomclicked=false;
			if(Isswaping)
			{
				Isdocking=false;
			}
			
		}	
		else if(Objname=="Swap")
		{
			if(Weaponmanager.Mee)
			{
				if(_player)
				{
					StartCoroutine(_player.Swapweapon());
				}

				if(Weaponmanager.Changedweaponnumber == Primaryweapon)
				{
					Weaponmanager.Changedweaponnumber=Secondaryweapon;
					StartCoroutine(Changeweapon.Mee.Changeweaponnow(Weaponmanager.Changedweaponnumber, Primaryweapon, 0.5f));
				}
				else
				{
					Weaponmanager.Changedweaponnumber=Primaryweapon;
					StartCoroutine(Changeweapon.Mee.Changeweaponnow(Weaponmanager.Changedweaponnumber, Secondaryweapon, 0.5f));
				}
				Weaponmanager.Mee.Changeweapon(Weaponmanager.Changedweaponnumber);
				
				if(Crosshairimage)
				{
					Crosshairimage.SetActive(false);
				}
				
				if(GetComponent<AudioSource>() && !Pausescreen.Ismute)
				{
					GetComponent<AudioSource>().clip=Mee.Swapsound;
					GetComponent<AudioSource>().Play();
				}	
			}	
			Isswaping=true;
			
			_player.Checkbombs(false);
			_player.Checkknifes(false);
			_player.Hideweapon(true, 1f);
			
		}
		else if(Objname=="Melee")
		{
			Meleenow();
		}
		else if(Objname=="Restart")
		{
		}
		else if(Hitobject.tag=="Bombicon")
		{
			Hitobject.SetActive(false);
			
			if(Hitobject.GetComponent<Checktargetposition>())
			{
				Targetposition=Hitobject.GetComponent<Checktargetposition>().Targetpos;
			}
			
			StartCoroutine(Enablebombset.Mee.Enablebombnow(1f));
			
			_player.Bombthrowanim();
			if(Isbombs)
			{
				_player.Checkbombs(false);
			}
			
			Totalbombs=Totalbombs-1;
			PlayerPrefs.SetInt(Upgradepage.Bombsavailable, Totalbombs);
			
			Checkvalues();
		}
		else if(Objname=="Checkbombs" && !_player.Fpssetup.activeSelf && !Ischecked)
		{
			if(Totalbombs>=1)
			{
				if(!Isbombs)
				{
					Isbombs=true;
					_player.Checkbombs(true);
					
					if(Meleesetup.activeSelf)
					{
						Meleesetup.SetActive(false);
					}
					_player.Bombanim();
				}
				else
				{
					Isbombs=false;
					_player.Checkbombs(false);
					_player.Checkenemies();
					
					_player.Hideweapon(true, 1f);
				}
			}
			else
			{
				if(Buyclick.Mee && !Enablebombset.Mee.Isthorwn)
				{
				Buyclick.Mee.Bombup();
				}
			}
			
			if(Isknifes)
			{
				Isknifes=false;
				_player.Checkknifes(false);
			}
			
			Ischecked=true;
			
			Invoke("Ischeckedfunc", 0.8f);
		}
		
		
		else if(Hitobject.tag=="Knifeicon")
		{
			if(Hitobject.GetComponent<Checktargetposition>())
			{
				Targetobjecttotrace=Hitobject;
			}
			_player.Knifethrowanim();
			StartCoroutine(Enablebombset.Mee.Enableknifenow(1f));
			if(Isknifes)
			{
				_player.Checkknifes(false);
				Isknifes=false;
			}
			
			Totalknifes=Totalknifes-1;
			PlayerPrefs.SetInt(Upgradepage.Knifesavailable, Totalknifes);
			
			Checkvalues();
		}
		else if(Objname=="Checkknifes" && !_player.Fpssetup.activeSelf  && !Ischecked)
		{
			if(Totalknifes>=1)
			{
				
				if(!Isknifes)
				{
					Isknifes=true;
					_player.Checkknifes(true);
					_player.Knifeanim();
					
					if(Meleesetup.activeSelf)
					{
						Meleesetup.SetActive(false);
					}
					
					if(Level2help.Mee && Level2help.Mee.Helpcount == 2)
					{
						Level2help.Mee.Checkhelp(3);
					}
					
				}
				else
				{
					Isknifes=false;
					_player.Checkknifes(false);
					_player.Checkenemies();
					
					_player.Hideweapon(true, 1f);
				}
			}
			else
			{
				if(Buyclick.Mee &&  !Enablebombset.Mee.Isthorwn)
				{
				Buyclick.Mee.Knifeup();
				}
			}
			
			if(Isbombs)
			{
				Isbombs=false;
				_player.Checkbombs(false);
			}
			
			Ischecked=true;
			
			Invoke("Ischeckedfunc", 0.8f);
		}
		else if(Objname=="Medikit")
		{
			if(Level2help.Mee)
			{
				Level2help.Mee.Checkhelp(2);
			}
			
			if(Totalmedikits>=1)
			{
				if(_player.Health<100)
				{
					RefillHealth();
					
					Totalmedikits=Totalmedikits-1;
					PlayerPrefs.SetInt(Upgradepage.Medikitavailable, Totalmedikits);
					
					Checkvalues();	
					Stopmedikitanim();
				}
			}
			else
			{
				if(Buyclick.Mee)
				{
				Buyclick.Mee.Medikitup();
				}
			}
		}
		
		else if(Objname=="Tap")
		{
			if(Level1help.Mee)
			{
				Loading.Levelname="Helplevel2";
				Application.LoadLevelAsync("Loading");
			}
			else if(Level2help.Mee)
			{
				Loading.Levelname="Menu";
				Application.LoadLevelAsync("Loading");
				
				Upgradepage.Isfromhelplevel=true;
				PlayerPrefs.SetString(Premenu.Isshown, "true");
			}
		}
		
		else if(Objname=="Pausebutton")
		{
			_player.Checkbombs(false);
			_player.Checkknifes(false);
			Disablecontrols();
			Pausesetup.SetActive(true);
		}
		
		else if(Objname=="Resume")
		{
			if(_player.Knifeobj.activeSelf)
			{
				_player.Checkknifes(true);
			}
			
			if(_player.Bombobj.activeSelf)
			{
				_player.Checkbombs(true);
			}
			
			Enablecontrols();
			Pausesetup.SetActive(false);
			Vector3 temppos=Pausesetup.GetComponent<Pausescreen>().Rolloverobj1.transform.position;
			temppos.y=0.8f;
			temppos.x=0;
			if(Iszoomclicked && Crosshairimage)
			{
				Crosshairimage.SetActive(true);
			}
			
			if(_player)
			{
				_player.Ismeleeattack=false;
				_player.Checkenemies();
			}
		}
		
		else if(Objname=="Sound")
		{
			if(Pausescreen.Ismute)
			{
				Pausesetup.GetComponent<Pausescreen>().Sound.GetComponent<TextMesh>().text="SOUND  OFF";
				Pausescreen.Ismute=false;

				if(_player)
				{
					Allaudio=FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
					for(int i=0;i<Allaudio.Length;i++)
					{
						Allaudio[i].mute=false;
					}
				}
				
				Vector3 temppos=Pausesetup.GetComponent<Pausescreen>().Rolloverobj1.transform.position;
				temppos.y=0;
				temppos.x=0;
				Pausesetup.GetComponent<Pausescreen>().Rolloverobj1.transform.position=temppos;
				temppos.y=20;
				Pausesetup.GetComponent<Pausescreen>().Rolloverobj2.transform.position=temppos;
				
				PlayerPrefs.SetInt(Upgradepage.Issoundmute, 1);
				
			}
			else
			{
				Pausesetup.GetComponent<Pausescreen>().Sound.GetComponent<TextMesh>().text="SOUND  ON";
				Pausescreen.Ismute=true;

				if(_player)
				{
					Allaudio=FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
					for(int i=0;i<Allaudio.Length;i++)
					{
						Allaudio[i].mute=true;
					}
				}

				Vector3 temppos=Pausesetup.GetComponent<Pausescreen>().Rolloverobj2.transform.position;
				temppos.y=0;
				temppos.x=0;
				Pausesetup.GetComponent<Pausescreen>().Rolloverobj2.transform.position=temppos;
				temppos.y=20;
				Pausesetup.GetComponent<Pausescreen>().Rolloverobj1.transform.position=temppos;
				
				PlayerPrefs.SetInt(Upgradepage.Issoundmute, 0);
				
			}
		}
		
		else if(Objname=="Home")
		{
			Time.timeScale=1;
			Loading.Levelname="Menu";
			Application.LoadLevelAsync("Loading");
		}
		
		else if(Objname=="Okbtn")
		{
			Initialtext.SetActive(false);
			Time.timeScale=1;
		}
	}
	
	/// <summary>
	/// Resets both health fields to 100 and calls Checkhealth(0) to refresh the HUD before hiding
	/// the low-health effect.
	/// </summary>
	public void RefillHealth()
	{
		Debug.Log("++++ RefillHealth");
		_player.Health=_player.Initialhealth=100;
		_player.temp=1f;
		_player.Checkhealth(0);
		
		_player.Hidelowhealth();
	}
	
	void Clickcontroller(string Objectname, GameObject Obj1)
	{
		
	}
	
	/// <summary>
	/// Reloads the three item counts from PlayerPrefs (0 when a key is absent) and rewrites their
	/// labels. Every spend path calls it after saving.
	/// </summary>
	public void Checkvalues()
	{
		Totalknifes=PlayerPrefs.GetInt(Upgradepage.Knifesavailable);
		Totalbombs=PlayerPrefs.GetInt(Upgradepage.Bombsavailable);
		Totalmedikits=PlayerPrefs.GetInt(Upgradepage.Medikitavailable);
		
		Availableknifes.text=string.Empty+Totalknifes;
		Availablebombs.text=string.Empty+Totalbombs;
		Availablemedikit.text=string.Empty+Totalmedikits;
	}
	
	/// <summary>
	/// Started by Continuousfire. For the first second after the fire button opens the scope, shots
	/// are not sent.
	/// </summary>
	public IEnumerator MakeIsfps()
	{
		yield return new WaitForSeconds(1f);
		Isfps=true;
	}
	
	/// <summary>
	/// Outside first-person view, the fire button opens it through Dockmove and starts the 1 s
	/// gate. Inside, once Isfps is set, each call sends Gunfire to the active weapon. Because held
	/// touches call this every frame, firing repeats for as long as the touch is held.
	/// </summary>
	void Continuousfire(string Objname)
	{
		if(Objname=="Fire")
		{
			if(!_player.Fpssetup.activeSelf)
			{
				if(!Isreloading)
				{
					_player.Dockmove();
					Isfps=false;
					StartCoroutine(MakeIsfps());
				}	
				
			}
			else
			{
				if(_player.Fpssetup.activeSelf && Isfps)
				{
					Isgunfire=true;
					if(Weaponmanager.Mee)
					{
						Weaponmanager.Mee.Weapons[Weaponmanager.Changedweaponnumber].gameObject.SendMessageUpwards("Gunfire", SendMessageOptions.DontRequireReceiver);
					}
					if(!MoveAI.Isattacking && !Issilentfire && Leveltarget.Mee)
					{
						Leveltarget.Mee.Checkforsilenmission();
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Moves the control group to z −200 and limits the UI camera to the UInew layer, which hides
	/// Enemyui; Enablecontrols reverses both.
	/// </summary>
	public void Disablecontrols()
	{
		UIcontrolsgrp.transform.position=new Vector3(0, 0, -200);
		
		Cam.GetComponent<Camera>().cullingMask= 1 << LayerMask.NameToLayer("UInew");
		
		if(Crosshairimage && Crosshairimage.activeSelf)
		{
			Crosshairimage.SetActive(false);
		}
	}
	
	public void Enablecontrols()
	{
		UIcontrolsgrp.transform.position=new Vector3(0, 0, -100);

		if(Meleesetup.activeSelf)
		{
			Meleesetup.SetActive(false);
		}

		Cam.GetComponent<Camera>().cullingMask= (1 << LayerMask.NameToLayer("UInew")) | (1 << LayerMask.NameToLayer("Enemyui"));
	}
	
	/// <summary>
	/// Shows the melee prompt at the origin, after which Update makes it follow the opponent.
	/// </summary>
	public void Enablemelee()
	{		
		Meleesetup.transform.position=new Vector3(0, 0, 0);
		Meleesetup.SetActive(true);
	}
	
	/// <summary>
	/// Meleeclick first judges the tap timing. On success the prompt moves aside, the melee type is
	/// restored and help step 5 advances to 6. On failure the prompt hides, Meleefail is set and
	/// the type becomes 0. Both paths then start the player's melee coroutine.
	/// </summary>
	public void Meleenow()
	{
		Rotateparent.GetComponent<Meleeclick>().Checkstatus();
		if(Rotateparent.GetComponent<Meleeclick>().Ismeleenow)
		{
			Meleefail=false;
			Meleesetup.transform.position=new Vector3(10, 0, 0);
			Alphascreen.SetActive(true);
			Meleetypeattack=InitialMeleetypeattack;
			StartCoroutine(_player.Enablemelee());

			if(Level2help.Mee && Level2help.Mee.Helpcount==5)
			{
				Level2help.Mee.Checkhelp(6);
			}
		}
		else
		{
			Meleesetup.SetActive(false);
			Alphascreen.SetActive(true);
			Meleefail=true;
			Meleetypeattack=0;
			StartCoroutine(_player.Enablemelee());
		}
	}
	
	/// <summary>
	/// Isswaping, set by a Zoom tap, therefore lasts about sec + 1 seconds, which is the window in
	/// which Dock clears Isdocking.
	/// </summary>
	public IEnumerator Zoomnow(float sec)
	{
		yield return new WaitForSeconds(sec);
		Weaponmanager.Mee.Weapons[Weaponmanager.Changedweaponnumber].gameObject.SendMessageUpwards("Zoom", SendMessageOptions.DontRequireReceiver);
		Isreloading=false;
		
		yield return new WaitForSeconds(1f);
		Isswaping=false;
	}
	
	/// <summary>
	/// Stores kills and remaining time rounded up (12.2 s becomes 13) for the results screen, then
	/// loads it after 2 s.
	/// </summary>
	public void Showlevelfail()
	{
		Checklevelstatus.Noofkilled=Leveltarget.Mee.Enemieskilled;
		Checklevelstatus.remainingDuration=Mathf.CeilToInt(Leveltarget.Mee.targetseconds);
		Checklevelstatus.Showgroup="Levelfail";
		Disablecontrols();
		
		Invoke("Goto", 2.0f);
	}
	
	/// <summary>
	/// Same bookkeeping as a failure, but Completetext runs after 2 s; outside help levels it waits
	/// 2 s more, so the scene changes about 4 s after completion.
	/// </summary>
	public void Showlevelcompleted()
	{
		Checklevelstatus.Noofkilled=Leveltarget.Mee.Enemieskilled;
		Checklevelstatus.remainingDuration=Mathf.CeilToInt(Leveltarget.Mee.targetseconds);
		Checklevelstatus.Showgroup="Levelcomplete";
		
		Invoke("Completetext", 2f);
		Disablecontrols();
	}
	
	void Completetext()
	{
		if(Level1help.Mee)
		{
			return;
		}
		
		if(Level2help.Mee)
		{
			return;
		}
		
		Invoke("Goto", 2);
	}
	
	public void Checkkilledenemies()
	{
		Totalenemies.text=string.Empty+Leveltarget.Mee.Noofenemiestokill;
		Noofenemieskilled.text="/ "+Leveltarget.Mee.Enemieskilled;
	}
	
	/// <summary>
	/// CancelInvoke stops every pending Invoke on this component, including the medikit pulse loop,
	/// before the results scene loads.
	/// </summary>
	void Goto()
	{
		CancelInvoke();
		Application.LoadLevelAsync("Levelcomplete");
	}
	
	void Ischeckedfunc()
	{
		Ischecked=false;
	}
	
	/// <summary>
	/// Each tween is first snapped to its starting state in 0.01 s, then animated with delays. The
	/// text grows over 0.5 s, rises to y 1.2, shrinks after 1 s, fades from 0.8 s and jumps back at
	/// 1.1 s. It also counts the headshot for the level, adds 100 bonus and increments the lifetime
	/// total.
	/// </summary>
	public void Showheadshottext()
	{
		Headshottextobj.GetComponent<TextMesh>().text="Headshot";
		
		iTween.FadeTo(Headshottextobj, iTween.Hash("a", 1, "time", 0.01));
		iTween.MoveTo(Headshottextobj, iTween.Hash("y", -1.7f, "time", 0.01));
		iTween.ScaleTo(Headshottextobj, iTween.Hash("x", 0, "time", 0.01));
		
		iTween.ScaleTo(Headshottextobj, iTween.Hash("x", 0.1f, "time", 0.5));
		iTween.MoveTo(Headshottextobj, iTween.Hash("y", 1.2f, "time", 0.3));
		iTween.ScaleTo(Headshottextobj, iTween.Hash("x", 0, "time", 0.2, "delay", 1));
		iTween.MoveTo(Headshottextobj, iTween.Hash("y", -1.7f, "time", 0.01, "delay", 1.1));
		iTween.FadeTo(Headshottextobj, iTween.Hash("a", 0, "time", 0.2, "delay", 0.8));
		
		
		iTween.FadeTo(Headshotimage, iTween.Hash("a", 1, "time", 0.01, "easetype", "Linear"));
		iTween.ScaleTo(Headshotimage, iTween.Hash("x", 0.7f, "time", 0.01, "easetype", "Linear"));
		iTween.MoveTo(Headshotimage, iTween.Hash("y", 2.5f, "time", 0.01));
		
		iTween.ScaleTo(Headshotimage, iTween.Hash("x", 0, "time", 0.3, "delay", 0.6));
		iTween.MoveTo(Headshotimage, iTween.Hash("y", 5.25f, "time", 0.25, "delay", 0.6));
		
		Checklevelstatus.Noofheadshots++;
		Extrabonus=Extrabonus+100;
		
		int Totalheadshots;
		
		Totalheadshots=PlayerPrefs.GetInt(Upgradepage.Totalheadshots);
		Totalheadshots++;
		
		PlayerPrefs.SetInt(Upgradepage.Totalheadshots, Totalheadshots);
	}
	
	/// <summary>
	/// Pulses the medikit to full scale and back to 0.8, then reschedules itself every 0.8 s until
	/// Stopmedikitanim cancels it.
	/// </summary>
	public void Scalemedikitmax()
	{
		iTween.ScaleTo(Medikitset, iTween.Hash("x", 1f, "y", 1f, "time", 0.35, "easetype", "easeoutbounce"));
		iTween.ScaleTo(Medikitset, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.35, "delay", 0.4,"easetype", "easeOutBack"));
		
		Invoke("Scalemedikitmax", 0.8f);
	}
	
	void Stopmedikitanim()
	{
		iTween.ScaleTo(Medikitset, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.01, "easetype", "easeoutbounce"));
		CancelInvoke("Scalemedikitmax");
	}	
	
	
	void Initialreloadsound()
	{
		if(!Pausescreen.Ismute)
		{
			GetComponent<AudioSource>().clip=Initialreload;
			GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Sets volume to 1 immediately, because Mutesound may have faded this source out.
	/// </summary>
	public void Showfinalsound()
	{
		if(!Pausescreen.Ismute)
		{
			iTween.AudioTo(gameObject, iTween.Hash("volume", 1, "time", 0));
			GetComponent<AudioSource>().clip=Completesound;
			GetComponent<AudioSource>().Play();
		}
	}
	public void Normalsound()
	{
		if(Bgsoundobj.GetComponent<AudioSource>())
		{
			Bgsoundobj.GetComponent<AudioSource>().clip=Playareanormalsound;
			Bgsoundobj.GetComponent<AudioSource>().Play();
			Bgsoundobj.GetComponent<AudioSource>().loop=true;
		}
	}
	
	/// <summary>
	/// Same looping switch as Normalsound, and also fades the Showlevels audio back up over 1 s.
	/// </summary>
	public void Fastracksound()
	{
		if(Bgsoundobj.GetComponent<AudioSource>())
		{
			Bgsoundobj.GetComponent<AudioSource>().clip=Playareafasttracksound;
			Bgsoundobj.GetComponent<AudioSource>().Play();
			Bgsoundobj.GetComponent<AudioSource>().loop=true;
			
			if(Showlevelref)
			{
				iTween.AudioTo(Showlevelref.gameObject, iTween.Hash("volume", 1, "time", 1));
			}
		}
	}
	
	/// <summary>
	/// Fades this object, the background, Showlevels and the helipad to silence over 1 s.
	/// Resumesound brings back only this object, the background and the player sounds.
	/// </summary>
	public void Mutesound()
	{
		iTween.AudioTo(Mee.gameObject, iTween.Hash("volume", 0, "time", 1));
		iTween.AudioTo(Mee.Bgsoundobj, iTween.Hash("volume", 0, "time", 1));
		
		if(Showlevelref)
		{
			iTween.AudioTo(Showlevelref.gameObject, iTween.Hash("volume", 0, "time", 1));
		}
		
		if(Helipadobj)
		{
			iTween.AudioTo(Helipadobj.gameObject, iTween.Hash("volume", 0, "time", 1));
		}
	}
	
	public void Resumesound()
	{
		iTween.AudioTo(Mee.gameObject, iTween.Hash("volume", 1, "time", 1));
		iTween.AudioTo(Mee.Bgsoundobj, iTween.Hash("volume", 1, "time", 1));
		iTween.AudioTo(_player.Playersoundsobj, iTween.Hash("volume", 1, "time", 0.01));
		
	}
	
	/// <summary>
	/// Cancels a pending Heliout, so returning inside within 1 s of zooming keeps the inside clip
	/// playing.
	/// </summary>
	public void Helipadinside()
	{
		if(Helipadobj && Helipadobj.activeSelf && Helipadobj.GetComponent<AudioSource>() && !Pausescreen.Ismute)
		{
			Helipadobj.GetComponent<AudioSource>().clip=Heliinside;
			Helipadobj.GetComponent<AudioSource>().Play();
			
			CancelInvoke("Heliout");
		}
	}
	
	public void Helipadoutside()
	{
		if(Helipadobj && Helipadobj.GetComponent<AudioSource>())
		{
			Invoke("Heliout", 1f);
		}
	}
	
	void Heliout()
	{
		if(Helipadobj && Helipadobj.activeSelf && !Pausescreen.Ismute)
		{
			Helipadobj.GetComponent<AudioSource>().clip=Helioutside;
			Helipadobj.GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// The popup tweens finish by 0.15 s (0.05 s delay plus 0.1 s), so freezing time at 0.2 s
	/// through Makeidle leaves them complete.
	/// </summary>
	void Quitup()
	{
		Isquitshowing=true;
		Disablecontrols();
		iTween.MoveTo(Quitset, iTween.Hash("y", 0, "time", 0.1, "delay", 0));
		
		iTween.FadeTo(Quitbg, iTween.Hash("a", 1, "time", 0.1, "delay", 0, "easetype", "Linear"));
		iTween.FadeTo(Quitpopupbg, iTween.Hash("a", 1, "time", 0.1, "delay", 0, "easetype", "Linear"));
		
		iTween.FadeTo(Quityes, iTween.Hash("a", 1, "time", 0.1, "delay", 0.05, "easetype", "Linear"));
		iTween.FadeTo(Quitno, iTween.Hash("a", 1, "time", 0.1, "delay", 0.05, "easetype", "Linear"));
		
		Invoke("Makeidle", 0.2f);
	}
	
	/// <summary>
	/// Cancels Makeidle in case the popup closes within 0.2 s, and restores time before starting
	/// the exit tweens. The popup slides to y 50 after 0.35 s, after its parts have faded out.
	/// </summary>
	void Quitdown()
	{
		CancelInvoke("Makeidle");
		
		Time.timeScale=1;
		Enablecontrols();
		Isquitshowing=false;
		iTween.MoveTo(Quitset, iTween.Hash("y", 50, "time", 0.15, "delay", 0.35));
		
		iTween.FadeTo(Quitbg, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Quitpopupbg, iTween.Hash("a", 0, "time", 0.15, "delay", 0.2, "easetype", "Linear"));
		
		iTween.FadeTo(Quityes, iTween.Hash("a", 0, "time", 0.15, "delay", 0.3, "easetype", "Linear"));
		iTween.FadeTo(Quitno, iTween.Hash("a", 0, "time", 0.15, "delay", 0.3, "easetype", "Linear"));
		
		if(Iszoomclicked && Crosshairimage)
		{
			Crosshairimage.SetActive(true);
		}
		
		if(_player)
		{
			_player.Ismeleeattack=false;
			_player.Checkenemies();
		}
	}
	
	void Makeidle()
	{
		Time.timeScale=0;
	}

	//camera setting convert
	public Vector3 WorldToNormalizedViewportPoint(Camera camera, Vector3 point)
	{
		point = camera.WorldToViewportPoint(point);

		// flip the z position if the camera is in orthographic mode
		if (camera.orthographic)
			point.z = 2 * (point.z - camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane) - 1.0f;
		else
			point.z = (camera.farClipPlane + camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane) + (1.0f / point.z) * (-2.0f * camera.farClipPlane * camera.nearClipPlane / (camera.farClipPlane - camera.nearClipPlane));

		return point;
	}
	
	/// <summary>
	/// Inverse of the method above, using this camera's clip planes, so a depth of 0 on an
	/// orthographic camera with near 0 and far 10 maps back to distance 5. Together they carry a
	/// point between cameras with different clip ranges.
	/// </summary>
	public Vector3 NormalizedViewportToWorldPoint(Camera camera, Vector3 point)
	{
		// flip the z position if the camera is in orthographic mode
		if (camera.orthographic)
			point.z = (point.z + 1.0f) * (camera.farClipPlane - camera.nearClipPlane) * 0.5f + camera.nearClipPlane;
		else
			point.z = -2 * camera.farClipPlane * camera.nearClipPlane / (camera.farClipPlane - camera.nearClipPlane) / (point.z - (camera.farClipPlane + camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane));
		return camera.ViewportToWorldPoint(point);
	}

	#region Health Alert
	public void ShowHealthAlert(bool status)
	{	
		if(HealthAlertShowed)
			return;
		
		HealthAlertPop.SetActive (status);
	}
	
	/// <summary>
	/// Closing without a successful refill plays the player's death animation; either way the alert
	/// is suppressed for the rest of the level.
	/// </summary>
	public void CloseHealthAlert(bool isFillSuccess)
	{
		HealthAlertPop.SetActive (false);
		if(! isFillSuccess)
		{
			Player.Mee.Dieanim ();
		}
		HealthAlertShowed = true;
	}
	
	#endregion
}
