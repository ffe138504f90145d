/*
 * Drives the bullet camera. On enable it shows the selected weapon's gun and bullet, slows time to
 * a quarter and disables controls. After a delay it chases the moving bullet, pushing it along its
 * right axis and easing the camera toward an offset chosen by the distance to the enemy ahead. On
 * impact, Disablebullet calls Disablebulletnow to hide and freeze the bullet and play hit sounds,
 * and calls Disablethiscamer to turn this camera off.
 */
using UnityEngine;
using System.Collections;

public class Followbullet : MonoBehaviour {

	public GameObject Target;
	public GameObject Gun;
	public GameObject Currentgun;
	public GameObject Bulletobj;
	Vector3 Bulletpos;
	public bool Nowfollow;
	public bool Stopnow;
	/// <summary>
	/// Reassigned on each enable, so other scripts reach the currently active instance.
	/// </summary>
	public static Followbullet Mee;
	public GameObject[] Guns;
	public GameObject[] Finalbullets;

	public AudioClip Bulletairsound;
	public AudioClip Bullethitsound;
	public AudioClip Finalreload;

	RaycastHit hit;
	float dist;
	GameObject Enemyobject;
	float Speed=1;
	float Changevaluez=2;
	void OnEnable()
	{
		Mee = this;

		for(int i=0; i<Guns.Length;i++)
		{
		Guns[i].SetActive(false);
		}
		for(int i=0;i<Finalbullets.Length;i++)
		{
			Finalbullets[i].SetActive(false);

		}
		// Weaponmanager.Changedweaponnumber must be a valid index into both Guns and Finalbullets.
		Guns[Weaponmanager.Changedweaponnumber].SetActive(true);
		Finalbullets[Weaponmanager.Changedweaponnumber].SetActive(true);
		if(UIcontrol.Mee)
		{
			if(UIcontrol.Mee.Bloodlevellow.activeSelf)
			{
				UIcontrol.Mee.Bloodlevellow.SetActive(false);
			}
		}
		Gun.transform.localEulerAngles=Currentgun.transform.localEulerAngles;
		Time.timeScale=0.25f;

		// Invoke runs on scaled time, so at a 0.25 time scale this 0.5 s wait lasts about 2 s of
		// real time.
		Invoke("Makenow",0.5f);
		GetComponent<Camera>().farClipPlane=500;

		UIcontrol.Mee.Disablecontrols();
		Physics.IgnoreLayerCollision(8,14);

		if(transform.GetComponent<AudioSource>()&& !Pausescreen.Ismute)
		{
			GetComponent<AudioSource>().clip=Bulletairsound;
			transform.GetComponent<AudioSource>().Play();
		}
	}
	// Use this for initialization
	void Start () {
		
		
	}
	void FixedUpdate()
	{Finddistance();
		Bulletpos=Target.transform.localPosition;
		Bulletobj.transform.Rotate(0,1000*Time.deltaTime,0);
		if(Nowfollow)
		{
		// Camera offset bands are beyond 20 units, between 5 and 20, and under 5. A distance of
		// exactly 5 or 20 matches no band, so the camera holds still for that step.
		if(dist>20)
		{
		transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(Bulletpos.x-0.75f,Bulletpos.y+0.25f, Bulletpos.z+5.15f),Speed/3*Time.deltaTime);
		}
		else if(dist<20&&dist>5)
		{
			transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(Bulletpos.x+0.25f,Bulletpos.y, Bulletpos.z+5f),Speed/3*Time.deltaTime);
		}
		else if(dist<5)
		{
			transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(Bulletpos.x+0.5f,Bulletpos.y+0.5f, Bulletpos.z+2),Speed/3*Time.deltaTime);
		}
		}



			
		if(!Stopnow)
		{
		// The bullet's speed is Speed × 2 along its right axis: 2 units/s before Doublespeed and
		// 16 after it.
		Target.GetComponent<Rigidbody>().velocity= Target.transform.right*Speed*2;

		}
		transform.LookAt(Bulletobj.transform);
	}
	void Disableit()
	{
	Target.SetActive(false);
	}
	void Makenow()
	{
	Nowfollow=true;
	
		Invoke("Doublespeed",0.35f);

	}
	void Doublespeed()
	{
		Speed=8;
		Changevaluez=0;
	}
	public void Disablebulletnow()
	{

		Target.transform.FindChild("Bullet").transform.GetComponent<Renderer>().enabled=false;
		Target.transform.FindChild("Bullet").FindChild("Bulletobj").transform.GetComponent<Renderer>().enabled=false;
		Target.GetComponent<Rigidbody>().isKinematic=true;
	Stopnow= true;
		Invoke("Disableit",0.25f);
		// The hit and reload sounds play only after Disablebullet has recorded a target hit.
		if(transform.GetComponent<AudioSource>()&& !Pausescreen.Ismute && Disablebullet.Collisionobj!=null)
		{
			GetComponent<AudioSource>().clip=Bullethitsound;
			transform.GetComponent<AudioSource>().Play();
			Invoke("Finalsound",0.75f);
			UIcontrol.Mee.Showfinalsound();
		}
	}
	void Finalsound()
	{
		if(!Pausescreen.Ismute)
		{
			GetComponent<AudioSource>().clip=Finalreload;
			transform.GetComponent<AudioSource>().Play();
		}
	}
	public IEnumerator	Disablethiscamer(float sec)
	{
		yield return new	WaitForSeconds(sec);
		gameObject.SetActive(false);
	}


	void Changepos1()
	{

	}
	void Changepos2()
	{
	}
    /// <summary>
    /// Casts up to 1000 units along the bullet's right axis to measure its distance to the enemy
    /// ahead. The debug ray drawn here is only 100 units long.
    /// </summary>
    void Finddistance()
    {
    Debug.DrawRay(Target.transform.position, Target.transform.right*100,Color.red);
			if(Physics.Raycast(Target.transform.position, Target.transform.right, out hit,1000.0f))
			{
				if(hit.transform.root.tag=="Enemy")
				{
					Enemyobject=hit.transform.gameObject;
					// dist keeps its last value when the ray misses or hits something other than
					// an enemy. It starts at 0, which falls in the closest band.
					dist=Vector3.Distance(Target.transform.position, hit.transform.root.transform.position);
				}

			}
	}
}
