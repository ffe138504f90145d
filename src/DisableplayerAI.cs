/*
 * Manages an enemy's on-screen markers and its death. Start spawns a health bar plus bomb and
 * knife target icons, and one second later caches the Player and UIcontrol singletons. Each
 * LateUpdateMe call projects the enemy through the player's active camera onto the UI camera to
 * place those markers. It also shows or hides the icons by distance and a short backward ray, and
 * switches the melee prompt near the player. On death, Disableplayer counts the kill once, may
 * complete the level, spawns more enemies, removes icons and checkers, and schedules removal of
 * the enemy and its health bar.
 */
using UnityEngine;

public class DisableplayerAI : MonoBehaviour {

	public float Timetodisable = 5.0f;
	private float Distancebetween,distancebetweenplayer;
	public bool 	Isdestroyed;
	public GameObject Bloodimage;
	private GameObject Playeranimobj;
	private Vector3 Bloodpos;
	private bool Completenow ;
	
	public GameObject Healthbarprefab,Bombtargetprefab,Knifetargetprefab;
	[HideInInspector]
	public GameObject Healthbar,Bombicon,Knifeicon,Headshottext;
	[HideInInspector]
	public TextMesh AIplayername;
	private Player _player;
	private UIcontrol _UIcontrol;
	private Vector3 setpos;
	private Vector3 newpos,pos;
	
	private Camera Cameraweaponcam;
	
	private float distance;
	
	private RaycastHit hit;
	
	private string[] Missionpointnames = new string[]{"Extractionpoint","Bombdiffuse","Bombplace"};
	// Use this for initialization
	void Start () {
		
		Healthbar = (GameObject) Instantiate(Healthbarprefab,transform.position,Quaternion.identity);
		Bombicon = (GameObject) Instantiate(Bombtargetprefab,transform.position,Quaternion.identity);
		Knifeicon = (GameObject) Instantiate(Knifetargetprefab,transform.position,Quaternion.identity);
			
		Bombicon.SetActive(false);
		Knifeicon.SetActive(false);
		
			Headshottext  =  Healthbar.transform.FindChild("Headshottext").gameObject;
			
			// Fades and shrinks the headshot text almost at once, so it starts invisible at 0.15
			// scale.
			iTween.FadeTo(Headshottext.gameObject, iTween.Hash("a",0,"time",0.01));
			iTween.ScaleTo(Headshottext.gameObject,iTween.Hash("x",0.15,"y",0.15,"time",0.01));
			// AIshoot's raycasts exclude layer 14, so enemy shots pass through these two checker
			// objects.
			Checkcanmoveobj.layer = Enemycheckerobj.layer = 14;
			
			// Because of the one-second delay, _player and _UIcontrol stay null at first and
			// LateUpdateMe returns early meanwhile.
			Invoke("CreatePlayerInstance",1.0f);
			
	}
	public GameObject Checkcanmoveobj,Enemycheckerobj;
	void CreatePlayerInstance()
	{
		
			if(Player.Mee)
				_player = Player.Mee;
		if(UIcontrol.Mee)
			_UIcontrol = UIcontrol.Mee;
	}
	
	void OnEnable()
	{
		// Only health bar prefabs whose name contains Text show the enemy's name; the 2 s delay in
		// Assignitsname lets Start create Healthbar first.
		if(Healthbarprefab.name.Contains("Text")){
			Assignitsname();	
		}
		}
		
		public void Assignitsname()
		{
			Invoke("Nownameit",2.0f);
		}
		
		void Nownameit()
		{
			
		// Writes this GameObject's name into the health bar child named Text.
		Healthbar.transform.FindChild("Text").GetComponent<TextMesh>().text = name;

		}
	
	public void Disableplayer()
	{
		
		// The guard keeps the saved kill total from rising more than once per enemy, but the
		// timers below are scheduled on every call.
		if(!Isdestroyed){
			Isdestroyed = true;
			int k = PlayerPrefs.GetInt(Upgradepage.Totalkills);
			k = k+1;
			PlayerPrefs.SetInt(Upgradepage.Totalkills,k);
		}
		
		Invoke("Destroyenemy",Timetodisable);
		

		// Completion is skipped while the helicopter enemy is named as an objective in Missionpointnames, and
		// cancelling Destroyenemy keeps this enemy in the scene.
		if(Leveltarget.Mee.Enemieskilled == Leveltarget.Mee.Noofenemiestokill || GetComponent<MoveAI>().Isfinishedlevel){
		// Without a Finishinganim instance the level completes here; with one, only Settoshow
		// equal to 1 leads to the delayed final animation.
		if(!Finishinganim.Mee){
			if(Leveltarget.Mee.Helicopterenemy == null){
				_UIcontrol.Showlevelcompleted();
			}else if(Leveltarget.Mee.Helicopterenemy){
				Completenow = true;
				for(int i = 0; i < Missionpointnames.Length ; i++){
						if(Missionpointnames[i] == Leveltarget.Mee.Helicopterenemy.name){
						Completenow = false;
						}
				}
				if(Completenow){
					_UIcontrol.Showlevelcompleted();
					print("In not null");
				}
			}
			CancelInvoke("Destroyenemy");
		}else if(Finishinganim.Mee.Settoshow == 1){
			
			// Controls are locked at once and the final animation follows 4.5 s later;
			// Timetodisable is reset to 5 s for the Donow timer below.
			_UIcontrol.Iscontrol = true;
			_UIcontrol.Disablecontrols();
			Timetodisable = 5.0f;
			Invoke("Shownanim",4.5f);
			print("Level cleared");
		}
		}
		if(Leveltarget.Mee){
			Leveltarget.Mee.Createenemies();
		}
		// The health bar and headshot text go after Timetodisable, while the icons are removed at
		// once.
		Invoke("Donow",Timetodisable);
		if(Bombicon)
		Destroy(Bombicon);
		
		if(Knifeicon)
			Destroy(Knifeicon);
		
		if(Checkcanmoveobj){
			Vector3 moveposcheck  = Checkcanmoveobj.transform.position;
			// The move checker stays in the scene but is lifted to world height 200 rather than
			// destroyed.
			moveposcheck.y = 200.0f;
			Checkcanmoveobj.transform.position = moveposcheck;
		}
		if(Enemycheckerobj){
			Destroy(Enemycheckerobj);
		}
		
		if(_UIcontrol){
		_UIcontrol.Checkkilledenemies();
		}
	}
	
	void Shownanim()
	{
		// Isshown stops the final animation from starting twice when several enemies schedule it.
		if(!Finishinganim.Mee.Isshown){
		Finishinganim.Mee.Showfinalanim();	
		_UIcontrol.Disablecontrols();
		}
	}
	
	void Destroyenemy()
	{
		Destroy(gameObject);
	}
	
	void Donow()
	{
		Destroy(Healthbar);
		Destroy(Headshottext);
	}
	public void LateUpdateMe()
	{
		// Returns until CreatePlayerInstance has cached the player, one second after Start.
		if(_player == null)
			return ;
		
		   pos = transform.position;
		
		if(Healthbar != null)
		{			
			
			if(!_player.Fpssetup.activeSelf){
						// Screen point from the player camera is carried onto the UI camera; the
						// bar sits 1.5 units up, less the enemy's signed x tilt in degrees.
						newpos = WorldToNormalizedViewportPoint(_player.Maincam.GetComponent<Camera>(),new Vector3(pos.x,pos.y+1.5f - ((transform.eulerAngles.x + 180) % 360 - 180),pos.z));
						setpos = NormalizedViewportToWorldPoint(_UIcontrol.Cam,newpos);				
			}else{
				// Same placement through the weapon camera; for example an x angle of 350 maps to
				// a signed -10, lifting the bar to 11.5 units.
				newpos = WorldToNormalizedViewportPoint(_player.Cameraweapon.GetComponent<Camera>(),new Vector3(pos.x,pos.y+1.5f- ((transform.eulerAngles.x + 180) % 360 - 180),pos.z));
				setpos = NormalizedViewportToWorldPoint(_UIcontrol.Cam,newpos);			
			}
				Healthbar.transform.position = new Vector3(setpos.x,setpos.y,setpos.z);
				
		}
		
		if(Bombicon != null)
		{
			// In FPS mode the icon is placed from the weapon camera, as the health bar is.
			if(!_player.Fpssetup.activeSelf){
				newpos = WorldToNormalizedViewportPoint(_player.Maincam.GetComponent<Camera>(),new Vector3(pos.x,pos.y,pos.z));
				setpos = NormalizedViewportToWorldPoint(_UIcontrol.Cam,newpos);
			}else{
				newpos = WorldToNormalizedViewportPoint(_player.Cameraweapon.GetComponent<Camera>(),new Vector3(pos.x,pos.y,pos.z));
				setpos = NormalizedViewportToWorldPoint(_UIcontrol.Cam,newpos);
			}
				// Icons are pinned at z -100 in UI space instead of using the projected depth.
				Bombicon.transform.position = new Vector3(setpos.x,setpos.y,-100.0f);	
				if(Bombicon.GetComponent<Checktargetposition>()){
				Bombicon.GetComponent<Checktargetposition>().Targetpos = transform.position;	
				}
				Distancebetween = Vector3.Distance(transform.position,_player.transform.position);							
				// Beyond 20 units the icon and its collider are off; within range it shows unless
				// a 5-unit ray behind the enemy, ignoring layer 9, hits something.
				if(Distancebetween > 20.0f){
					Bombicon.GetComponent<SpriteRenderer>().enabled = false;
					Bombicon.transform.GetComponent<Collider>().enabled = false;
				}else{
					
					int layerMaskval = (1 << 9) ;
					layerMaskval = ~layerMaskval;
					if(Physics.Raycast(transform.position,-transform.forward,out hit,5.0f,layerMaskval)){
					
					if(hit.transform != null){
						Bombicon.GetComponent<SpriteRenderer>().enabled = false;
						Bombicon.transform.GetComponent<Collider>().enabled = false;
					}else{
					Bombicon.GetComponent<SpriteRenderer>().enabled = true;
					Bombicon.transform.GetComponent<Collider>().enabled = true;
					}
					}else{
						Bombicon.GetComponent<SpriteRenderer>().enabled = true;
						Bombicon.transform.GetComponent<Collider>().enabled = true;
					}
				}
		}
		
		
		
		if(Knifeicon != null)
		{
			if(!_player.Fpssetup.activeSelf){
				newpos = WorldToNormalizedViewportPoint(_player.Maincam.GetComponent<Camera>(),new Vector3(pos.x,pos.y,pos.z));
				setpos = NormalizedViewportToWorldPoint(_UIcontrol.Cam,newpos);
			}else{
				newpos = WorldToNormalizedViewportPoint(_player.Cameraweapon.GetComponent<Camera>(),new Vector3(pos.x,pos.y,pos.z));
				setpos = NormalizedViewportToWorldPoint(_UIcontrol.Cam,newpos);
			}
				Knifeicon.transform.position = new Vector3(setpos.x,setpos.y,-100.0f);
				if(Knifeicon.GetComponent<Checktargetposition>()){
				Knifeicon.GetComponent<Checktargetposition>().Targetpos = transform.position;	
					// Unlike the bomb icon, the knife icon also gets this enemy as Targetobj.
					Knifeicon.GetComponent<Checktargetposition>().Targetobj = gameObject;
				}	
					Distancebetween = Vector3.Distance(transform.position,_player.transform.position);							
				if(Distancebetween > 20.0f){
					Knifeicon.GetComponent<SpriteRenderer>().enabled = false;
					Knifeicon.transform.GetComponent<Collider>().enabled = false;
				}else{
						int layerMaskval = (1 << 9) ;
						layerMaskval = ~layerMaskval;
					
					if(Physics.Raycast(transform.position,-transform.forward,out hit,5.0f,layerMaskval)){
					 	
						if(hit.transform != null){
							Knifeicon.GetComponent<SpriteRenderer>().enabled = false;
							Knifeicon.transform.GetComponent<Collider>().enabled = false;
						}else{
						Knifeicon.GetComponent<SpriteRenderer>().enabled = true;
						Knifeicon.transform.GetComponent<Collider>().enabled = true;
						}
					}else{
						Knifeicon.GetComponent<SpriteRenderer>().enabled = true;
						Knifeicon.transform.GetComponent<Collider>().enabled = true;
					}
				}
		}
		
		
		distancebetweenplayer = Vector3.Distance(transform.position,_player.transform.position);
		// Within 5 units of a living enemy the melee logic runs only while no attack is under way,
		// since the switch handles only the false case.
		if(distancebetweenplayer <= 5 && !Isdestroyed){			
			switch(MoveAI.Isattacking)
			{
			case false :
				// Besides being unseen both globally and by this enemy, knife and bomb modes must
				// be off and no bomb thrown.
				if(!MoveAI.Isenemyseen ){				
				if(_UIcontrol.Isknifes == false &&  _UIcontrol.Isbombs == false && !Isdestroyed && !Enablebombset.Mee.Isthorwn)
				{
					if(!GetComponent<MoveAI>().Isseen){
					int layerMaskval = (1 << 9) ;
					layerMaskval = ~layerMaskval;
					
					// A hit within 2 units behind the enemy hides the melee setup; with no hit, or
					// while Level2help exists, the player checks its enemies instead.
					if(Physics.Raycast(transform.position,-transform.forward,out hit,2.0f,layerMaskval) && !Level2help.Mee){
					 	
						if(hit.transform != null){
							_UIcontrol.Meleesetup.SetActive (false);
						}
					}else{
							Checkenemies();
					}
				}
				}
				}
				break;
			}
				
		}else{						
			if(_UIcontrol.Meleesetup.activeSelf){
				
				// Out of range or dead, only the enemy set as the current melee opponent may hide
				// the prompt.
				if(Opponentmelee.Meleeopponent == gameObject)
				{
					_UIcontrol.Meleesetup.SetActive (false);
				}
			}
		}
	}
	
	void Checkenemies()
	{
					_player.Checkenemies();					
	}
		/// <summary>
		/// Turns the viewport depth, a distance along the view, into a -1 to 1 normalized depth: in
		/// perspective the near plane gives -1 and the far plane 1, nonlinearly between;
		/// orthographic maps linearly.
		/// </summary>
		public Vector3 WorldToNormalizedViewportPoint(Camera camera, Vector3 point)
		{
			point = camera.WorldToViewportPoint(point);
			
			if (camera.orthographic) {
				point.z = 2 * (point.z - camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane) - 1;
			} else {
				point.z = (camera.farClipPlane + camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane) + 1 / point.z * (-2 * camera.farClipPlane * camera.nearClipPlane / (camera.farClipPlane - camera.nearClipPlane));
			}
			
			return point;
		}
		
		/// <summary>
		/// Inverse of WorldToNormalizedViewportPoint using this camera's clip planes, so the point
		/// keeps its relative depth on the UI camera; for orthographic, -1 lands on the near plane
		/// and 1 on the far plane.
		/// </summary>
		public Vector3 NormalizedViewportToWorldPoint(Camera camera, Vector3 point)
		{
			if (camera.orthographic) {
				point.z = (point.z + 1) * (camera.farClipPlane - camera.nearClipPlane) * .5f + camera.nearClipPlane;
			} else {
				point.z = -2 * camera.farClipPlane * camera.nearClipPlane / (camera.farClipPlane - camera.nearClipPlane) / (point.z - (camera.farClipPlane + camera.nearClipPlane) / (camera.farClipPlane - camera.nearClipPlane));
			}
			
			return camera.ViewportToWorldPoint(point);
		}
	
}
