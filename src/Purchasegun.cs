/*
 * Runs a step-by-step help sequence on the gun purchase screen. Purchaseassault and Purchasesniper
 * each take a step number from 0 to 4. Step 0 turns off the button colliders through
 * Disablecolliders and points the help arrow at a profile gun button. Each later step moves and
 * rotates the arrow and enables the collider for the button to tap next. Both methods share the
 * arrow, the Pos scratch vector and Helpcount, and Mee, set in Awake, exposes the instance
 * statically.
 */
using UnityEngine;

public class Purchasegun : MonoBehaviour {
	/// <summary>
	/// The last step number given to either purchase method. It is left unchanged while the object
	/// is inactive.
	/// </summary>
	public int Helpcount;
	public bool Issniper;
	public GameObject Backbtn;
	public GameObject Storebtn;
	public GameObject Profilebtn;
	public GameObject Sniperbtn;
	public GameObject Assaultbtn;
	public GameObject Meleebtn;
	public GameObject Equipmentbtn;
	public GameObject Bodyarmor;
	public GameObject ProfileSniperbtn;
	public GameObject ProfileAssaultbtn;
	public GameObject Knifebtn;
	public GameObject Bombbtn;
	public GameObject Medikitbtn;
	public GameObject Meleeselectbgn;
	public GameObject Armorbtn;
	public GameObject Startmissionbtn;

	public GameObject Scopeupgrade;
	public GameObject Ammoupgrade ;
	public GameObject Silenceupgrade;
	public GameObject Helparrow;
	public GameObject Levelsniperbtn;
	public GameObject Levelassautlbtn;

	public GameObject Assaultbtn1;
	public GameObject Assaultbtn2;
	public GameObject Assaultbtn3;
	public GameObject Assaultbtn4;
	public GameObject Assaultbtn5;
	public GameObject Assaultbtn6;
	public GameObject Buybtn;


	public GameObject Sniperbtn1;
	public GameObject Sniperbtn2;
	public GameObject Sniperbtn3;
	public GameObject Sniperbtn4;
	public GameObject Sniperbtn5;
	public GameObject Sniperbtn6;
	/// <summary>
	/// A scratch vector reused for both the arrow positions and the Euler angles in each step.
	/// </summary>
	private Vector3 Pos;

	public static Purchasegun Mee;


	public string Assaultpurcase = "Assault************";
	public string Sniperpurchase = "Sniper*************";


	void Awake () {
		Mee = this;
	}

	void Start () {
		// Hides the arrow at start. Later steps fade it back in after moving it.
		iTween.FadeTo (Helparrow, iTween.Hash("a",0,"time",0.01));
	}

	void OnEnable(){
	}

	void OnDisable(){
	}

	public void Purchaseassault(int Count){
		// Steps are ignored while the object is inactive, so Helpcount is not updated either.
		if (!this.gameObject.activeSelf) {
			return;
		}
		// Counts outside 0 to 4 only update Helpcount.
		Helpcount = Count;

		// Step 0 places the arrow instantly, with no tween. Disablecolliders must run before the
		// profile button is enabled, because it turns that button's collider off too.
		if (Count == 0) {
			Disablecolliders();
			Pos = UIResolutionSet.checkPosition(new Vector3(-2.668f,-1.063f,0));
			Helparrow.transform.position = Pos;
			Pos = new Vector3(0,0,223);
			Helparrow.transform.eulerAngles = Pos;
			ProfileAssaultbtn.GetComponent<BoxCollider>().enabled = true;
			
		}
		
		if (Count == 1) {
			Pos = UIResolutionSet.checkPosition(new Vector3(-3.5f,-2.17f,0));
			// Each later step drops alpha to 0 at once, moves the arrow from 0.25 s to 0.4 s and
			// fades it in after a delay. Here the 1.5 s fade delay keeps the arrow hidden well
			// after it arrives.
			iTween.MoveTo (Helparrow, iTween.Hash("position",Pos,"time",0.15,"delay",0.25,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",0,"time",0.01,"delay",0,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",1,"time",0.15,"delay",1.5,"islocal",true));
			Pos = new Vector3(0,0,32);
			Helparrow.transform.eulerAngles = Pos;
			Assaultbtn2.GetComponent<BoxCollider>().enabled = true;
			
		}
		
		// Example: the move runs from 0.25 s to 0.4 s and the fade-in from 0.5 s to 0.75 s, so the
		// arrow reappears only at its new spot.
		if (Count == 2) {
			Pos = UIResolutionSet.checkPosition(new Vector3(1.72f,-1.328f,0));
			iTween.MoveTo (Helparrow, iTween.Hash("position",Pos,"time",0.15,"delay",0.25,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",0,"time",0.001,"delay",0,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",1,"time",0.25,"delay",0.5,"islocal",true));
			Pos = new Vector3(0,0,90);
			Helparrow.transform.eulerAngles = Pos;
			Assaultbtn2.GetComponent<BoxCollider>().enabled = false;
			// Buybtn becomes tappable while the gun button just used is switched off.
			Buybtn.GetComponent<BoxCollider>().enabled = true;
			
			
			
		}
		// Step 3 targets the same spot as step 2 but uses a 0.15 s fade delay, so the arrow is
		// visible from 0.15 s, before its move starts at 0.25 s.
		if (Count == 3) {
			Pos = UIResolutionSet.checkPosition(new Vector3(1.72f,-1.328f,0));
			iTween.MoveTo (Helparrow, iTween.Hash("position",Pos,"time",0.15,"delay",0.25,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",0,"time",0.001,"delay",0,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",1,"time",0.15,"delay",0.15,"islocal",true));
			Pos = new Vector3(0,0,90);
			Helparrow.transform.eulerAngles = Pos;
			// Switches off the profile button and the first assault gun button, and leaves Buybtn
			// enabled.
			ProfileAssaultbtn.GetComponent<BoxCollider>().enabled = false;
			Assaultbtn1.GetComponent<BoxCollider>().enabled = false;
			Buybtn.GetComponent<BoxCollider>().enabled = true;
			
			
			
		}
		// Final step: the arrow points at the start mission button, whose collider is enabled.
		if (Count == 4) {
			Pos = UIResolutionSet.checkPosition(new Vector3(3.15f,-3.22f,0));
			iTween.MoveTo (Helparrow, iTween.Hash("position",Pos,"time",0.15,"delay",0.25,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",0,"time",0.01,"delay",0,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",1,"time",0.15,"delay",0.5,"islocal",true));
			Pos = new Vector3(0,0,90);
			Helparrow.transform.eulerAngles = Pos;
			Startmissionbtn.GetComponent<BoxCollider>().enabled = true;
			
			
		}

	}


	/// <summary>
	/// Follows the same steps as Purchaseassault, using the sniper buttons and a different spot for
	/// step 0. The print logs the previous Helpcount before it is overwritten.
	/// </summary>
	public void Purchasesniper(int Count){
		if (!this.gameObject.activeSelf) {
			return;
		}
		print ("Count "+Helpcount);
		Helpcount = Count;

			if (Count == 0) {
				//ProfileSniperbtn
				Pos = UIResolutionSet.checkPosition(new Vector3(-2.79f,0.91f,0));
			Helparrow.transform.position = Pos;
			Pos = new Vector3(0,0,223);
			Helparrow.transform.eulerAngles = Pos;
			// Disablecolliders runs here, after the arrow is placed but before the profile sniper
			// collider is enabled again, so that collider stays on.
			Disablecolliders();
			ProfileSniperbtn.GetComponent<BoxCollider>().enabled = true;
			
		}
		
		if (Count == 1) {

			Pos = UIResolutionSet.checkPosition(new Vector3(-3.5f,-2.17f,0));
			iTween.MoveTo (Helparrow, iTween.Hash("position",Pos,"time",0.15,"delay",0.25,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",0,"time",0.01,"delay",0,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",1,"time",0.15,"delay",1.5,"islocal",true));
			Pos = new Vector3(0,0,32);
			Helparrow.transform.eulerAngles =Pos ;
			Sniperbtn2.GetComponent<BoxCollider>().enabled = true;
			
		}
		
		if (Count == 2) {
			Pos = UIResolutionSet.checkPosition(new Vector3(1.72f,-1.328f,0));
			iTween.MoveTo (Helparrow, iTween.Hash("position",Pos,"time",0.15,"delay",0.25,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",0,"time",0.001,"delay",0,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",1,"time",0.25,"delay",0.5,"islocal",true));
			Pos = new Vector3(0,0,90);
			Helparrow.transform.eulerAngles =Pos ;
			Sniperbtn2.GetComponent<BoxCollider>().enabled = false;
			Buybtn.GetComponent<BoxCollider>().enabled = true;
			
			
			
		}
		if (Count == 3) {
			Pos = UIResolutionSet.checkPosition(new Vector3(1.72f,-1.328f,0));
			iTween.MoveTo (Helparrow, iTween.Hash("position",Pos,"time",0.15,"delay",0.25,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",0,"time",0.001,"delay",0,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",1,"time",0.15,"delay",0.15,"islocal",true));
			Pos = new Vector3(0,0,90);
			Helparrow.transform.eulerAngles =Pos ;

			ProfileSniperbtn.GetComponent<BoxCollider>().enabled = false;
			Sniperbtn2.GetComponent<BoxCollider>().enabled = false;
			Buybtn.GetComponent<BoxCollider>().enabled = true;
			
			
			
		}
		if (Count == 4) {
			Pos = UIResolutionSet.checkPosition(new Vector3(3.15f,-3.22f,0));
			iTween.MoveTo (Helparrow, iTween.Hash("position",Pos,"time",0.15,"delay",0.25,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",0,"time",0.01,"delay",0,"islocal",true));
			iTween.FadeTo (Helparrow, iTween.Hash("a",1,"time",0.15,"delay",0.5,"islocal",true));
			Pos = new Vector3(0,0,90);
			Helparrow.transform.eulerAngles =Pos ;
			Startmissionbtn.GetComponent<BoxCollider>().enabled = true;
			
			
		}

	}
	/// <summary>
	/// Makes each listed button untappable so that the help steps can enable them one at a time.
	/// </summary>
	void Disablecolliders(){
		Backbtn.GetComponent<BoxCollider>().enabled = false;
		Storebtn.GetComponent<BoxCollider>().enabled = false;
		Profilebtn.GetComponent<BoxCollider>().enabled = false;
		Sniperbtn.GetComponent<BoxCollider>().enabled = false;
		Assaultbtn.GetComponent<BoxCollider>().enabled = false;
		Meleebtn.GetComponent<BoxCollider>().enabled = false;
		Equipmentbtn.GetComponent<BoxCollider>().enabled = false;
		Bodyarmor.GetComponent<BoxCollider>().enabled = false;
		ProfileSniperbtn.GetComponent<BoxCollider>().enabled = false;
		ProfileAssaultbtn.GetComponent<BoxCollider>().enabled = false;
		Knifebtn.GetComponent<BoxCollider>().enabled = false;
		Bombbtn.GetComponent<BoxCollider>().enabled = false;
		Medikitbtn.GetComponent<BoxCollider>().enabled = false;
		Meleeselectbgn.GetComponent<BoxCollider>().enabled = false;
		Armorbtn.GetComponent<BoxCollider>().enabled = false;
		Startmissionbtn.GetComponent<BoxCollider>().enabled = false;

	
		
		
		
		
		// The three upgrade buttons are made untappable by shrinking their collider to zero size
		// rather than disabling it. Setting enabled back to true does not make them tappable
		// again; their size has to be restored.
		Scopeupgrade.GetComponent<BoxCollider>().size =Vector3.zero;
		Ammoupgrade.GetComponent<BoxCollider>().size = Vector3.zero;
		Silenceupgrade.GetComponent<BoxCollider>().size = Vector3.zero;
		
		Assaultbtn1.GetComponent<BoxCollider>().enabled = false;
		Assaultbtn2.GetComponent<BoxCollider>().enabled = false;
		Assaultbtn3.GetComponent<BoxCollider>().enabled = false;
		Assaultbtn4.GetComponent<BoxCollider>().enabled = false;
		Assaultbtn5.GetComponent<BoxCollider>().enabled = false;
		Assaultbtn6.GetComponent<BoxCollider>().enabled = false;
		
		
		
		
		Sniperbtn1.GetComponent<BoxCollider>().enabled = false;
		Sniperbtn2.GetComponent<BoxCollider>().enabled = false;
		Sniperbtn3.GetComponent<BoxCollider>().enabled = false;
		Sniperbtn4.GetComponent<BoxCollider>().enabled = false;
		Sniperbtn5.GetComponent<BoxCollider>().enabled = false;
		Sniperbtn6.GetComponent<BoxCollider>().enabled = false;
		Buybtn.GetComponent<BoxCollider>().enabled = false;
		Levelsniperbtn.GetComponent<BoxCollider>().enabled = false;
		Levelassautlbtn.GetComponent<BoxCollider>().enabled = false;
		
	}
}
