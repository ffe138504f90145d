/*
 * Flies a thrown knife toward the target that UIcontrol is tracing, kills it on contact, then
 * resets itself. OnEnable spins the blade and flags the throw on Enablebombset. On the first knife
 * of a run it also switches to a slow-motion close-up camera. LateUpdate steers the knife each
 * frame. OnTriggerEnter calls Killit, which sends damage, counts the kill and leads to Disableit,
 * and OnDisable puts the knife back where it started.
 */
using UnityEngine;

public class Enableknifes : MonoBehaviour {
	public GameObject Bloodeffect;
	public GameObject Knifeobj;
	/// <summary>
	/// Local position taken on enable and restored in OnDisable, so each throw starts from the same
	/// spot.
	/// </summary>
	Vector3 Pos;
	private float lobHeight;
	public Vector3 targetPosition;
	Vector3 Positiontospot;
	float Damage = 1000;
	float lobTime = 0.35f;
	/// <summary>
	/// Cleared once UIcontrol.Mee.Isfirstknifethrown is set, so only the first knife gets the
	/// close-up camera and the looping throw sound.
	/// </summary>
	public bool Showforthis;
	public GameObject Cameraobj;

	public AudioClip Knifesound;
	public AudioClip Knifehitsound;
	void OnEnable()
	{
		Enablebombset.Mee.Isthorwn = true;
		Pos = transform.localPosition;
		Bloodeffect.SetActive (false);
		Knifeobj.SetActive (true);
		// Spins the blade one turn every 0.25 s. ignoretimescale keeps that rate during slow
		// motion.
		iTween.RotateBy (Knifeobj.gameObject,iTween.Hash("x",1,"time",0.25,"looptype",iTween.LoopType.loop,"ignoretimescale",true,"easetype","Linear"));

		if(UIcontrol.Mee.Isfirstknifethrown)
		{
			Showforthis=false;
		}
		if(Player.Mee && Player.Mee.Maincam && Showforthis && !UIcontrol.Mee.Isfirstknifethrown)
		{
			UIcontrol.Mee.Disablecontrols();
			Player.Mee.Maincam.SetActive(false);
			Cameraobj.SetActive (true);
			Time.timeScale = 1;
			Time.timeScale = 0.25f;
			// Invoke runs on scaled time, so at 0.25 scale this 0.25 s delay lasts about one real
			// second.
			Invoke("Faster",0.25f);
			UIcontrol.Mee.Isfirstknifethrown=true;
		}
		if(!Pausescreen.Ismute && GetComponent<AudioSource>())
		{
			if(Showforthis)
			{
				GetComponent<AudioSource>().loop=true;
			}
			GetComponent<AudioSource>().clip=Knifesound;
			GetComponent<AudioSource>().Play();
		}
	}
	void Faster()
	{
		Time.timeScale = 1;
	}
	void LateUpdate () {
		if(Player.Mee.Istimeout)
		{
			// Cancels any pending Faster or Disableit. Deactivating then runs OnDisable, which
			// resets the position and the time scale.
			CancelInvoke();
			this.gameObject.SetActive(false);
			return;
		}
		if(UIcontrol.Targetobjecttotrace)
		{
			// The target is read again every frame, so the knife follows a moving target.
			Positiontospot=UIcontrol.Targetobjecttotrace.GetComponent<Checktargetposition>().Targetobj.transform.position;
			Enablebombset.Mee.Towardsposition=Positiontospot;
			if(UIcontrol.Targetobjecttotrace.GetComponent<Checktargetposition>().Targetobj.GetComponent<MoveAI>())
			{
				if(UIcontrol.Targetobjecttotrace.GetComponent<Checktargetposition>().Targetobj.GetComponent<MoveAI>().Shootingstatus=="Sit")
				{
					Positiontospot.y=Positiontospot.y-0;
				}
				else
				{
					// Standing targets are aimed 0.25 units higher. Targets whose status is "Sit"
					// keep the raw position.
					Positiontospot.y=Positiontospot.y+0.25f;
				}
			}
			// Moves 30 units per second of scaled time, which is 7.5 units per real second at 0.25
			// scale.
			transform.position=Vector3.MoveTowards(transform.position,Positiontospot,30*Time.deltaTime);
		}
	}
	void OnTriggerEnter(Collider col)
	{
		if(UIcontrol.Targetobjecttotrace!=null && col.transform.root.name==""+UIcontrol.Targetobjecttotrace.GetComponent<Checktargetposition>().Targetobj.transform.name)
		{
			// Killit hides Knifeobj, so a second collider of the target touched afterwards adds nothing.
			if((col.gameObject.tag == "Enemy" || col.gameObject.tag == "Enemyhead") && Knifeobj.activeSelf){
			
				Bloodeffect.SetActive(true);
				Killit();
			}
			
			
		}
		Collider[] colliders= Physics.OverlapSphere (transform.position, 1f);
		foreach (Collider c in colliders) { 
			
			if(c.transform.tag == "Enemy")
			{
				
			} 
			
			if(c.transform.tag == "Player")
			{
				
			} 
		}
	}
	void Killit()
	{
		if(!Pausescreen.Ismute && GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().loop=false;
			GetComponent<AudioSource>().clip=Knifehitsound;
			GetComponent<AudioSource>().Play();
		}
		// This is set even when a timeout makes the knife vanish without dealing damage.
		MoveAI.Iskilledbyknife=true;
		if(Player.Mee.Istimeout)
		{
			this.gameObject.SetActive(false);
			return;
		}
		if(UIcontrol.Targetobjecttotrace)
		{
			Enablebombset.Mee.Isthorwn=false;
			// Sends Checkhealth with 1000 to the target's root and its parents.
			// DontRequireReceiver avoids an error when nothing answers.
			UIcontrol.Targetobjecttotrace.GetComponent<Checktargetposition>().Targetobj.transform.root.SendMessageUpwards("Checkhealth",Damage,SendMessageOptions.DontRequireReceiver);
		}
		if(!Showforthis)
		{
			Disableit();
			Time.timeScale = 1;
		}
		else
		{
			// The close-up keeps the camera on the blood for 1.25 s, with the blade hidden, before
			// Disableit runs.
			Knifeobj.SetActive (false);
			Invoke ("Disableit", 1.25f);
		}
		int Total;
		// Adds one to the kill tally stored in PlayerPrefs under Upgradepage.Totalsilentkills on
		// each kill.
		Total= PlayerPrefs.GetInt(Upgradepage.Totalsilentkills);
		Total=Total+1;
		PlayerPrefs.SetInt(Upgradepage.Totalsilentkills,Total);
	}
	void Disableit()
	{
		Enablebombset.Mee.Isthorwn=false;
		Knifeobj.SetActive (false);
		Bloodeffect.SetActive (false);
		this.gameObject.SetActive (false);
		if(Player.Mee && Player.Mee.Maincam && Showforthis)
		{
			
			UIcontrol.Mee.Enablecontrols();
			Player.Mee.Maincam.SetActive(true);
			Cameraobj.SetActive (false);
		}
		// Each knife that reaches Disableit adds 100 to Extrabonus.
		UIcontrol.Extrabonus=UIcontrol.Extrabonus+100;
	}
	void OnDisable()
	{
		transform.localPosition = Pos;
		Knifeobj.SetActive (false);
		// Time is back to normal speed even if the knife goes off during slow motion.
		Time.timeScale = 1;
	}       
} 
