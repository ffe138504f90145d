/*
 * Drives an AI gunner. Shootnow or Shoothostagesnow starts a coroutine that restarts itself. Each
 * pass raycasts from Shootpostion, plays the shoot animation and muzzle flash, and applies the
 * hit, while timed Shootmessage calls send Gunpos from the bullet effect's barrel object. The
 * player path damages the player through Checkhealth and moves one pooled impact effect per
 * surface tag to the hit point. The hostage path aims at a HostageAI2 target and kills hostages it
 * hits. Stopshooting ends the coroutine chain, the flash and the message timers, and Start must
 * run first to build the pooled clones and find the barrel object.
 */
using UnityEngine;
using System.Collections;

public class AIshoot : MonoBehaviour {

	public float Timetoshoot = 0.25f;
	private Player _player;
	public float Damage;
	public LineRenderer laserShotLine;
	public Light laserShotLight;
	public float flashIntensity = 2f;
	public GameObject Bulletefftct;
	public GameObject Fireeffect;		
	public GameObject Shootpostion;
	private GameObject Raycastobj;
	private GameObject Playershootingobject;
		
		//Bullet hit afftect
		public GameObject Dirprefab;
		public GameObject Concreteprefab;
	public GameObject Metalprefab;
	public GameObject Untaggedpreab;
	public GameObject Woodprefab;
		private GameObject Dirtclone;
		private GameObject Concreteclone;
	private GameObject Metalclone;
	private GameObject Untaggedclone;
	private GameObject Woodclone;
	private RaycastHit hit;
	private int layerMaskval;
	private float Zvalue;
		void Start()
		{		
			Fireeffect.SetActive(false);		
			// 512 is 1 << 9, so the inverted mask excludes layer 9; shoot and shoothostages each
			// replace it with their own mask.
			layerMaskval = 512;
			layerMaskval = ~layerMaskval;
			if(Leveltarget.Mee.Issnipermode)
			{
				Zvalue = 2.0f;
			}else{
				Zvalue = 0f;
			}

			// Requires Bulletefftct to carry AIbulletdisable whose Standbullet has a child named
			// GunBarrelEnd; Shootmessage later sends to that child.
			Playershootingobject = Bulletefftct.GetComponent<AIbulletdisable>().Standbullet.transform.FindChild("GunBarrelEnd").gameObject;
			// One instance per surface is created up front and reused, so each new hit moves the
			// same effect instead of spawning another.
			Dirtclone = (GameObject) Instantiate(Dirprefab, Vector3.zero,Quaternion.identity);
			Concreteclone = (GameObject) Instantiate(Concreteprefab, Vector3.zero,Quaternion.identity);
			Metalclone = (GameObject) Instantiate(Metalprefab, Vector3.zero,Quaternion.identity);
			Woodclone = (GameObject) Instantiate(Woodprefab, Vector3.zero,Quaternion.identity);
			Untaggedclone = (GameObject) Instantiate(Untaggedpreab, Vector3.zero,Quaternion.identity);
		
		
			if(Player.Mee)
			
				_player = Player.Mee;
			
				
		}
		
	
		
		IEnumerator shoot()
		{	
			// Excluding layer 14 lets shots pass through the checker objects that DisableplayerAI
			// puts on that layer.
			layerMaskval = (1 << 14);
			layerMaskval = ~layerMaskval;
			// Needs _player from Start; aiming is redone on every pass so the ray follows the
			// player's Tagetshootai target.
			Shootpostion.transform.LookAt(_player.Tagetshootai.transform);
			if(Physics.Raycast(Shootpostion.transform.position,Shootpostion.transform.forward,out hit,Mathf.Infinity,layerMaskval)){
				this.BroadcastMessage("Shootanim");
			
			Effect();	
			// Damage applies only when the object tagged Player also has a Player component, and
			// Checkhealth receives Damage.
			if(hit.transform.tag == "Player"){
				if(hit.transform.gameObject.GetComponent<Player>())
				hit.transform.gameObject.SendMessageUpwards("Checkhealth",Damage, SendMessageOptions.DontRequireReceiver);
				}	

				if(hit.transform.name != "Player")
				{
					// Tags are compared exactly as written, so a surface with any other tag gets
					// no impact effect.
					if(hit.transform.tag == "wood"){
						Woodclone.SetActive(true); 
						Woodclone.transform.position = hit.point;
					
					}
					
					if(hit.transform.tag == "metal"){
						Metalclone.SetActive(true); 
						Metalclone.transform.position = hit.point;
					}
					
					if(hit.transform.tag == "Dirt"){
						Dirtclone.SetActive(true); 
						Dirtclone.transform.position = hit.point;
					}
					
					if(hit.transform.tag == "concrete"){
						Concreteclone.SetActive(true); 
						Concreteclone.transform.position = hit.point;
					}

					if(hit.transform.tag == "Untagged"){
						Untaggedclone.SetActive(true);
						Untaggedclone.transform.position = hit.point;
					}
				}
			}
			// Each pass waits Timetoshoot and then starts a fresh copy of itself; with the default
			// 0.25 that is about four rays per second until StopAllCoroutines.
			yield return new WaitForSeconds(Timetoshoot);
			StartCoroutine(shoot());
		}
		
		
		void Shootmessage()
		{
				Playershootingobject.SendMessageUpwards("Gunpos",SendMessageOptions.DontRequireReceiver);
		}
		
		public void Shootnow()
		{
			// Barrel messages run every 0.1 s through 0.9 s, then once per second from 1.0 s,
			// until Stopshooting cancels them.
			StartCoroutine(shoot());
			Bulletefftct.SetActive(true);
			Invoke("Shootmessage",0.1f);
			Invoke("Shootmessage",0.2f);
			Invoke("Shootmessage",0.3f);
			Invoke("Shootmessage",0.4f);
			Invoke("Shootmessage",0.5f);
			Invoke("Shootmessage",0.6f);
			Invoke("Shootmessage",0.7f);
			Invoke("Shootmessage",0.8f);
			Invoke("Shootmessage",0.9f);
			InvokeRepeating("Shootmessage",1.0f,1.0f);
		}
		
		public void Shoothostagesnow()
		{
			StartCoroutine(shoothostages());
			Bulletefftct.SetActive(true);
			Invoke("Shootmessage",0.1f);
			Invoke("Shootmessage",0.2f);
			Invoke("Shootmessage",0.3f);
			Invoke("Shootmessage",0.4f);
			Invoke("Shootmessage",0.5f);
			Invoke("Shootmessage",0.6f);
			Invoke("Shootmessage",0.7f);
			Invoke("Shootmessage",0.8f);
			Invoke("Shootmessage",0.9f);
			InvokeRepeating("Shootmessage",1.0f,1.0f);
		}
		
		public void Stopshooting()
		{
			if(Bulletefftct.activeSelf){
				Bulletefftct.SetActive(false);
			}
			// Ends whichever of shoot or shoothostages is restarting itself.
			StopAllCoroutines();
			Disableit();
			CancelInvoke("Shootmessage");
		}
		
		void Effect()
		{			
			Fireeffect.SetActive(true);
			// The flash stays on for 0.25 s per shot, so at the default Timetoshoot each shot
			// turns it on again as the previous timer ends.
			Invoke("Disableit",0.25f);
		}
		
		public void Setpos()
		{
			
		}
		
		void Disableit()
		{
				Fireeffect.SetActive(false);
		}
		
		void Disablebulletfunc()
		{
			Bulletefftct.SetActive(false);
		}
	
		
		IEnumerator shoothostages()
		{	
			// Adds layer 9 to the excluded layers: 16384 + 512 = 16896, then inverted.
			layerMaskval = (1 << 14)+(1 << 9);
			layerMaskval = ~layerMaskval;
			// Every pass, the first included, waits 1.5 s before firing, so the hostage cadence is
			// 1.5 s plus Timetoshoot.
			yield return new WaitForSeconds(1.5f);
			if(this.GetComponent<HostageAI>()){
			}
			
			if(this.GetComponent<HostageAI2>()){
				Shootpostion.transform.LookAt(this.GetComponent<HostageAI2>().Aimpos.transform);
			}
			
			if(Physics.Raycast(Shootpostion.transform.position,Shootpostion.transform.forward,out hit,Mathf.Infinity,layerMaskval)){
				this.BroadcastMessage("Shootanim");
			
			Effect();	
			// The root's tag is checked, so a hit on any child collider of the hostage counts.
			if(hit.transform.root.tag == "Hostage"){
				hit.transform.root.SendMessageUpwards("Death",SendMessageOptions.DontRequireReceiver);	
				// 1.5 s later HostageAI2 returns to its standing pose and Stopshooting ends the
				// chain.
				Invoke("Hostagedied",1.5f);
				}	
			}
			yield return new WaitForSeconds(Timetoshoot);
			StartCoroutine(shoothostages());
		}
		
		void Hostagedied()
		{
			if(this.GetComponent<HostageAI2>()){
					this.GetComponent<HostageAI2>().Standpose();
					Stopshooting();
				}
		}
}
