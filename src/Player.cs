/*
 * Drives the player character in a Unity scene: it switches between a third-person view and a
 * first-person (FPS) rig, sets the body and weapon Animator states through the integer parameter
 * "Animcount", and tracks armour and health bars on the UI. Most transitions are chained with
 * timed Invoke calls and coroutines, such as Disablefps → Idle, Reload → Idle/Enablefps,
 * Hideweapon → Hideit and Enablemelee → Disablemelee. Because of this, a later CancelInvoke or
 * StopAllCoroutines can silently drop a pending step. Other scripts reach the single instance
 * through the static Mee field and the shared UIcontrol.Mee, and enemies are found with physics
 * overlap spheres filtered by tag.
 */
using UnityEngine;
using System.Collections;
using System;

public class Player : MonoBehaviour {

	public Animator Playeranim,Weaponanim;
	/// <summary>
	/// Compared against "CanmoveLeft" in Idle, Swapweapon and Setgun to pick the left-side or
	/// right-side animation state, offset and gun pose; any other value gets the right-side
	/// variant.
	/// </summary>
	public string Movestring = "CanmoveLeft";
	/// <summary>
	/// Set in Awake, so other scripts' Start methods can already use it.
	/// </summary>
	public static Player Mee;
	public float Health=100f; 
	[HideInInspector]
	public float Armorhealth=10f;
	public GameObject Fpssetup,Maincam,Cameraweapon,Followbulletsetup,Meleesetup,Enemyuicam,Tagetshootai;
	public GameObject Knifeobj,Bombobj,Totalguns,Playersoundsobj;
	public GameObject[] Campos;
	public GameObject Bombcampos,Bombcamclose,Deadcampos,Spotcampos,Spotenemy;
	public bool Isrunning,Ismeleeattack,Isbombplanting,Iscamclose,Isplayerdead,Isbombplace,Istimeout;
	[HideInInspector]
	public float temp=1f,Armortemp=1f;
	public float Randomval;
	public int Randomcamval;
	public float Initialhealth;
	/// <summary>
	/// Both statics are read in Start to seed Armorhealth and Health, so they must be set before
	/// this component starts.
	/// </summary>
	public static float Availablearmorhealth;
	public static float Availableinitialhealth;
	Quaternion Initalrot;
	CapsuleCollider Thiscollider;
	CharacterController Thischaractercontroller;
	Vector3 Initialpos,Initialrot;
	public bool Isthrow,Ischecked;
	/// <summary>
	/// Carries the status passed to Hideweapon until the delayed Hideit reads it.
	/// </summary>
	bool Enablevalue;
	
	
	// Use this for initialization
	void Awake(){
		Mee=this;
	}
	void Start () {
		Initalrot=transform.rotation;
		Thiscollider= GetComponent<CapsuleCollider>();
		Thischaractercontroller= GetComponent<CharacterController>();
		
		// Disablefps also queues Idle after 0.82 s, unless the player is dead.
		Disablefps();
		Health=Availableinitialhealth;
		Initialhealth=100f;
		Initialpos=Totalguns.transform.localPosition;
		Initialrot=Totalguns.transform.localEulerAngles;
		Idle();
		
		Armorhealth=Availablearmorhealth;
		// With no armour, Armortemp is 0, so Checkhealth never reaches the armour branch and never
		// divides by a zero Armorhealth.
		if(Armorhealth<=0){
			Armortemp=0f;
			UIcontrol.Mee.Armorhealth.transform.localScale=new Vector3(Armortemp,1,1);
		}
		
		// A non-positive carried-over health is bumped to 5, giving temp = 0.05, so the bar shows
		// 5%.
		if(Health<=0){
			Health=5;
			UIcontrol.Mee.Scalemedikitmax();
		}
		
		temp=Health/100;
		if(temp>=0){
		UIcontrol.Mee.Playerhealth.transform.localScale=new Vector3(temp,1,1);
		}
		
		if(Spotenemy)
			Spotenemy.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// While a bomb or knife throw is under way against a melee opponent, the player keeps
		// turning to face the traced target.
		if(Isthrow && Opponentmelee.Meleeopponent){
			if(UIcontrol.Targetobjecttotrace){
				transform.LookAt(UIcontrol.Targetobjecttotrace.GetComponent<Checktargetposition>().Targetobj.transform);
			}
		}
		
		
		// Holding Right Control runs the death sequence; Dieanim ignores every call after the
		// first.
		if(Input.GetKey(KeyCode.RightControl)){
			Dieanim();
		}
	}
	
	public void Skidnow(){
		if(Playeranim.GetInteger("Animcount")!=4){
			Playeranim.SetInteger("Animcount",4);
		}
	}
	
	public void Skidtosmalldistance(){
		if(Playeranim.GetInteger("Animcount")!=5){
			Playeranim.SetInteger("Animcount",5);
		}
	}
	public void Idle () {
		// Acts only if the animator is not already in state 0 and the player was not spotted. On
		// the right side the state set is 10, so this guard does not stop repeated calls there.
		if(Playeranim.GetInteger("Animcount")!=0 && !Istimeout){
			if(Movestring=="CanmoveLeft"){
				Playeranim.SetInteger("Animcount",0);
				Changepositionofanim(0f);
			}else{
				Playeranim.SetInteger("Animcount",10);
				Weaponanim.CrossFade("Right_Idle", 0);
				Changepositionofanim(0.5f);
			}
			// Leaving a run tells every enemy within 500 units to change position and shrinks the
			// collider back to the low profile.
			if(Isrunning){
				Changepos();
				Isrunning=false;
				Scalein();	
			}
			if(GetComponent<AIMOVE>()){
				GetComponent<AIMOVE>().enabled=false;
			}
			Camfollow.Mee.Enableisreset();
			
			// Restores the rotation captured in Start after 0.1 s, letting the frame's other
			// changes settle first.
			Invoke("Changeplayerrotation",0.1f);			
			if(!Isplayerdead){
				Changerotaionofanim(180f);
			}
			Checkwaypoints.Mee.Checkwaypointsfunc();
		}
		// These two run even when the guard above skips the animation change, so the breathing
		// sound and gun pose are reapplied on every call.
		Playersounds.Mee.Normalbreathsound();
		
		Setgun();
	}
	public void Run(){
		if(Playeranim.GetInteger("Animcount")!=2){
			// Only the first Run call after stopping does this setup: full-size collider, bomb and
			// knife icons hidden within 100 units, guns shown and throwables hidden.
			if(!Isrunning ){
				Scaleout();
				Checkbombs(false);
				Checkknifes(false);
				Isrunning=true;
				if(!Weaponanim.gameObject.activeSelf){
					Weaponanim.gameObject.SetActive(true);
				}
				if(!Totalguns.activeSelf){
					Totalguns.SetActive(true);
				}
				if(Bombobj.activeSelf){
				Bombobj.SetActive(false);
				}
				if(Knifeobj.activeSelf){
					Knifeobj.SetActive(false);
				}
			}
			Playeranim.SetInteger("Animcount",2);
			// The integer overload excludes its maximum, so Randomval is -1 or 0, and Randomcamval
			// is a valid Campos index (0 when the array is empty).
			Randomval=UnityEngine.Random.Range(-1,1);
			Randomcamval=UnityEngine.Random.Range(0,Campos.Length);
			
			if(GetComponent<AIMOVE>()){
				GetComponent<AIMOVE>().enabled=true;
			}
			// The running pose turns both animators by 90° and shifts them to x = -0.6, then the
			// gun is given a fixed running pose instead of the Setgun one.
			Changerotaionofanim(90f);
			if(Ismeleeattack){
				Ismeleeattack=false;
				UIcontrol.Mee.Enablecontrols();
			}
			
			Changepositionofanim(-0.6f);
			Totalguns.transform.localPosition=Initialpos;
			Vector3 temprot=new Vector3(350f,296f,231f);
			Totalguns.transform.localEulerAngles=temprot;
			
			Playersounds.Mee.Footstepssound();
		}
	}
	
	public void Reload(){
		// In FPS the player drops to third person for the reload, then returns to Idle and FPS at
		// 1.7 s. The reload flag stays set until 3 s, and an active zoom is resumed through
		// UIcontrol.
		if(Fpssetup.activeSelf){
			Disablefps();
			// Disablefps queues Idle at 0.82 s, which would cut the reload animation short.
			CancelInvoke("Idle");
		if(Playeranim.GetInteger("Animcount")!=1){
			Playeranim.SetInteger("Animcount",1);
		}
		Invoke("Idle",1.7f);
		Invoke("Enablefps",1.7f);
		UIcontrol.Mee.Isreloading=true;
		Invoke("Reloadfalse",3f);
			if(UIcontrol.Mee.Iszoomclicked){
			StartCoroutine(UIcontrol.Mee.Zoomnow(2.6f));
			}
		
		}else{
			if(Playeranim.GetInteger("Animcount")!=1){
				Playeranim.SetInteger("Animcount",1);
			}
			Invoke("Idle",1.7f);
			UIcontrol.Mee.Isreloading=true;
			Invoke("Reloadfalse",3f);
		}
	}
	void Reloadfalse(){
		UIcontrol.Mee.Isreloading=false;
	}
	
	/// <summary>
	/// Detaches the follow-bullet rig from its parent so it stays where it is in the world, hides
	/// the weapon cameras and fades out the low-health overlay.
	/// </summary>
	public void Enablefollowbullet(){
		Followbulletsetup.transform.parent=null;
		Followbulletsetup.SetActive(true);
		if(UIcontrol.Mee.Crosshairimage){
			UIcontrol.Mee.Crosshairimage.transform.position=new Vector3(100,0,10);
		}
		Fpssetup.transform.FindChild("Weapon Camera").gameObject.SetActive(false);
		Fpssetup.transform.FindChild("Weapon Camera").FindChild("Cameraweapon").gameObject.SetActive(false);
		iTween.FadeTo(UIcontrol.Mee.Bloodlevellow,iTween.Hash("a",0,"time",0.15,"easetype","Linear"));
	}
	
	
	/// <summary>
	/// Toggles between FPS and third person. Cancelling the pending Isdockfalse keeps an earlier
	/// toggle from clearing Isdocking before this one finishes; both branches schedule a new
	/// Isdockfalse.
	/// </summary>
	public void Dockmove(){
		UIcontrol.Mee.Isdocking=true;
		CancelInvoke("Isdockfalse");
				
		if(!Fpssetup.activeSelf){
		Enablefps();
		}else{
		Disablefps();
		}
	}
	
	void Enablefps(){
		
		// The camera switch happens at 0.8 s and Idle at 0.85 s, so the animation state 11 plays
		// first.
		Invoke("Nowenablefps",0.8f);
			Playeranim.SetInteger("Animcount",11);
			Invoke("Idle",0.85f);
			if(Ismeleeattack){
					Ismeleeattack=false;
					UIcontrol.Mee.Enablecontrols();
				}
		if(UIcontrol.Mee){
				if(UIcontrol.Mee.GetComponent<AudioSource>() && !Pausescreen.Ismute){
				UIcontrol.Mee.GetComponent<AudioSource>().clip=UIcontrol.Mee.Playerdownsound;
				UIcontrol.Mee.GetComponent<AudioSource>().Play ();
				}
			UIcontrol.Mee.Helipadoutside();
		}
	}
	/// <summary>
	/// Both branches turn on the same weapon cameras. The FPS rig is moved to the player before it
	/// is activated, and the main camera and on-screen controls are turned off.
	/// </summary>
	public void Nowenablefps(){
		if(Finishinganim.Mee){
			Fpssetup.transform.FindChild("Weapon Camera").gameObject.SetActive(true);
			Fpssetup.transform.FindChild("Weapon Camera").FindChild("Cameraweapon").gameObject.SetActive(true);
		}else{
			Fpssetup.transform.FindChild("Weapon Camera").gameObject.SetActive(true);
			Fpssetup.transform.FindChild("Weapon Camera").FindChild("Cameraweapon").gameObject.SetActive(true);		}
		Checkknifes(false);
		Checkbombs(false);
		Fpssetup.transform.position=transform.position;
		Fpssetup.SetActive(true);
		Maincam.SetActive(false);
		UIcontrol.Mee.Control.SetActive(false);
		// x = 0 puts the crosshair in use; Nowdisablefps and Enablefollowbullet move it to x =
		// 100.
		UIcontrol.Mee.Crosshairimage.transform.position=new Vector3(0,0,10);
		StartCoroutine(UIcontrol.Mee.MakeIsfps());
		Invoke("Isdockfalse",1f);
		if(Ismeleeattack){
					Ismeleeattack=false;
					UIcontrol.Mee.Enablecontrols();
				}
		Scaleout();
		// Advances the level-1 help from step 2 to step 3 the first time FPS is entered at that
		// step.
		if(Level1help.Mee && Level1help.Mee.Helpcount==2){
			Level1help.Mee.Checkhelp(3);
		}
		// Immediately shows the guns again through Hideit, which also hides the bomb and knife and
		// calls Idle.
		Hideweapon(true,0f);
	}
	/// <summary>
	/// Full-size capsule: radius 0.5, height 2, centre 0, so the bottom sits at y = -1. Scalein
	/// keeps that bottom (centre -0.5, half-height 0.5 → -1) while halving the height, and moves
	/// the AI aim target from y 0.45 to -0.25.
	/// </summary>
	void Scaleout(){
		Thiscollider.radius=0.5f;
		Thiscollider.height=2;
		Thiscollider.center=new Vector3(0,0,0);
		Thischaractercontroller.radius=0.5f;
		Thischaractercontroller.height=2;
		Thischaractercontroller.center=new Vector3(0,0,0);
		Vector3 temppos=Tagetshootai.transform.localPosition;
		temppos.y=0.45f;
		Tagetshootai.transform.localPosition=temppos;
	}
	void Disablefps(){
		// A zero-delay Invoke, so the camera switch happens on a later frame rather than inside
		// this call.
		Invoke("Nowdisablefps",0f);
		Playeranim.SetInteger("Animcount",12);
		// Skipped on death so that no Idle overwrites the death state 21.
		if(!Isplayerdead){
			Invoke("Idle",0.82f);
		}
		Invoke("Isdockfalse",1f);
		if(UIcontrol.Mee){
				if(UIcontrol.Mee.GetComponent<AudioSource>() && !Pausescreen.Ismute){
				UIcontrol.Mee.GetComponent<AudioSource>().clip=UIcontrol.Mee.Playerdownsound;
				UIcontrol.Mee.GetComponent<AudioSource>().Play ();
				}
			UIcontrol.Mee.Helipadinside();
		}
	}
	
	void Isdockfalse(){
				UIcontrol.Mee.Isdocking=false;
	}
	public void Nowdisablefps(){
		Fpssetup.SetActive(false);
		Maincam.SetActive(true);
		UIcontrol.Mee.Control.SetActive(true);
		if(UIcontrol.Mee.Crosshairimage){
		UIcontrol.Mee.Crosshairimage.transform.position=new Vector3(100,0,10);
		}
		Scalein();
	}
	void Scalein(){
		Thiscollider.radius=0.25f;
		Thiscollider.height=1;
		Thiscollider.center=new Vector3(0,-0.5f,0);
		Thischaractercontroller.radius=0.25f;
		Thischaractercontroller.height=1;
		Thischaractercontroller.center=new Vector3(0,-0.5f,0);	
		Vector3 temppos=Tagetshootai.transform.localPosition;
		temppos.y=-0.25f;
		Tagetshootai.transform.localPosition=temppos;
	}
	/// <summary>
	/// Damage goes entirely to armour while Armortemp &gt; 0. Example: Armorhealth 10, Damage 5
	/// gives Armortemp 1 - 5/10 = 0.5. Only after armour is used up does damage reduce both the bar
	/// fraction temp (Damage/100) and the separate Health value.
	/// </summary>
	public void Checkhealth(int Damage){
		if(MoveAI.Islevelcomplete){
			return;
		}
		// The division is done in float because Armorhealth is a float, so a 3-point hit removes
		// 0.3 of a 10-point armour bar.
		if(Armortemp>0){
			Armortemp=Armortemp-Damage/Armorhealth;
			UIcontrol.Mee.Armorhealth.transform.localScale=new Vector3(Armortemp,1,1);
		}else{
			temp=temp-Damage/Initialhealth;
			// The bar is only redrawn while the fraction is non-negative, so it stops at its last
			// value instead of flipping.
			if(temp>=0){
			UIcontrol.Mee.Playerhealth.transform.localScale=new Vector3(temp,1,1);
			}
			
		if(Health>0){
			Health=Health-Damage;
			
		UIcontrol.Mee.Bloodimage.GetComponent<SpriteRenderer>().enabled=true;
			iTween.RotateBy(UIcontrol.Mee.Bloodimage,iTween.Hash("z",UIcontrol.Mee.Bloodimage.transform.eulerAngles.z+90f,"time",0.015,"easetype","Linear"));
		iTween.FadeTo(UIcontrol.Mee.Bloodimage,iTween.Hash("a",0.5,"time",0.15,"easetype","Linear"));
		iTween.FadeTo(UIcontrol.Mee.Bloodimage,iTween.Hash("a",0,"time",0.15,"delay",0.25,"easetype","Linear"));
		// Above 30, the low-health overlay is hidden and any scheduled Lowhealth is cancelled;
		// exactly 30 matches neither this nor the next branch.
		if(Health>30){
			
			UIcontrol.Mee.Bloodlevellow.GetComponent<SpriteRenderer>().enabled=true;
			iTween.FadeTo(UIcontrol.Mee.Bloodlevellow,iTween.Hash("a",0,"time",0.01,"easetype","Linear"));
			CancelInvoke("Lowhealth");
		}
		}
		// In a tutorial level (Level1help or Level2help present), health is clamped to 20 before
		// the death check below, so the player cannot die there. Example: Health 25, Damage 10
		// gives 15, then 20. Elsewhere the low-health overlay fades in.
		if(Health<30){
			if(Level1help.Mee){
				Health=20;
			UIcontrol.Mee.Playerhealth.transform.localScale=new Vector3(0.2f,1,1);
			}
			else if(Level2help.Mee){
				Health=20;
			UIcontrol.Mee.Playerhealth.transform.localScale=new Vector3(0.2f,1,1);
			}
			else{
			iTween.FadeTo(UIcontrol.Mee.Bloodlevellow,iTween.Hash("a",0.25,"time",0.15,"easetype","Linear"));
			}
		}
		// Example without a help level: Health 10, Damage 15 gives -5, which clears the overlay
		// and starts the death sequence.
		if(Health<=0){
			iTween.FadeTo(UIcontrol.Mee.Bloodlevellow,iTween.Hash("a",0,"time",0.01,"easetype","Linear"));
			CancelInvoke("Lowhealth");
			if(!UIcontrol.HealthAlertShowed){
			Dieanim();
			}else{
			Dieanim();
			}
		}
	}
}
	void Lowhealth(){
		iTween.FadeTo(UIcontrol.Mee.Bloodlevellow,iTween.Hash("a",0.25,"time",0.15,"easetype","Linear"));
	}
	public void Hidelowhealth(){
		iTween.FadeTo(UIcontrol.Mee.Bloodlevellow,iTween.Hash("a",0,"time",0.01,"easetype","Linear"));
		CancelInvoke("Lowhealth");
	}
	
	/// <summary>
	/// Isplayerdead makes this run once, and it is set before Disablefps so that no Idle is queued.
	/// Time slows to half speed. The Invoke delay counts in scaled time, so normal speed returns
	/// after about 1 real second.
	/// </summary>
	public void Dieanim(){
		if(!Isplayerdead){
			Isplayerdead=true;
			Isrunning=false;
			Scalein();
			if(Fpssetup.activeSelf){
				Disablefps();
			}
			// The NavMeshAgent is only stopped outside sniper mode.
			if(!Leveltarget.Mee.Issnipermode){
				GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
			}
			UIcontrol.Mee.Disablecontrols();
			UIcontrol.Mee.Showlevelfail();
			Weaponanim.GetComponent<Animator>().enabled=false;
			Changerotaionofanim(0);
			Playeranim.SetInteger("Animcount",21);
			Time.timeScale=0.5f;
			Invoke("Makefastertime",0.5f);
		}
	}
	
	/// <summary>
	/// Spotting freezes the player: movement speed 0, and all of this behaviour's coroutines and
	/// pending invokes are dropped. The level-fail screen is then scheduled 2 s later, after that
	/// cancel, so it still fires.
	/// </summary>
	public void Playerspotted(){
		if(!Istimeout){
		Isrunning=false;
		if(GetComponent<UnityEngine.AI.NavMeshAgent>()){
			GetComponent<UnityEngine.AI.NavMeshAgent>().speed=0;
		}
		StopAllCoroutines();
			CancelInvoke();
			UIcontrol.Mee.Alphascreen.SetActive(true);	
		Vector3 tempcampos=Camfollow.Mee.transform.position;
		tempcampos.z=tempcampos.z+3f;
		Camfollow.Mee.transform.position=tempcampos;
		// Istimeout turns later Idle calls into no-ops for the animation.
		Istimeout=true;
		Isrunning=false;
		Scalein();
		// Disablefps queues an Idle; it is cancelled just below so the spotted state 25 is not
		// overwritten.
		if(Fpssetup.activeSelf){
				Disablefps();
			}
		if(!Leveltarget.Mee.Issnipermode){
				GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
			}
		UIcontrol.Mee.Disablecontrols();
		Invoke("Showlevelfail",2f);
		Weaponanim.GetComponent<Animator>().enabled=false;
		Changerotaionofanim(0);
		CancelInvoke("Idle");
		Playeranim.SetInteger("Animcount",25);
		if(Spotenemy)
			Spotenemy.SetActive(true);
		UIcontrol.Mee.Initialtext.transform.FindChild("Text").GetComponent<TextMesh>().text="Use a silencer along with your gun to make a deadly weapon. ";
		if(UIcontrol.Mee.Initialtext.transform.FindChild("Okbtn"))
		UIcontrol.Mee.Initialtext.transform.FindChild("Okbtn").gameObject.SetActive(false);
			// The text was set just above, so this check passes and the hint is shown: it moves
			// into place, fades in after 1 s and fades out after 4 s.
			if(UIcontrol.Mee.Initialtext.transform.FindChild("Text").GetComponent<TextMesh>().text!=" "){
				UIcontrol.Mee.Initialtext.SetActive(true);
					iTween.MoveTo(UIcontrol.Mee.Initialtext,iTween.Hash("y",3,"time",0.1,"easetype","Linear","islocal",true));
					iTween.FadeTo(UIcontrol.Mee.Initialtext,iTween.Hash("a",0,"time",0.001,"delay",0));
					iTween.FadeTo(UIcontrol.Mee.Initialtext,iTween.Hash("a",1,"time",0.5,"delay",1));
					iTween.FadeTo(UIcontrol.Mee.Initialtext,iTween.Hash("a",0,"time",0.5,"delay",4));
				}
		}
	}

	void Showlevelfail(){
		UIcontrol.Mee.Showlevelfail();
	}
	
	void Makefastertime(){
		Time.timeScale=1f;
	}
	/// <summary>
	/// Sets the same local Y angle on both the body and the weapon animators so they stay aligned.
	/// </summary>
	public void Changerotaionofanim(float Value){
		var temprot= Playeranim.transform.localEulerAngles;
		temprot.y=Value;
		Playeranim.transform.localEulerAngles=temprot;
		var temprot2= Weaponanim.transform.localEulerAngles;
		temprot2.y=Value;
		Weaponanim.transform.localEulerAngles=temprot2;
	}
	public void Changepositionofanim(float Value){
		var tempposi= Playeranim.transform.localPosition;
		tempposi.x=Value;
		Playeranim.transform.localPosition=tempposi;
		
		var tempposi2= Weaponanim.transform.localPosition;
		tempposi2.x=Value;
		Weaponanim.transform.localPosition=tempposi2;
	}
	
	public void Changeplayerrotation(){
		transform.rotation=Initalrot;
	}
	
	/// <summary>
	/// Does nothing while running, and in that case Isswaping is not cleared here. In third person
	/// it plays swap state 13 (left) or 22 (right), returns to Idle at 0.85 s and frees swapping at
	/// 1.15 s. In FPS it waits 1.85 s and re-enters FPS only if still not running and docking.
	/// </summary>
	public IEnumerator Swapweapon(){
		if(!Isrunning){
		if(Maincam.activeSelf){
		yield return new WaitForSeconds(0f);
		if(Movestring=="CanmoveLeft"){
			Playeranim.SetInteger("Animcount",13);
		}
		else{
			Playeranim.SetInteger("Animcount",22);
		}
		Invoke("Idle",0.85f);
		yield return new WaitForSeconds(1.15f);
		UIcontrol.Mee.Isswaping=false;
		}else{
		yield return new WaitForSeconds(1.85f);
		if(!Isrunning && UIcontrol.Mee.Isdocking){
		Enablefps();
		}
		UIcontrol.Mee.Isswaping=false;
		}
		}
	}
	
	/// <summary>
	/// The 0.5 s wait lets the controls go down before the view switches; the opponent is checked
	/// again after the wait because it may have been cleared meanwhile.
	/// </summary>
	public IEnumerator Enablemelee(){
		Playersounds.Mee.CancelInvoke();
		if(Opponentmelee.Meleeopponent!=null){
			UIcontrol.Mee.Disablecontrols();
		}
		yield return new WaitForSeconds(0.5f);
		if(Opponentmelee.Meleeopponent!=null){
			Maincam.SetActive(false);
			Meleesetup.transform.FindChild("Set"+UIcontrol.Mee.Meleetypeattack).gameObject.SetActive(true);
			// The melee rig is placed on the opponent's side. Its x sign is flipped when
			// Checkwaypoints' Playercount is not 0, with -2.25 instead of -2.5 in one case.
			if(Checkwaypoints.Mee && Checkwaypoints.Mee.Playercount==0){
				if(Opponentmelee.Meleeopponent.transform.position.x>transform.position.x){
					Meleesetup.transform.localPosition=new Vector3(2.5f,0.8f,3.22f);
					Meleesetup.SetActive(true);
				}else{
					Meleesetup.transform.localPosition=new Vector3(-2.25f,0.8f,3.22f);
					Meleesetup.SetActive(true);
				}
			}else{
				if(Opponentmelee.Meleeopponent.transform.position.x>transform.position.x){
					Meleesetup.transform.localPosition=new Vector3(-2.5f,0.8f,3.22f);
					Meleesetup.SetActive(true);
				}else{
					Meleesetup.transform.localPosition=new Vector3(2.5f,0.8f,3.22f);
					Meleesetup.SetActive(true);
				}
			}
			if(!UIcontrol.Mee.Meleefail){
				// The opponent's own AI model is hidden, and the name of its last child tagged
				// "AIcharacter" is stored. Only the matching model in the chosen melee set is
				// shown, so the set must contain a child with that name.
				foreach (Transform child in Opponentmelee.Meleeopponent.transform) {
					if(child.tag=="AIcharacter"){
							child.gameObject.SetActive(false);
							UIcontrol.Mee.Meleeenemyname=child.name;
					}
				}
				foreach (Transform child2 in Meleesetup.transform.FindChild("Set"+UIcontrol.Mee.Meleetypeattack).transform) {
					if(child2.tag=="AIcharacter"){
						if(child2.name==UIcontrol.Mee.Meleeenemyname){
							child2.gameObject.SetActive(true);
						}else{
							child2.gameObject.SetActive(false);
						}
					}
				}
				
			}
			else{
				foreach (Transform child in Opponentmelee.Meleeopponent.transform) {
					if(child.tag=="AIcharacter"){
							child.gameObject.SetActive(false);
							UIcontrol.Mee.Meleeenemyname=child.name;
					}
				}
				foreach (Transform child2 in Meleesetup.transform.FindChild("Set"+UIcontrol.Mee.Meleetypeattack).transform) {
					if(child2.tag=="AIcharacter"){
						if(child2.name==UIcontrol.Mee.Meleeenemyname){
							child2.gameObject.SetActive(true);
						}else{
							child2.gameObject.SetActive(false);
						}
					}
				}
			}
			StartCoroutine(Disablemelee());
		}
	}
	/// <summary>
	/// How long the melee rig stays up depends on the attack type: 1 → 4.5 s, 4 → 7 s, 5 → 6.5 s, 6
	/// → 5 s, any other → 4 s.
	/// </summary>
	public IEnumerator Disablemelee(){
		float sec;
		if(UIcontrol.Mee.Meleetypeattack==1){
			sec=4.5f;
		}
		else if(UIcontrol.Mee.Meleetypeattack==4){
			sec=7f;
		}
		else if(UIcontrol.Mee.Meleetypeattack==5){
			sec=6.5f;
		}
		else if(UIcontrol.Mee.Meleetypeattack==6){
			sec=5f;
		}
		else{
			sec=4;
		}
		yield return new WaitForSeconds(sec);
		UIcontrol.Mee.Alphascreen.SetActive(true);
		if(!UIcontrol.Mee.Meleefail){
			Opponentmelee.Meleeopponent.GetComponent<MoveAI>().Die();
		}
		yield return new WaitForSeconds(0.5f);
		// While a finishing animation is shown, the main camera stays off and the controls are not
		// re-enabled.
		if(Finishinganim.Mee && Finishinganim.Mee.Isshown){
		Maincam.SetActive(false);
		Meleesetup.SetActive(false);
		Ismeleeattack=false;
		}else{
		Maincam.SetActive(true);
		Meleesetup.SetActive(false);
		Ismeleeattack=false;
		if(!UIcontrol.Mee.Levelcompletetext.gameObject.activeSelf){
			UIcontrol.Mee.Enablecontrols();
		}
		}
		// A failed melee shows the opponent's models again and keeps Meleeopponent set; outside
		// level 2 help, enemies are also put into attack mode. A success clears the opponent.
		if(UIcontrol.Mee.Meleefail){
			foreach (Transform child in Opponentmelee.Meleeopponent.transform) {
					if(child.tag=="AIcharacter"){
							child.gameObject.SetActive(true);
							
					}
			}
			if(!Level2help.Mee){
				MoveAI.Isattacking=true;
			}
		}else{
			Opponentmelee.Meleeopponent=null;
		}
		Playersounds.Mee.Normalbreathsound();
	}
	
	/// <summary>
	/// Looks within 5 units for an enemy head whose root is not destroyed, has not seen the player
	/// and is in state "Stay". Ismeleeattack is set on the first match, which blocks the rest of
	/// the loop from choosing another opponent.
	/// </summary>
	public void Checkenemies(){
		if(!MoveAI.Isattacking && !Fpssetup.activeSelf && !Isbombplace){
			Collider[] hitColliders = Physics.OverlapSphere(transform.position,5);
foreach(var hit in hitColliders)
		{
			if(hit.transform.tag=="Enemyhead" &&  hit.transform.root.gameObject.GetComponent<DisableplayerAI>() && !hit.transform.root.gameObject.GetComponent<DisableplayerAI>().Isdestroyed && !hit.transform.root.gameObject.GetComponent<MoveAI>().Isseen && hit.transform.root.gameObject.GetComponent<MoveAI>().Playerstate=="Stay" && !hit.transform.root.gameObject.GetComponent<DisableplayerAI>().Isdestroyed && !Ismeleeattack){
				Opponentmelee.Meleeopponent=hit.transform.root.gameObject;

				Ismeleeattack=true;
				UIcontrol.Mee.Enablemelee();
			}
		}
		}
	}
	
	/// <summary>
	/// Uses radius 15 to show bomb icons and 100 to hide them, so icons are shown only nearby but
	/// cleared over a wider area. It is skipped in FPS and always resets Ismeleeattack.
	/// </summary>
	public void Checkbombs(bool Enablestatus){
		if(!Fpssetup.activeSelf){
			Ismeleeattack=false;
			int radius;
			if(Enablestatus){
				radius=15;
			}
			else{
				radius=100;
			}
			Collider[] hitColliders = Physics.OverlapSphere(transform.position,radius);
foreach(var hit in hitColliders)
		{
			if(hit.transform.tag=="Enemy" &&  hit.transform.root.gameObject.GetComponent<DisableplayerAI>() && hit.transform.root.gameObject.GetComponent<DisableplayerAI>().Bombicon){
				hit.transform.root.gameObject.GetComponent<DisableplayerAI>().Bombicon.SetActive(Enablestatus);
			}
		}
		}
	}
	
	/// <summary>
	/// Same radii and rules as Checkbombs, for the knife icons.
	/// </summary>
	public void Checkknifes(bool Enablestatus){
		if(!Fpssetup.activeSelf){
			Ismeleeattack=false;
			int radius;
			if(Enablestatus){
				radius=15;
			}
			else{
				radius=100;
			}
			Collider[] hitColliders = Physics.OverlapSphere(transform.position,radius);
foreach(var hit in hitColliders)
		{
			if(hit.transform.tag=="Enemy" &&  hit.transform.root.gameObject.GetComponent<DisableplayerAI>() && hit.transform.root.gameObject.GetComponent<DisableplayerAI>().Knifeicon){
				hit.transform.root.gameObject.GetComponent<DisableplayerAI>().Knifeicon.SetActive(Enablestatus);
			}
		}
		}
	}
	
	void Changepos(){
		// An enemy with several colliders tagged "Enemy" gets Changepos once per collider.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position,500);
foreach(var hit in hitColliders)
		{
			if(hit.transform.tag=="Enemy" &&  hit.transform.root.gameObject.GetComponent<MoveAI>()){
				hit.transform.root.gameObject.GetComponent<MoveAI>().Changepos();
			}
		}
	}
	/// <summary>
	/// Within 5 units, switches the move triggers tagged CanmoveLeft or CanmoveRight on or off
	/// through their Disablecollider component.
	/// </summary>
	public void Checkcanmoves(bool Enablestatus){
			Collider[] hitColliders = Physics.OverlapSphere(transform.position,5);
foreach(var hit in hitColliders)
		{
			if(hit.transform.tag=="CanmoveLeft" || hit.transform.tag=="CanmoveRight" ){
				if(hit.gameObject.GetComponent<Disablecollider>()){
					if(Enablestatus){
					hit.gameObject.GetComponent<Disablecollider>().Enablecanmove();
					}
					else{
					hit.gameObject.GetComponent<Disablecollider>().Disablecanmove();
					}
				}
			}
		}
	}
	/// <summary>
	/// If the knife is already out, state 16 plays first and state 14 follows 0.8 s later;
	/// otherwise 14 is set at once. Either way this overrides the 16 that Hideweapon just set.
	/// </summary>
	public void Bombanim(){
		Hideweapon(false,0f);
		if(Knifeobj.activeSelf){
			Playeranim.SetInteger("Animcount",16);
			Invoke("Setanimcount",0.8f);
		}else{
			Playeranim.SetInteger("Animcount",14);
		}
		Bombobj.SetActive(true);
		Knifeobj.SetActive(false);
	}
	/// <summary>
	/// Isthrow stops Hideweapon from overwriting throw state 15. Hideit brings the guns back after
	/// 1.5 s and clears Isthrow.
	/// </summary>
	public void Bombthrowanim(){
		Isthrow=true;
		Enablebombset.Mee.Isthorwn=true;
		Playeranim.SetInteger("Animcount",15);
		Hideweapon(true,1.5f);
	}
	
	public void Knifeanim(){
		Hideweapon(false,0f);
		if(Bombobj.activeSelf){
			Playeranim.SetInteger("Animcount",16);
			Invoke("Setanimcount",0.8f);
		}else{
			Playeranim.SetInteger("Animcount",14);
		}
		Bombobj.SetActive(false);
		Knifeobj.SetActive(true);
	}
	
	void Setanimcount(){
		Playeranim.SetInteger("Animcount",14);
	}
	
	public void Knifethrowanim(){
		Isthrow=true;
		Enablebombset.Mee.Isthorwn=true;
		Playeranim.SetInteger("Animcount",26);
		Hideweapon(true,1.5f);
	}
	
	/// <summary>
	/// Planting takes 3 s with guns hidden and controls disabled; Bombplanted then restores the
	/// guns, returns to Idle and resets the camera.
	/// </summary>
	public void Bombplant(){
		
		Totalguns.SetActive(false);
		Weaponanim.gameObject.SetActive(false);
		Playeranim.SetInteger("Animcount",20);
		Isbombplanting=true;
		Invoke("Bombplanted",3f);
		UIcontrol.Mee.Disablecontrols();
	}
	public void Bombplanted(){
		Totalguns.SetActive(true);
		Weaponanim.gameObject.SetActive(true);
		Idle();
		Isbombplanting=false;
		Camfollow.Mee.Resetcamera1();
	}
	
	/// <summary>
	/// Cancelling any pending Hideit means only the latest request applies, because both share the
	/// Enablevalue field.
	/// </summary>
	public void Hideweapon(bool status,float timeval){
		if(!Isthrow){
		Playeranim.SetInteger("Animcount",16);
		}
		Enablevalue=status;
		CancelInvoke("Hideit");
		Invoke("Hideit",timeval);
	}
	/// <summary>
	/// Showing the weapon also puts the bomb and knife away and returns to Idle. It advances
	/// level-2 help from step 3 to step 4, and it always marks the throw as finished.
	/// </summary>
	void Hideit(){
		Totalguns.SetActive(Enablevalue);
		Weaponanim.gameObject.SetActive(Enablevalue);
		if(Enablevalue){
			Bombobj.SetActive(false);
			Knifeobj.SetActive(false);
			Idle();
			if(Level2help.Mee && Level2help.Mee.Helpcount==3){
				Level2help.Mee.Checkhelp(4);
			}
		}
		Isthrow=false;
		Ischecked=true;
	}
	
	/// <summary>
	/// Gun pose in the hand for each side; Run replaces it with its own pose until the next Idle.
	/// </summary>
	void Setgun(){
		if(Movestring=="CanmoveLeft"){
		Vector3 temppos=new Vector3(-0.11f,0.18f,-0.077f);
		Vector3 temprot=new Vector3(5.95f,267,293);	
		Totalguns.transform.localPosition=temppos;
		Totalguns.transform.localEulerAngles=temprot;
		}else{
		Vector3 temppos=new Vector3(0.101f,0.212f,-0.068f);
		Vector3 temprot=new Vector3(3.96f,267,273);	
		Totalguns.transform.localPosition=temppos;
		Totalguns.transform.localEulerAngles=temprot;
		}
	
	}
}
