/*
 * Runs a level's scripted tutorial as numbered help steps. Awake publishes the instance in Mee and
 * seeds health and item stock, and Start hides the hint texts. Each Checkhelp call then tweens
 * texts, arrows and the Bgs panels for steps 1 to 6. LateUpdate reads Helpcount to pin arrows 2 to
 * 4 over moving world objects. Meanwhile an Invoke loop pulses the medikit and a coroutine pulses
 * the glow until later steps cancel them.
 */
using UnityEngine;
using System.Collections;



public class Level2help : MonoBehaviour {

	public string Help1="*******HELP2************";
	public static  Level2help Mee;
	public GameObject Alphascreen;

	public GameObject Dock;
	public GameObject Swap;
	public GameObject Fire;
	public GameObject Zoom;
	public GameObject Medikit;
	public GameObject Knife;
	public GameObject Bomb;
	public GameObject Bulletset;
	public GameObject Canmoveobj;



	public GameObject Healtext;
	public GameObject Knifetext;
	public GameObject Checkknifetext;
	public GameObject Movetext;
	public GameObject Meleetext;

	public GameObject Arrow0;
	public GameObject Arrow1;
	public GameObject Arrow2;
	public GameObject Arrow3;
	public GameObject Arrow4;

	public GameObject Rewardtext;
	public GameObject Glow1;

	public GameObject Tap;
	
	[HideInInspector]
	public int Helpcount;

	public GameObject Pausebtn;

	public GameObject[] Bgs;




	float Scalevalue;
	float Scalemin;
	


	
	void Awake()
	{
		// Mee is overwritten on each Awake, so the newest instance wins; the PlayerPrefs writes
		// reset knife and medikit stock to 3 and 1 each time this level loads.
		Mee=this;
		Player.Availableinitialhealth=30;
		PlayerPrefs.SetInt(Upgradepage.Knifesavailable, 3) ;
		
		PlayerPrefs.SetInt(Upgradepage.Medikitavailable, 1) ;
	}
	
	void Start ()
	{
		// A far clip plane of 0 shows nothing through this camera until Makefieldview restores
		// 1000 one second later.
		UIcontrol.Mee.Cam.GetComponent<Camera>().farClipPlane=0;
		Invoke("Makefieldview",1);
		// A 0.01 s fade to alpha 0 hides each text at once so Checkhelp can fade it in later.
		iTween.FadeTo(Healtext, iTween.Hash("a",0,"time",.01));
		iTween.FadeTo(Knifetext, iTween.Hash("a",0,"time",.01));
		iTween.FadeTo(Checkknifetext, iTween.Hash("a",0,"time",.01));
		iTween.FadeTo(Movetext, iTween.Hash("a",0,"time",.01));
		iTween.FadeTo(Meleetext, iTween.Hash("a",0,"time",.01));
		iTween.FadeTo(Rewardtext, iTween.Hash("a",0,"time",.01));
		
		Tap.SetActive(false);
	
		Pausebtn.GetComponent<Collider>().enabled=false;
		
		
		if(GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().Play();
		}
		
	}
	void Makefieldview()
	{
		UIcontrol.Mee.Cam.GetComponent<Camera>().farClipPlane=1000;
	}

	/// <summary>
	/// Helpcount is stored even for numbers that match no branch, because LateUpdate uses it to
	/// choose which arrow to track. Step order is not checked, and each branch assumes the previous
	/// one ran; for example, step 2 cancels the medikit pulse begun in step 1.
	/// </summary>
	public void Checkhelp(int Countofhelp)
	{
		Helpcount=Countofhelp;
		if(Countofhelp==1)
		{
			iTween.FadeTo(Healtext, iTween.Hash("a",1,"time",.5,"delay",1,"easetype","Linear"));
			iTween.ScaleTo(Arrow0, iTween.Hash("x",2,"y",2,"time",.15,"delay",1,"easetype","Linear"));
			
			Player.Mee.Checkhealth(60);
			
			iTween.ScaleTo(Bgs[0], iTween.Hash("x",.5,"time",.35,"delay",.75,"easetype","Linear"));

			// Starts the medikit pulse, in which Scalemedikitmin and Scalemedikitmax schedule each
			// other until CancelInvoke in step 2.
			Invoke("Scalemedikitmin",1);
		}
		
		if(Countofhelp==2)
		{
			// CancelInvoke with no name drops every pending Invoke on this script, so it ends the
			// medikit loop and also a Makefieldview still waiting from Start.
			CancelInvoke();
			iTween.ScaleTo(Arrow0, iTween.Hash("x",0,"y",0,"time",.15,"delay",0,"easetype","Linear"));
			iTween.FadeTo(Healtext, iTween.Hash("a",0,"time",.15,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Medikit, iTween.Hash("x",1,"y",1,"time",.15,"delay",0,"easetype","Linear"));
			Medikit.transform.GetComponent<Collider>().enabled=false;
			// Only the x from newPosX(1.1f) is used, so the knife slides sideways in local space
			// after 0.5 s.
			Vector3 Newpos=UIResolutionSet.checkPosition(Knife.transform.localPosition);
			Newpos.x=UIResolutionSet.newPosX(1.1f);
			iTween.MoveTo(Knife,iTween.Hash("x",Newpos.x,"time",.15,"delay",.5,"islocal",true,"easetype","Linear"));
			iTween.FadeTo(Knifetext, iTween.Hash("a",1,"time",.5,"delay",.5,"easetype","Linear"));
			iTween.ScaleTo(Arrow1, iTween.Hash("x",2,"y",2,"time",.15,"delay",.5,"easetype","Linear"));
			
			Newpos=UIResolutionSet.checkPosition(Glow1.transform.localPosition);
			Newpos.x=UIResolutionSet.newPosX(1.14f);
			iTween.MoveTo(Glow1,iTween.Hash("x",Newpos.x,"time",.015,"delay",1,"islocal",true,"easetype","Linear"));
			
			iTween.ScaleTo(Glow1, iTween.Hash("x",.4,"y",.4,"time",.5,"delay",.5f,"easetype","Linear"));
			iTween.ScaleTo(Bgs[1], iTween.Hash("x",.5,"time",.45,"delay",0,"easetype","Linear"));
			// A time of 0 collapses the previous panel at once; later steps repeat this swap,
			// growing one Bgs entry and zeroing the one before.
			iTween.ScaleTo(Bgs[0], iTween.Hash("x",0,"time",0,"delay",0,"easetype","Linear"));
			
			// Scaleglowmin reads these fields on every cycle, so the glow pulses between scale 0.4
			// and 0.3.
			Scalemin=.3f;
			Scalevalue=.4f;
			StartCoroutine(Scaleglowmin(Glow1));
		}
		if(Countofhelp==3)
		{
			// Stops the endless Scaleglowmin loop from step 2, which would otherwise keep
			// rescaling Glow1 over this shrink.
			StopAllCoroutines();
			iTween.ScaleTo(Glow1, iTween.Hash("x",0,"y",0,"time",.15,"delay",0.0f,"easetype","Linear"));
			Knife.transform.GetComponent<Collider>().enabled=false;
			iTween.ScaleTo(Arrow1, iTween.Hash("x",0,"y",0,"time",.15,"delay",0,"easetype","Linear"));
			iTween.FadeTo(Knifetext, iTween.Hash("a",0,"time",.15,"delay",0,"easetype","Linear"));
			iTween.FadeTo(Checkknifetext, iTween.Hash("a",1,"time",.15,"delay",.25,"easetype","Linear"));
			iTween.ScaleTo(Arrow2, iTween.Hash("x",2,"y",2,"time",.15,"delay",.5,"easetype","Linear"));
			
			iTween.ScaleTo(Bgs[2], iTween.Hash("x",.7,"time",.35,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Bgs[1], iTween.Hash("x",0,"time",0,"delay",0,"easetype","Linear"));
		}
		if(Countofhelp==4)
		{
			iTween.ScaleTo(Arrow2, iTween.Hash("x",0,"y",0,"time",.15,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Arrow3, iTween.Hash("x",2,"y",2,"time",.15,"delay",1,"easetype","Linear"));
			iTween.FadeTo(Checkknifetext, iTween.Hash("a",0,"time",.15,"delay",0,"easetype","Linear"));
			iTween.FadeTo(Movetext, iTween.Hash("a",1,"time",.15,"delay",.25,"easetype","Linear"));
			
			iTween.ScaleTo(Bgs[3], iTween.Hash("x",.7,"time",.35,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Bgs[2], iTween.Hash("x",0,"time",0,"delay",0,"easetype","Linear"));
		}
		if(Countofhelp==5)
		{
			iTween.ScaleTo(Arrow3, iTween.Hash("x",0,"y",0,"time",.15,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Arrow4, iTween.Hash("x",2,"y",2,"time",.15,"delay",.5,"easetype","Linear"));
			iTween.FadeTo(Movetext, iTween.Hash("a",0,"time",.15,"delay",0,"easetype","Linear"));
			iTween.FadeTo(Meleetext, iTween.Hash("a",1,"time",.15,"delay",.25,"easetype","Linear"));
			
			iTween.ScaleTo(Bgs[4], iTween.Hash("x",.7,"time",.35,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Bgs[3], iTween.Hash("x",0,"time",0,"delay",0,"easetype","Linear"));
			
			// Makeitzero sets Meleeclick.Returnrotation true 0.35 s later; if step 6 arrives
			// sooner, that pending call still runs after step 6 sets it false.
			Invoke("Makeitzero",.35f);
		}
		if(Countofhelp==6)
		{
			// Both the show and hide tweens are queued now, so the reward text and Bgs[6] appear
			// from 9 s to 11.25 s after this call; Bgs needs at least seven entries.
			iTween.FadeTo(Rewardtext, iTween.Hash("a",1,"time",.5,"delay",9,"easetype","Linear"));
			iTween.FadeTo(Rewardtext, iTween.Hash("a",0,"time",.05,"delay",11.25,"easetype","Linear"));
			
			iTween.ScaleTo(Bgs[6], iTween.Hash("x",.7,"time",.35,"delay",9,"easetype","Linear"));
			iTween.ScaleTo(Bgs[6], iTween.Hash("x",0,"time",.35,"delay",11.25,"easetype","Linear"));
			
			iTween.ScaleTo(Bgs[4], iTween.Hash("x",0,"time",0,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Arrow4, iTween.Hash("x",0,"y",0,"time",.15,"delay",0,"easetype","Linear"));
			Meleeclick.Returnrotation=false;
			iTween.FadeTo(Meleetext, iTween.Hash("a",0,"time",.05,"delay",0,"easetype","Linear"));
			// Each control jumps to an x from newPosX and keeps the y and z returned by
			// checkPosition; for example, Zoom goes to newPosX(-6.85f).
			Vector3 Zoompos=UIResolutionSet.checkPosition(Zoom.transform.localPosition);
				Zoompos.x=UIResolutionSet.newPosX(-6.85f);
					Zoom.transform.localPosition =Zoompos;
					
				
			Vector3 Swapposxx=UIResolutionSet.checkPosition(Swap.transform.localPosition);
				Swapposxx.x=UIResolutionSet.newPosX(6.96f);
				Swap.transform.localPosition=Swapposxx;
				
			
			Vector3 FireposPos=UIResolutionSet.checkPosition(Fire.transform.localPosition);
				FireposPos.x=UIResolutionSet.newPosX(6.85f);
				Fire.transform.localPosition=FireposPos;
				
			
			Vector3 Dockpostt=UIResolutionSet.checkPosition(Dock.transform.localPosition);
				Dockpostt.x=UIResolutionSet.newPosX(4f);
				Dock.transform.localPosition=Dockpostt;
				
			
			Vector3 Bulletsetpos=UIResolutionSet.checkPosition(Bulletset.transform.localPosition);
				Bulletsetpos.x=UIResolutionSet.newPosX(4.69f);
				Bulletset.transform.localPosition=Bulletsetpos;
				
			
			Vector3 Bombpos=UIResolutionSet.checkPosition(Bomb.transform.localPosition);
				Bombpos.x=UIResolutionSet.newPosX(-1.9f);
				Bomb.transform.localPosition=Bombpos;
				
			
			Knife.transform.GetComponent<Collider>().enabled=false;
			Bomb.transform.GetComponent<Collider>().enabled=false;
		}
	}
	
	/// <summary>
	/// During its own step, each arrow follows a world target. The target's localPosition goes
	/// through WorldToNormalizedViewportPoint on the player's main camera, then
	/// NormalizedViewportToWorldPoint on the UI camera. A fixed offset then places the arrow beside
	/// the target, e.g. x+3 for Arrow2.
	/// </summary>
	void LateUpdate()
	{
		//for help screen 3
		if(Arrow2)
		{
			// Arrow2 and Arrow4 also need a current Opponentmelee.Meleeopponent; without one they
			// stay where last placed.
			if(Opponentmelee.Meleeopponent)
			{
				if(Helpcount==3)
				{
				Vector3 ArrowPos=Arrow2.transform.position;
				Vector3 position =Opponentmelee.Meleeopponent.transform.localPosition; 
				Vector3 vector =UIcontrol.Mee.WorldToNormalizedViewportPoint(Player.Mee.Maincam.GetComponent<Camera>(), position); 
				Vector3 vector1 =UIcontrol.Mee.NormalizedViewportToWorldPoint(UIcontrol.Mee.Cam, vector); 
				
				Arrow2.transform.position=new Vector3(vector1.x+3,vector1.y,0);
				}
			}
		}
		
		//for help screen 4
		
		if(Arrow3)
		{
			if(Helpcount==4)
			{
			Vector3 ArrowPos=Arrow3.transform.position;
			Vector3 position =Canmoveobj.transform.localPosition; 
			Vector3 vector =UIcontrol.Mee.WorldToNormalizedViewportPoint(Player.Mee.Maincam.GetComponent<Camera>(), position); 
			Vector3 vector1 =UIcontrol.Mee.NormalizedViewportToWorldPoint(UIcontrol.Mee.Cam, vector); 
			
			Arrow3.transform.position=new Vector3(vector1.x-1,vector1.y+.5f,0);
			}
		}
		
		//for help screen 5
		if(Arrow4)
		{
				if(Helpcount==5)
				{
					if(Opponentmelee.Meleeopponent)
					{
						Vector3 ArrowPos=Arrow4.transform.position;
					Vector3 position =Opponentmelee.Meleeopponent.transform.localPosition; 
					Vector3 vector =UIcontrol.Mee.WorldToNormalizedViewportPoint(Player.Mee.Maincam.GetComponent<Camera>(), position); 
					Vector3 vector1 =UIcontrol.Mee.NormalizedViewportToWorldPoint(UIcontrol.Mee.Cam, vector); 
					
					Arrow4.transform.position=new Vector3(vector1.x+2,vector1.y+2,0);
					}
				}
		}
	}

	
	
	/// <summary>
	/// Each half of the pulse runs a 0.35 s tween and then schedules the other half 0.4 s later;
	/// the min half also re-enables the medikit collider every time.
	/// </summary>
	void Scalemedikitmax()
	{
		iTween.ScaleTo(Medikit, iTween.Hash("x",1,"y",1,"time",.35,"easetype","easeoutbounce"));
		Invoke("Scalemedikitmin",.4f);
	}
	void Scalemedikitmin()
	{
		Medikit.transform.GetComponent<Collider>().enabled=true;
		iTween.ScaleTo(Medikit, iTween.Hash("x",.8,"y",.8,"time",.35,"easetype","easeOutBack"));
		Invoke("Scalemedikitmax",.4f);
	}
	
	void Makeitzero()
	{
		Meleeclick.Returnrotation=true;
	}
	
	/// <summary>
	/// One cycle takes 0.52 s, growing and fading to alpha 0.65 and then shrinking and fading out,
	/// before it starts a fresh copy of itself; the loop runs until StopAllCoroutines.
	/// </summary>
	IEnumerator Scaleglowmin(GameObject obj)
	{
		iTween.ScaleTo(obj, iTween.Hash("x",Scalevalue,"y",Scalevalue,"time",.2,"easetype","Linear"));
		iTween.FadeTo(obj, iTween.Hash("a",.65f,"time",.15,"easetype","Linear"));
		yield return new WaitForSeconds(.26f);
		iTween.ScaleTo(obj, iTween.Hash("x",Scalemin,"y",Scalemin,"time",.2,"easetype","Linear"));
		iTween.FadeTo(obj, iTween.Hash("a",0,"time",.05,"easetype","Linear"));
		yield return new WaitForSeconds(.26f);
		StartCoroutine(Scaleglowmin(obj));
	}
	
	/// <summary>
	/// Number is 1-based: Setbgs(3, .7f, .35f, 0) grows Bgs[2] to x 0.7 and snaps every other panel
	/// to 0 at once, while a Number of 0 or above Bgs.Length collapses them all.
	/// </summary>
	void Setbgs(int Number,float valuetoscale,float timetofinish,float Delaytoattach)
	{
		for(int i=0;i<Bgs.Length;i++)
		{
			if(i==Number-1)
			{
				iTween.ScaleTo(Bgs[i], iTween.Hash("x", valuetoscale,"time",timetofinish,"delay",Delaytoattach,"easetype","Linear"));
			}
			else
			{
				iTween.ScaleTo(Bgs[i], iTween.Hash("x", 0,"time",0,"delay",0,"easetype","Linear"));
			}
		}
	}
	
	
	
}
