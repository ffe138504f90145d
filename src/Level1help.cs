/*
 * Runs the level-one tutorial: a timed intro title, then steps that other code triggers by calling
 * Checkhelp with 1 to 6. Each step fades text, scales arrows, glows and backgrounds, and moves the
 * Dock, Zoom, Fire and Swap buttons by z. Most steps undo the highlight of the step before. Two
 * loops run alongside: Slideleft and Slideright invoke each other, and Scaleglowmin restarts
 * itself as a pulsing coroutine.
 */
using UnityEngine;
using System.Collections;

public class Level1help : MonoBehaviour {
	
	public static Level1help Mee;
	public GameObject Alphascreen;
	public GameObject Dock;
	public GameObject Swap;
	public GameObject Fire;
	public GameObject Zoom;
	public GameObject Slidetext;
	public GameObject Docktext;
	public GameObject Zoomtext;
	public GameObject Firetext;
	public GameObject Arrow1;
	public GameObject Arrow2;
	public GameObject Arrow3;
	public GameObject Slideobj;
	public GameObject Slideimage;
	public GameObject Glow1;
	public GameObject Glow2;
	public GameObject Glow3;
	public GameObject Taptocontinue;
	public GameObject shipyardtext;
	public GameObject Killenemies;
	public GameObject Pausebtn;
	public GameObject Medikitbtn;
	public GameObject[] Bgs;
	[HideInInspector]
	public int Helpcount;
	/// <summary>
	/// True for the first 7 seconds after Start. While true, step 2 is ignored.
	/// </summary>
	public bool Isnow;
	/// <summary>
	/// Scalevalue and Scalemin are the largest and smallest glow scales. Each step sets them before
	/// starting the pulse, and every cycle reads them again.
	/// </summary>
	private float Scalevalue = 0.0f;
	private float Scalemin = 0.0f;
	public string Help1="*******HELP1************";
	void Awake () {
		Mee=this;
		// Awake runs before any Start in the scene, so this starting health of 100 is in place for
		// scripts that read it at startup.
		Player.Availableinitialhealth=100;
	}
	void Start () {
		// The intro title and its background appear at 2.5 s and collapse at 5.5 s.
		iTween.FadeTo(shipyardtext,iTween.Hash("a",1,"time",0.5,"delay",2.5,"easetype","Linear"));
		iTween.ScaleTo(Bgs[0],iTween.Hash("x",0.4,"time",0.45,"delay",2.5,"easetype","Linear"));
		iTween.ScaleTo(shipyardtext,iTween.Hash("x",0,"time",0.05,"delay",5.5,"easetype","easeoutback"));
		iTween.ScaleTo(Bgs[0],iTween.Hash("x",0,"time",0.05,"delay",5.5,"easetype","easeoutback"));
		// These near-instant fades make the texts transparent, so later FadeTo calls can bring
		// them in.
		iTween.FadeTo(Slidetext,iTween.Hash("a",0,"time",0.01));
		iTween.FadeTo(shipyardtext,iTween.Hash("a",0,"time",0.01));
		iTween.FadeTo(Zoomtext,iTween.Hash("a",0,"time",0.01));
		iTween.FadeTo(Docktext,iTween.Hash("a",0,"time",0.01));
		iTween.FadeTo(Firetext,iTween.Hash("a",0,"time",0.01));
		iTween.FadeTo(Killenemies,iTween.Hash("a",0,"time",0.01));
		Taptocontinue.SetActive (false);
		Pausebtn.GetComponent<Collider>().enabled = false;
		Medikitbtn.GetComponent<Collider>().enabled = false;
		Isnow=true;
		// Step 2 becomes available 7 s after Start.
		Invoke("Makerunfalse",7);
		if(GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().Play();
		}
	}
	void Makerunfalse()
	{
		Isnow=false;
	}
	void Makefieldview()
	{
		
	}
	public void Checkhelp (int Countofhelp) {
		Helpcount=Countofhelp;
		if(Countofhelp==1)
		{
			Slidetext.SetActive(true);
			// Step 1 shows the slide hint after 1 s and starts the endless slide animation.
			iTween.FadeTo(Slidetext,iTween.Hash("a",1,"time",0.5,"delay",1f,"easetype","Linear"));
			iTween.ScaleTo(Slideobj,iTween.Hash("x",1.5f,"y",1.5f,"time",0.15,"delay",1,"easetype","Linear"));
			iTween.ScaleTo(Slideimage,iTween.Hash("x",1.5f,"y",1.5f,"time",0.15,"delay",1,"easetype","Linear"));
			iTween.ScaleTo(Bgs[2],iTween.Hash("x",0.5,"time",0.45,"delay",1,"easetype","Linear"));
			Slideleft();
		}
		// A step 2 call during the first 7 seconds is dropped, not queued.
		if(Countofhelp==2 && !Isnow)
		{
			// The overlay drops to 0 in 0.15 s and returns to 0.7 after 0.5 s, giving a blink.
			iTween.FadeTo(Alphascreen,iTween.Hash("a",0,"time",0.15,"delay",0f,"easetype","Linear"));
			iTween.FadeTo(Alphascreen,iTween.Hash("a",0.7,"time",0.25,"delay",0.5f,"easetype","Linear"));
			iTween.ScaleTo(Slideobj,iTween.Hash("x",0,"y",0,"time",0.25,"easetype","Linear"));
			iTween.ScaleTo(Slideimage,iTween.Hash("x",0,"y",0,"time",0.25,"easetype","Linear"));
			iTween.FadeTo(Slidetext,iTween.Hash("a",0,"time",0.25,"easetype","Linear"));
			iTween.ScaleTo(Arrow1,iTween.Hash("x",2.0f,"y",2.0f,"time",0.15,"easetype","Linear"));
			iTween.ScaleTo(Bgs[2],iTween.Hash("x",0,"time",0,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Bgs[3],iTween.Hash("x",0.5,"time",0.15,"delay",0,"easetype","Linear"));

			Scalevalue = 0.6f;
			Scalemin = 0.5f;
			// For step 2, the Dock glow pulses between 0.6 and 0.5.
			StartCoroutine(Scaleglowmin(Glow1));
			iTween.FadeTo(Docktext,iTween.Hash("a",1,"time",0.5,"delay",0.25f,"easetype","Linear"));
			// checkPosition adjusts the position for the screen, then x is set to a
			// resolution-scaled value of 4.
			Vector3 Newpos = UIResolutionSet.checkPosition(Dock.transform.localPosition);
			Newpos.x = UIResolutionSet.newPosX(4f);
			Dock.transform.localPosition = Newpos;
			Alphascreen.SetActive(true);
		}
		if(Countofhelp == 3)
		{
			iTween.FadeTo(Alphascreen,iTween.Hash("a",0,"time",0.15,"delay",0f,"easetype","Linear"));
			iTween.FadeTo(Alphascreen,iTween.Hash("a",0.7,"time",0.25,"delay",0.5f,"easetype","Linear"));
			iTween.ScaleTo(Arrow1,iTween.Hash("x",0,"y",0,"time",0.15,"easetype","Linear"));
			iTween.ScaleTo(Arrow2,iTween.Hash("x",2.0f,"y",2.0f,"time",0.15,"easetype","Linear"));
			// Stops the previous glow's pulse so that only one glow pulses at a time.
			StopAllCoroutines();
			iTween.ScaleTo(Glow1,iTween.Hash("x",0,"y",0,"time",0.15,"easetype","Linear"));
			Scalevalue = 0.7f;
			Scalemin = 0.6f;
			StartCoroutine(Scaleglowmin(Glow2));
			iTween.FadeTo(Docktext,iTween.Hash("a",0,"time",0.25,"easetype","Linear"));
			iTween.FadeTo(Zoomtext,iTween.Hash("a",1,"time",0.5,"delay",0.25f,"easetype","Linear"));
			iTween.ScaleTo(Bgs[3],iTween.Hash("x",0,"time",0,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Bgs[4],iTween.Hash("x",0.5,"time",0.45,"delay",0.25,"easetype","Linear"));
			Vector3 Newpos = UIResolutionSet.checkPosition(Zoom.transform.localPosition);
			Newpos.x = UIResolutionSet.newPosX(-6.85f);
			// The highlighted button gets z -0.54. The previous one goes to z 10 with its collider
			// off until step 6.
			Newpos.z = -0.54f;
			Zoom.transform.localPosition = Newpos;
			Alphascreen.SetActive(true);

			Vector3 Newpos1 = UIResolutionSet.checkPosition(Dock.transform.localPosition);
			Newpos1.x = UIResolutionSet.newPosX(4f);
			Newpos1.z = 10;
			Dock.transform.localPosition = Newpos1;
			Dock.transform.GetComponent<Collider>().enabled = false;
		}
		if(Countofhelp == 4)
		{
			iTween.FadeTo(Alphascreen,iTween.Hash("a",0,"time",0.15,"delay",0f,"easetype","Linear"));
			iTween.FadeTo(Alphascreen,iTween.Hash("a",0.5,"time",0.25,"delay",0.5f,"easetype","Linear"));
			iTween.ScaleTo(Arrow2,iTween.Hash("x",0,"y",0,"time",0.15,"easetype","Linear"));
			iTween.ScaleTo(Arrow3,iTween.Hash("x",2.0f,"y",2.0f,"time",0.15,"easetype","Linear"));
			StopAllCoroutines();
			iTween.ScaleTo(Glow2,iTween.Hash("x",0,"y",0,"time",0.15,"easetype","Linear"));
			Scalevalue = 0.7f;
			Scalemin = 0.6f;
			StartCoroutine(Scaleglowmin(Glow3));
			iTween.FadeTo(Zoomtext,iTween.Hash("a",0,"time",0.25,"easetype","Linear"));
			iTween.FadeTo(Firetext,iTween.Hash("a",1,"time",0.5,"delay",0.25f,"easetype","Linear"));
			iTween.ScaleTo(Bgs[4],iTween.Hash("x",0,"time",0,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Bgs[5],iTween.Hash("x",0.5,"time",0.45,"delay",0.25,"easetype","Linear"));
			Alphascreen.SetActive(true);
			Vector3 Newpos = UIResolutionSet.checkPosition(Fire.transform.localPosition);
			Newpos.x = UIResolutionSet.newPosX(6.85f);
			Newpos.z = -0.54f;
			Fire.transform.localPosition = Newpos;
			Vector3 Newpos1 = UIResolutionSet.checkPosition(Zoom.transform.localPosition);
			Newpos1.x = UIResolutionSet.newPosX(-6.85f);
			Newpos1.z = 10;
			Zoom.transform.localPosition = Newpos1;
			Zoom.transform.GetComponent<Collider>().enabled = false;
			// Unlike the other buttons, the Dock position is not passed through checkPosition
			// here. Only its x and z change.
			Vector3 Newpos2 = Dock.transform.localPosition;
			Newpos2.x = UIResolutionSet.newPosX(4f);
			Newpos2.z = 10;
			Dock.transform.localPosition = Newpos2;
		}
		if(Countofhelp == 5)
		{
			iTween.FadeTo(Alphascreen,iTween.Hash("a",0,"time",0.15,"delay",0f,"easetype","Linear"));
			iTween.FadeTo(Firetext,iTween.Hash("a",0,"time",0.25,"easetype","Linear"));
			iTween.ScaleTo(Bgs[5],iTween.Hash("x",0,"time",0,"delay",0,"easetype","Linear"));
			iTween.ScaleTo(Arrow3,iTween.Hash("x",0,"y",0,"time",0.15,"easetype","Linear"));
			StopAllCoroutines();
			iTween.ScaleTo(Glow3,iTween.Hash("x",0,"y",0,"time",0.15,"easetype","Linear"));
			// Step 5 clears every highlight and hides the overlay.
			Alphascreen.SetActive(false);
		}
		if(Countofhelp==6)
		{
			Vector3 Newpos = UIResolutionSet.checkPosition(Fire.transform.localPosition);
			Newpos.x = UIResolutionSet.newPosX(6.85f);
			Newpos.z = 10;
			Fire.transform.localPosition = Newpos;
			// Step 6 re-enables the Zoom and Dock colliders switched off in steps 3 and 4, sends
			// Fire to z 10 and brings Swap forward. The kill-enemies message fades in after 2.15
			// s.
			Zoom.transform.GetComponent<Collider>().enabled = true;
			Dock.transform.GetComponent<Collider>().enabled = true;
			Vector3 Newpos2 = UIResolutionSet.checkPosition(Swap.transform.localPosition);
			Newpos2.x = UIResolutionSet.newPosX(6.96f);
			Newpos2.z = -0.54f;
			Swap.transform.localPosition = Newpos2;
			iTween.FadeTo(Killenemies,iTween.Hash("a",1,"time",0.5,"delay",2.15,"easetype","Linear"));
			iTween.ScaleTo(Bgs[1],iTween.Hash("x",0.7,"time",0.5,"delay",2.15,"easetype","Linear"));
		}
	}
	/// <summary>
	/// StopAllCoroutines does not end this loop, because Invoke drives it, not a coroutine.
	/// </summary>
	void Slideleft()
	{
		iTween.MoveTo(Slideobj,iTween.Hash("x",UIResolutionSet.newPosX(-5.6f),"time",0.75,"easetype","Linear"));
		// The second move waits 0.8 s for the first to finish its 0.75 s. Both end before the next
		// call at 1.6 s.
		iTween.MoveTo(Slideobj,iTween.Hash("x",UIResolutionSet.newPosX(-7.2f),"time",0.75,"delay",0.8,"easetype","Linear"));
		Invoke("Slideright",1.6f);
	}
	void Slideright()
	{
		iTween.MoveTo(Slideobj,iTween.Hash("y",UIResolutionSet.newPosX(-4.5f),"time",0.75,"easetype","Linear"));
		iTween.MoveTo(Slideobj,iTween.Hash("y",UIResolutionSet.newPosX(-3.86f),"time",0.75,"delay",0.8,"easetype","Linear"));
		Invoke("Slideleft",1.6f);
	}
	/// <summary>
	/// One pulse grows the glow to Scalevalue at 0.65 alpha, then shrinks it to Scalemin and fades
	/// it out, about 0.52 s in all. Each pulse then starts a new copy of itself, so
	/// StopAllCoroutines ends the chain.
	/// </summary>
	IEnumerator Scaleglowmin (GameObject obj) {
		iTween.ScaleTo(obj,iTween.Hash("x",Scalevalue,"y",Scalevalue,"time",0.2,"easetype","Linear"));
		iTween.FadeTo(obj,iTween.Hash("a",0.65,"time",0.15,"easetype","Linear"));
		yield return new WaitForSeconds(0.26f);
		iTween.ScaleTo(obj,iTween.Hash("x",Scalemin,"y",Scalemin,"time",0.2,"easetype","Linear"));
		iTween.FadeTo(obj,iTween.Hash("a",0,"time",0.05,"easetype","Linear"));
		yield return new WaitForSeconds(0.26f);
		StartCoroutine(Scaleglowmin(obj));
	}
}
