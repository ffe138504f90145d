/*
 * Drives one mission trigger point, either a bomb plant site, a bomb defuse site, an extraction
 * point or a plain checkpoint, depending on the object's name. While the player is within 30
 * units, a check every 0.5 s shows the arrow and moves the object to layer 14 with its saved tag.
 * Otherwise it is tagged "Canmoveidle" on layer 11. Times counts the visits left, and count
 * latches each visit until the player leaves. The bomb chain runs Placebomb, then Escapefromthere
 * and Changecam, ending in level complete. The defuse chain runs Diffuseit and then Bombdiffused.
 * Bombblast fails the level if its timer is not cancelled.
 */
using UnityEngine;
using System.Collections;

public class Disablecollider : MonoBehaviour
{
		public int Times;
		private int count;
		public GameObject Arrowobj;
		public GameObject Bombobj;
		public GameObject Nextpointtogo;
		public GameObject Explosionobj;
		public GameObject Cameraobj;
		RaycastHit hit;
		string Savedtag;
		public bool Istriggering;
		public bool Ischecknotrequire;
		public AudioClip Bombdiffuse;
		public AudioClip Bombplantsound;
		public AudioClip Bombtimersound;


		Vector3 currentpos;
		Vector3 pos = Vector3.zero;
		GameObject Playerobj;
		void OnEnable ()
		{
		// The tag at enable time is what Enablecanmove restores after Disablecanmove replaced it.
		Savedtag = tag;
			if (!Ischecknotrequire) {
				InvokeRepeating ("Checksurroundings", 0f, .5f);
				}
		}




		void Start ()
		{
			if (GetComponent<Renderer> ()) {
				GetComponent<Renderer> ().enabled = false;
			}
			if (Bombobj) {
				if (Bombobj.activeSelf) {
					// A bomb already active at start arms the blast with Timeseconds. Only
					// Bombdiffused cancels it.
					Invoke ("Bombblast", Leveltarget.Mee.Timeseconds);
				}
			}
			if (Cameraobj) {
				if (Cameraobj.activeSelf) {
					Cameraobj.SetActive (false);
				}
			}
			
			
			Playerobj = GameObject.FindWithTag ("Player");

		}
		public void Enableinvoke ()
		{			
		}
		public void Disableinvoke ()
		{			
		}
		void Checksurroundings ()
		{
			
			
			float Distan = Vector3.Distance (transform.position, Playerobj.transform.position);
			// Istriggering freezes the current state, so distance no longer toggles the point.
			if (!Istriggering) {

				if (Distan < 30f) {
					Enablecanmove();
				} else {
					Disablecanmove ();
				}
			}
			
		}

		public void Enablecanmove ()
		{
			// The point is re-shown only if visits remain and the player is not still inside it.
			// Times 1 allows one re-show, and after the visit Times 0 blocks it.
			if (Times >= 1 && count == 0) {
				tag = Savedtag;
				Arrowobj.SetActive (true);
				gameObject.layer = 14;
				
			}
		}		

		public void Disablecanmove ()
		{
			
			transform.tag = "Canmoveidle";
			Arrowobj.SetActive (false);
			gameObject.layer = 11;
		}

		void OnTriggerEnter (Collider col)
		{
			// Each branch uses the same latch: the first entry takes one from Times, and further
			// entries do nothing until OnTriggerExit resets count.
			if (col.gameObject.tag == "Player" && name == "Bombplace") {

				if (!Bombobj.activeSelf) {
					Invoke ("Placebomb", 1f);
					Player.Mee.Isbombplace = true;
					// Renaming makes later entries fall through to the plain checkpoint branch, so
					// the bomb is planted only once.
					name = "Bombplaced";
				}

				Disablecanmove ();
				if (count == 0) {
					Times--;
					count = 1;
					if (Times <= 0) {
						tag = "Canmoveidle";
					}
				}
			} else if (col.gameObject.tag == "Player" && name == "Bombdiffuse") {
				
				// Isbombplace is set on the first entry, so leaving and coming back defuses once.
				if (Bombobj.activeSelf && !Player.Mee.Isbombplace) {
					Invoke ("Diffuseit", 1f);
					Player.Mee.Isbombplace = true;
				}
				
				Disablecanmove ();
				if (count == 0) {
					Times--;
					count = 1;
					if (Times <= 0) {
						tag = "Canmoveidle";
					}
				}
			} else if (col.gameObject.tag == "Player" && name == "Extractionpoint") {
				
				Disablecanmove ();
				if (count == 0) {
					Times--;
					count = 1;
					if (Times <= 0) {
						tag = "Canmoveidle";
					}
				}
				if (Nextpointtogo != null && Nextpointtogo.activeSelf) {
					StartCoroutine (Extractionpoint ());
				} else {
					Invoke ("Showfinishinganim", 1f);
				}
			} else if (col.gameObject.tag == "Player") {
				Disablecanmove ();
				if (count == 0) {
					Times--;
					count = 1;
					if (Times <= 0) {
						tag = "Canmoveidle";
					}
				}
			}
		}

		void OnTriggerExit (Collider col1)
		{




				// A Bombplace trigger never resets its latch. Its name changes to "Bombplaced" on
				// planting, however, so it is no longer matched here.
				if (col1.gameObject.tag == "Player" && name != "Bombplace") {
					count = 0;

					Enablecanmove ();
				}
		
				
		}

		void Placebomb ()
		{
			Bombobj.SetActive (true);
			Player.Mee.Bombplant ();
			Invoke ("Escapefromthere", 5f);
			if (GetComponent<AudioSource> ()) {
				GetComponent<AudioSource> ().clip = Bombplantsound;
				GetComponent<AudioSource> ().PlayDelayed (0.8f);
			}
		}
		
		void Escapefromthere ()
		{
			Leveltarget.Mee.Stoptimer = true;
			AIMOVE.Mee.Movetopos (Nextpointtogo.transform.position);
			
			StartCoroutine (Changecam ());
		}

		IEnumerator Extractionpoint ()
		{
			yield return new WaitForSeconds (1f);
			
			Leveltarget.Mee.Stoptimer = true;
			AIMOVE.Mee.Movetopos (Nextpointtogo.transform.position);
			yield return new WaitForSeconds (1f);
			UIcontrol.Mee.Showlevelcompleted ();
		}

		IEnumerator Changecam ()
		{
			// Time.timeScale is halved after the first wait, so the following 1.25 s wait lasts
			// about 2.5 real seconds.
			yield return new WaitForSeconds (1.65f);
			Time.timeScale = 0.5f;
			Player.Mee.Iscamclose = true;
			
			yield return new WaitForSeconds (1.25f);
			
			Arrowobj.SetActive (false);
			if (Bombobj) {
				Bombobj.SetActive (false);
			}
			if (Explosionobj) {
				Explosionobj.SetActive (true);
			}
			if (Explosionobj && Explosionobj.GetComponent<AudioSource> ()) {
				if (!Pausescreen.Ismute) {
						Explosionobj.GetComponent<AudioSource> ().Play ();
					}
			}
			yield return new WaitForSeconds (0f);
			
			UIcontrol.Mee.Showlevelcompleted ();
			yield return new WaitForSeconds (5f);
			
			if (Explosionobj) {
				Explosionobj.SetActive (false);
			}
		}

		void Diffuseit ()
		{
			Showfinishinganim();
			Invoke ("Bombdiffused", 3f);
		}
		
		public void Bombtimer ()
		{
			// Arms the blast with targetseconds rather than the Timeseconds used in Start.
			Invoke ("Bombblast", Leveltarget.Mee.targetseconds);

		}
		
		void Bombblast ()
		{
			
			Arrowobj.SetActive (false);
			if (Explosionobj) {
				Explosionobj.SetActive (true);
			}
			if (Bombobj) {
				Bombobj.SetActive (false);
			}
			if (Cameraobj) {
				Cameraobj.SetActive (true);
				iTween.ShakePosition (Cameraobj, iTween.Hash ("x", 1, "y", .5, "time", .75f));
				iTween.ShakePosition (Cameraobj, iTween.Hash ("x", .25, "y", .25, "time", .75f, "delay", 1));
				Vector3 pos = Cameraobj.transform.position;
				pos.y += 3f;
				iTween.MoveTo (Cameraobj, iTween.Hash ("y", pos.y, "time", 1, "easetype", "easeoutbounce"));
				iTween.MoveTo (Cameraobj, iTween.Hash ("y", pos.y - 3f, "time", 1, "delay", 1, "easetype", "easeoutbounce"));
				iTween.RotateAdd (Cameraobj, iTween.Hash ("z", 300, "time", 4, "delay", .5f, "easetype", "easeoutbounce"));
			}
			Invoke ("Makelevelfail", 3f);
		
			UIcontrol.Mee.Disablecontrols ();
			UIcontrol.Mee.Crosshairimage.SetActive (false);
		}
		void Makelevelfail()
		{
			UIcontrol.Mee.Showlevelfail ();
		}
		void Bombdiffused ()
		{
			// A dead player gets no completion. Otherwise the pending blast is cancelled and
			// completion follows 2 s later.
			if (!Player.Mee.Isplayerdead) {
				Leveltarget.Mee.Stoptimer = true;
				CancelInvoke ("Bombblast");
				Invoke ("Makelevelcomplete", 2f);
			}
		}
		public void Playbombtimersound ()
		{
			// Reschedules itself first, so once started the tick repeats every 1.25 s with no stop
			// in this component.
			Invoke ("Playbombtimersound", 1.25f);
			
			if (GetComponent<AudioSource> ()) {
				GetComponent<AudioSource> ().clip = Bombtimersound;
				GetComponent<AudioSource> ().Play ();
			}
			
		}
		void Makelevelcomplete ()
		{

			UIcontrol.Mee.Showlevelcompleted ();
		}
		void Showfinishinganim ()
		{
			// Without a Finishinganim instance, nothing here runs, including the follow-up sound
			// after 4 s.
			if (Finishinganim.Mee) {
				Finishinganim.Mee.Showfinalanim ();
				UIcontrol.Mee.Disablecontrols ();
				
				if (GetComponent<AudioSource> ()) {
					if (!Pausescreen.Ismute) {
						GetComponent<AudioSource> ().Play ();
						GetComponent<AudioSource> ().loop = true;
					}
				}
				
				Invoke ("Diffusedsoundnow", 4f);
			}
		}
		void Diffusedsoundnow ()
		{
			if (GetComponent<AudioSource> ()) {
				if (!Pausescreen.Ismute) {
					GetComponent<AudioSource> ().clip = Bombdiffuse;
					GetComponent<AudioSource> ().Play ();
					GetComponent<AudioSource> ().loop = false;
				}
			}
		}

}
