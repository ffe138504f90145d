/*
 * Runs the bullet-cam hit. On enable it fades the level music, stops the level timer and mutes
 * shooting and UI sound. Its trigger kills enemies, spawns blood, counts head hits or sets off an
 * explosive. When it hits the level's named target enemy, it halts the follow bullet, and three
 * seconds later it either restores normal play or shows the level's continue prompt. It relies on
 * the shared level, UI, player and Followbullet singletons, so those must exist while it is
 * enabled.
 */
using UnityEngine;

public class Disablebullet : MonoBehaviour {
	
	/// <summary>
	/// Set only when the named target is hit. Followbullet checks it to decide whether to play the
	/// hit and reload sounds.
	/// </summary>
	public static GameObject Collisionobj=null;
	public GameObject Bloodpart;
	void OnEnable()
	{
		if(Level1help.Mee)
		{
		Level1help.Mee.Killenemies.SetActive(false);
		Level1help.Mee.Bgs[1].SetActive(false);
			iTween.AudioTo(Level1help.Mee.gameObject,iTween.Hash("volume",0,"time",1));
		}
		if(Level2help.Mee)
		{
			iTween.AudioTo(Level2help.Mee.gameObject,iTween.Hash("volume",0,"time",1));
		}

		if(Leveltarget.Mee)
		{
			Leveltarget.Mee.Stoptimer=true;

			// Pending helicopter invokes are cancelled only when no spot animation is due, so the
			// helicopter's scheduled behaviour pauses during the bullet cam. Showfinal restarts it
			// through Bombtimer.
			if(!Leveltarget.Mee.Isspotanimtoshow)
			{
			if(Leveltarget.Mee.Helicopterenemy)
				{
					if(Leveltarget.Mee.Helicopterenemy.transform.parent.GetComponent<Disablecollider>())
					{
					Leveltarget.Mee.Helicopterenemy.transform.parent.GetComponent<Disablecollider>().CancelInvoke();
					}
				}
			}
			Leveltarget.Mee.Muteallplayershooting();
		}
		UIcontrol.Mee.Mutesound();
		// Player sounds fade over 0.01 s, almost at once, while level music fades over one second.
		iTween.AudioTo(Player.Mee.Playersoundsobj,iTween.Hash("volume",0,"time",0.01));
		
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag=="Enemy")
		{
			// RequireReceiver makes Unity log an error if no component on the enemy's root has a
			// Dieanim method.
			col.transform.root.gameObject.SendMessage("Dieanim",SendMessageOptions.RequireReceiver);
			
					if(col.transform.GetComponent<Rigidbody>())
					{
					// The push goes along the bullet camera's forward direction at the bullet's
					// position. A head hit below uses twice this force.
					col.transform.GetComponent<Rigidbody>().AddForceAtPosition(1000*Followbullet.Mee.transform.forward,transform.position);
					
					}



			if(Bloodpart)
			{
			GameObject blood=	Instantiate(Bloodpart, transform.position,transform.rotation) as GameObject;
			}
			// Only the enemy whose root name matches the UI's target name ends the shot. Other
			// enemies die, but the bullet keeps flying.
			if(UIcontrol.Mee.Enemyname==col.transform.root.name)
			{

		Collisionobj=col.gameObject;
		Followbullet.Mee.Disablebulletnow();
		Followbullet.Mee.Nowfollow=false;
		// Invoke runs on scaled time, and timeScale is set back to 1 at the end of this method, so
		// the delay lasts three real seconds.
		Invoke("Showfinal",3);
			}
		}
		else if(col.gameObject.tag=="Enemyhead")
		{
			if(UIcontrol.Mee.Enemyname==col.transform.root.name)
			{
			Collisionobj=col.gameObject;
			Followbullet.Mee.Disablebulletnow();
			Followbullet.Mee.Nowfollow=false;
			Invoke("Showfinal",3);
			}
			col.transform.root.gameObject.SendMessage("Dieanim",SendMessageOptions.RequireReceiver);
			
			if(col.transform)
			{
				// The force goes to the rigidbody four parent levels above the head collider, so
				// head colliders must sit at exactly that depth in the enemy hierarchy.
				col.transform.parent.parent.parent.parent.GetComponent<Rigidbody>().AddForceAtPosition(2000*Followbullet.Mee.transform.forward,transform.position);
				
			}
			
			if(Bloodpart)
			{
				GameObject blood=	Instantiate(Bloodpart, transform.position,transform.rotation) as GameObject;
			}
			// Counted for every head hit, whether or not it is the target.
			Checklevelstatus.Noofheadshots++;
		}

		if(col.transform.name=="Explosionbomb")
		{
			Followbullet.Mee.Disablebulletnow();
			Followbullet.Mee.Nowfollow=false;
			// An object above the explosive must handle Blastnow. The bullet camera is then turned
			// off after a zero-second wait.
			col.transform.SendMessageUpwards("Blastnow",SendMessageOptions.RequireReceiver);
			StartCoroutine (Followbullet.Mee.Disablethiscamer(0));
		}
		// Undoes the 0.25 slow motion that Followbullet sets on enable, after any trigger contact,
		// not only enemy hits.
		Time.timeScale=1;
	}

	void Showfinal()
	{
		if(UIcontrol.Mee)
		{
			// Tutorial level helpers take priority and show a tap prompt instead of restoring
			// play.
			if(Level1help.Mee)
			{
				Makeenable();
			}
			else if(Level2help.Mee)
			{
				Makeenable2();
			}
			else if(!Leveltarget.Mee.Isspotanimtoshow)
			{

				// With no spot animation due, play is restored and the helicopter bomb timer
				// restarts. The following branches restore the same state without the timer, and
				// if no branch matches, nothing is restored.
				Player.Mee.Followbulletsetup.SetActive(false);
				UIcontrol.Mee.Enablecontrols();
				Player.Mee.Maincam.SetActive(true);
			
		Leveltarget.Mee.Stoptimer = false;
			MoveAI.Islevelcomplete=false;
			UIcontrol.Mee.Isgunfire = UIcontrol.Mee.Iszoomclicked=false;
				Camrotate.Diff=0;
		if(Leveltarget.Mee.Helicopterenemy)
				{
			if(Leveltarget.Mee.Helicopterenemy.transform.parent.GetComponent<Disablecollider>())
				{
					Leveltarget.Mee.Helicopterenemy.transform.parent.GetComponent<Disablecollider>().Bombtimer();
				}
				}
			UIcontrol.Mee.Resumesound();
			}
			else if(Leveltarget.Mee.Helicopterenemy&&Leveltarget.Mee.Helicopterenemy.name.Contains("Extractionpoint"))
			{
			Player.Mee.Followbulletsetup.SetActive(false);
			UIcontrol.Mee.Enablecontrols();
			Player.Mee.Maincam.SetActive(true);
			
			Leveltarget.Mee.Stoptimer = false;
			MoveAI.Islevelcomplete=false;
			UIcontrol.Mee.Isgunfire = UIcontrol.Mee.Iszoomclicked=false;
			Camrotate.Diff=0;
			UIcontrol.Mee.Resumesound();
			}
			else if(Leveltarget.Mee.Helicopterenemy&&Leveltarget.Mee.Helicopterenemy.name.Contains("Bombplace"))
			{

				Player.Mee.Followbulletsetup.SetActive(false);
			UIcontrol.Mee.Enablecontrols();
			Player.Mee.Maincam.SetActive(true);
			
			Leveltarget.Mee.Stoptimer = false;
			MoveAI.Islevelcomplete=false;
			UIcontrol.Mee.Isgunfire = UIcontrol.Mee.Iszoomclicked=false;
			Camrotate.Diff=0;
			UIcontrol.Mee.Resumesound();
			}
			else if(Leveltarget.Mee.Helicopterenemy&&Leveltarget.Mee.Helicopterenemy.name.Contains("Bombdiffuse"))
			{
				Player.Mee.Followbulletsetup.SetActive(false);
				UIcontrol.Mee.Enablecontrols();
				Player.Mee.Maincam.SetActive(true);
				
				Leveltarget.Mee.Stoptimer = false;
				MoveAI.Islevelcomplete=false;
				UIcontrol.Mee.Isgunfire = UIcontrol.Mee.Iszoomclicked=false;
				Camrotate.Diff=0;
				UIcontrol.Mee.Resumesound();
			}

			else if(Finishinganim.Mee)
			{
				Player.Mee.Followbulletsetup.SetActive(false);
				UIcontrol.Mee.Enablecontrols();
				Player.Mee.Maincam.SetActive(true);
				
				Leveltarget.Mee.Stoptimer = false;
				MoveAI.Islevelcomplete=false;
				UIcontrol.Mee.Isgunfire = UIcontrol.Mee.Iszoomclicked=false;
				Camrotate.Diff=0;
				UIcontrol.Mee.Resumesound();
			}
		}
	}
	void Makeenable()
	{
		// The activeSelf check stops a repeat call from running the ad actions twice.
		if(!Level1help.Mee.Taptocontinue.activeSelf)
		{
			Level1help.Mee.Taptocontinue.SetActive(true);
			if(AdManager.instance){
				AdManager.instance.RunActions(AdManager.PageType.LC,Levelselection.Selectedlevel,0);
			}
		}
	}
	void Makeenable2()
	{
		if(!Level2help.Mee.Tap.activeSelf)
		{
			Level2help.Mee.Tap.SetActive(true);
			if(AdManager.instance){
				AdManager.instance.RunActions(AdManager.PageType.LC,Levelselection.Selectedlevel,0);
			}
		}
	}
	void Callad()
	{
	}
}
