using UnityEngine;
using System.Collections;

/// <summary>
/// The assault gun. It answers UIcontrol's Gunfire and Zoom messages as Sniper does for the sniper
/// gun, from the statics the upgrade screen sets: damage from Powervalue, a magazine of
/// Magazinesvalue shots, the scope's field of view from Scopevalue, the silencer from Silencevalue.
/// </summary>
public class Weaponscript : MonoBehaviour {

	public static float Powervalue;
	public static float Magazinesvalue;
	public static float Scopevalue;
	public static float Silencevalue;

	public float Firerate=0.1f;
	public float Range=1000f;
	public float Reloadtime=1f;
	public AudioClip Firesound;
	public AudioClip Reloadsound;
	public GameObject Fireeffect;

	int Damage;
	int Bulletspermag;
	int Bulletsleft;
	float Nextfiretime;
	bool Isreloading;
	bool Inscope;
	GameObject Maincamera;
	RaycastHit hit;

	void OnEnable()
	{
		// The statics are read each time the gun is taken out, as Sniper reads its own.
		Damage=(int)Powervalue;
		Bulletspermag=(int)Magazinesvalue;
		UIcontrol.Issilentfire=Silencevalue==1;
		// Taking the gun out again (after a swap or a reload) leaves the scope; UIcontrol sends
		// Zoom again when the zoom is still on.
		if(Inscope)
		{
			Zoom();
		}
	}

	void OnDisable()
	{
		// Deactivation stops the reload coroutine; the next Gunfire starts it again.
		Isreloading=false;
	}

	void Start()
	{
		Maincamera=GameObject.FindWithTag("Cameraweapon");
		Bulletsleft=Bulletspermag;
		if(Fireeffect)
		{
			Fireeffect.SetActive(false);
		}
	}

	void Update()
	{
		UIcontrol.Mee.Noofbullets.text=Bulletspermag+"/"+Bulletsleft;
	}

	/// <summary>
	/// Sent every frame while Fire is held, so a shot leaves only every Firerate seconds. The shot
	/// that empties the magazine starts the reload.
	/// </summary>
	public void Gunfire()
	{
		if(Isreloading || Time.time<Nextfiretime)
		{
			return;
		}
		if(Bulletsleft<=0)
		{
			StartCoroutine(Reload());
			return;
		}
		Nextfiretime=Time.time+Firerate;
		Fireonebullet();
		if(Bulletsleft<=0)
		{
			StartCoroutine(Reload());
		}
	}

	public void Zoom()
	{
		Inscope=!Inscope;
		// The scope narrows the view to Scopevalue degrees; the hip view is 40, as Sniper's.
		if(Inscope)
		{
			Maincamera.GetComponent<Camera>().fieldOfView=Scopevalue;
		}
		else
		{
			Maincamera.GetComponent<Camera>().fieldOfView=40f;
		}
		if(UIcontrol.Mee.Crosshairimage)
		{
			UIcontrol.Mee.Crosshairimage.SetActive(Inscope);
		}
	}

	void Fireonebullet()
	{
		if(Fireeffect && !Inscope)
		{
			Fireeffect.SetActive(true);
			Invoke("Disablefireeffect",0.1f);
		}
		// The ray leaves from the parent along its forward, as Sniper's does, and passes through
		// layers 11 and 14.
		int Layermask=~(1 << 11 | 1 << 14);
		if(Physics.Raycast(transform.parent.position,transform.parent.forward,out hit,Range,Layermask))
		{
			if(hit.transform.tag=="Enemy" || hit.transform.tag=="AIcharacter")
			{
				UIcontrol.Mee.Finalhit="Enemy";
				hit.transform.root.SendMessageUpwards("Checkhealth",Damage,SendMessageOptions.DontRequireReceiver);
				UIcontrol.Mee.Enemyname=""+hit.transform.root.name;
			}
			if(hit.transform.tag=="Enemyhead")
			{
				UIcontrol.Mee.Finalhit="Enemy";
				hit.transform.root.SendMessageUpwards("Headshot",Damage,SendMessageOptions.DontRequireReceiver);
				UIcontrol.Mee.Enemyname=""+hit.transform.root.name;
			}
		}
		if(GetComponent<AudioSource>() && !Pausescreen.Ismute)
		{
			GetComponent<AudioSource>().PlayOneShot(Firesound);
		}
		Bulletsleft--;
	}

	void Disablefireeffect()
	{
		Fireeffect.SetActive(false);
	}

	/// <summary>
	/// Blocks the controls, refills the magazine after Reloadtime and hands the reload animation
	/// to Player.Reload, as Sniper does.
	/// </summary>
	IEnumerator Reload()
	{
		Isreloading=true;
		UIcontrol.Mee.Isreloading=true;
		if(GetComponent<AudioSource>() && !Pausescreen.Ismute)
		{
			GetComponent<AudioSource>().PlayOneShot(Reloadsound);
		}
		yield return new WaitForSeconds(Reloadtime);
		Bulletsleft=Bulletspermag;
		Isreloading=false;
		Player.Mee.Reload();
	}
}
