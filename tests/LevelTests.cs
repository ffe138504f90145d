// The level scene ("LEVEL" + the level number): mission start, aiming and shooting, enemies,
// winning and losing. The scene is built from the scripts the level holds, as loading it would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class LevelTests : Play
{
	/// <summary>The objects of a loaded level that the tests touch and read.</summary>
	protected class Level
	{
		public UIcontrol Ui;
		public GameObject Fire, Zoom, Dock, Swap, Okbtn, Missiontext, Crosshair, Bloodlow, Fpssetup, Weaponcam, Scopecam;
		public GameObject[] Scopes, Guns, Held, Spare;
		public Player Player;
		public Sniper Sniper;
		public Leveltarget Mission;
	}

	Level lv;

	public LevelTests ()
	{
		Pausescreen.Ismute = false;
		Opponentmelee.Meleeopponent = null;
		UIcontrol.Targetobjecttotrace = null;
		Disablebullet.Collisionobj = null;
		UnityEngine.Random.InitState (11);
		Checklevelstatus.Showgroup = "Level";
		Simulation.SceneLoader = name => {
			Loaded.Add (name);
			if (name.StartsWith ("LEVEL")) lv = Build ();
		};
	}

	// ---- What the Menu leaves, and the scene --------------------------------------------------

	/// <summary>The level chosen on the Menu, the guns equipped and upgraded there, the stock, and the
	/// mission data Premenu loaded; then the level scene loads as the Loading scene loads it.</summary>
	protected void Load (int level, float silencer = 0)
	{
		Levelselection.Selectedlevel = level;
		Levelselection.Selectedthemenumber = 1;
		Upgradepage.Selectedsnipergun = 8;
		Upgradepage.Selectedassaultgun = 2;
		Sniper.Powervalue = 40; Sniper.Magazinesvalue = 3; Sniper.Scopevalue = 20; Sniper.Silencevalue = silencer;
		Weaponscript.Powervalue = 10; Weaponscript.Magazinesvalue = 30; Weaponscript.Scopevalue = 30; Weaponscript.Silencevalue = 0;
		Player.Availableinitialhealth = 100;
		Player.Availablearmorhealth = 20;
		PlayerPrefs.SetInt (Upgradepage.Knifesavailable, 2);
		PlayerPrefs.SetInt (Upgradepage.Bombsavailable, 1);
		PlayerPrefs.SetInt (Upgradepage.Medikitavailable, 1);
		Leveltarget.xmlDoc = new System.Xml.XmlDocument ();
		Leveltarget.xmlDoc.LoadXml (((TextAsset)Resources.Load ("Levelsdata")).text);
		Application.LoadLevel ("LEVEL" + level);
		Simulation.Step ();
	}

	/// <summary>Loads the level and taps OK on the mission text once it pauses the game.</summary>
	protected void Begin (int level, float silencer = 0)
	{
		Load (level, silencer);
		Seconds (6);
		Press (lv.Okbtn);
	}

	static GameObject Root (string name, params Type[] scripts)
	{
		var go = new GameObject (name);
		go.SetActive (false);
		foreach (Type t in scripts) go.AddComponent (t);
		return go;
	}

	static GameObject Node (string name, GameObject parent, params Type[] scripts)
	{
		var go = new GameObject (name);
		go.transform.SetParent (parent.transform, false);
		foreach (Type t in scripts) go.AddComponent (t);
		return go;
	}

	static GameObject[] Row (string name, GameObject parent, int count)
	{
		return Enumerable.Range (0, count).Select (i => Node (name + i, parent)).ToArray ();
	}

	/// <summary>The level scene: the mission, the waypoints, the player with his guns and scope rig,
	/// the follow camera and the HUD with its touch controls, seen by the UI camera.</summary>
	protected static Level Build ()
	{
		var l = new Level ();
		GameObject world = Root ("World");
		GameObject waypoints = Node ("Waypoints", world, typeof (Checkwaypoints));
		Node ("Cube1", waypoints).transform.position = new Vector3 (3, 0, 24);
		Node ("Cube2", waypoints).transform.position = new Vector3 (-3, 0, 24);
		Node ("Ambience", world, typeof (Showlevels), typeof (AudioSource));

		GameObject mission = Root ("Leveltarget", typeof (Leveltarget));
		l.Mission = mission.GetComponent<Leveltarget> ();
		l.Mission.Helicopterenemy = null;

		GameObject man = Root ("Player", typeof (Player), typeof (CapsuleCollider), typeof (CharacterController), typeof (NavMeshAgent), typeof (Changeweapon));
		man.tag = "Player";
		man.layer = 11;
		l.Player = man.GetComponent<Player> ();
		l.Player.Tagetshootai = Node ("Tagetshootai", man);
		l.Player.Playersoundsobj = Node ("Playersounds", man, typeof (Playersounds), typeof (AudioSource));
		Changeweapon hands = man.GetComponent<Changeweapon> ();
		hands.Holdingweapons = l.Held = Row ("Held", Node ("Hands", man), 13);
		hands.Spareweapons = l.Spare = Row ("Spare", Node ("Back", man), 13);

		GameObject main = Root ("Main Camera", typeof (Camera), typeof (Camfollow));
		main.tag = "MainCamera";
		main.transform.position = new Vector3 (0.5f, 0.3f, -5f);
		l.Player.Maincam = main;

		// The scope rig: Camrotate turns the weapon camera, the scope camera zooms, the guns (by
		// number, assault 1 to 6, sniper 7 to 12) fire along the Guns object.
		l.Fpssetup = Root ("Fpssetup");
		l.Weaponcam = Node ("Weapon Camera", l.Fpssetup, typeof (Camera), typeof (Camrotate));
		l.Weaponcam.tag = "WeaponCamera";
		l.Scopecam = Node ("Cameraweapon", l.Weaponcam, typeof (Camera), typeof (Animator), typeof (Accuracy));
		l.Scopecam.tag = "Cameraweapon";
		l.Weaponcam.GetComponent<Camrotate> ().Camweapon = l.Scopecam;
		GameObject holder = Node ("Guns", l.Weaponcam, typeof (Weaponmanager));
		l.Guns = holder.GetComponent<Weaponmanager> ().Weapons = Row ("Gun", holder, 13);
		l.Sniper = (Sniper)l.Guns[8].AddComponent (typeof (Sniper));
		l.Guns[8].AddComponent<AudioSource> ();
		l.Guns[2].AddComponent (typeof (Weaponscript));
		l.Guns[2].AddComponent<AudioSource> ();
		l.Player.Fpssetup = l.Fpssetup;
		l.Player.Cameraweapon = l.Scopecam;

		GameObject ui = Root ("UIsetup", typeof (UIcontrol), typeof (AudioSource));
		l.Ui = ui.GetComponent<UIcontrol> ();
		GameObject uicam = Node ("UIcamera", ui, typeof (Camera));
		uicam.GetComponent<Camera> ().orthographic = true;
		uicam.transform.position = new Vector3 (0, 0, -150);
		l.Ui.Cam = uicam.GetComponent<Camera> ();
		GameObject controls = Node ("Controls", ui);
		controls.transform.position = new Vector3 (0, 0, -100);
		l.Ui.UIcontrolsgrp = controls;
		l.Fire = Button ("Fire", new Vector3 (7, -3, -100), controls.transform);
		l.Zoom = Button ("Zoom", new Vector3 (-7, -3, -100), controls.transform);
		l.Dock = Button ("Dock", new Vector3 (4, -3, -100), controls.transform);
		l.Swap = Button ("Swap", new Vector3 (7, 0, -100), controls.transform);
		l.Missiontext = l.Ui.Initialtext = Node ("Initialtext", ui);
		l.Missiontext.transform.position = new Vector3 (0, 1.5f, -100);
		Node ("Text", l.Missiontext, typeof (TextMesh));
		l.Okbtn = Button ("Okbtn", new Vector3 (0, 0, -100), l.Missiontext.transform);
		l.Crosshair = l.Ui.Crosshairimage = Node ("Crosshair", ui, typeof (Checkscopes));
		l.Scopes = l.Crosshair.GetComponent<Checkscopes> ().Scopes = Row ("Scope", l.Crosshair, 13);
		l.Bloodlow = l.Ui.Bloodlevellow = Node ("Bloodlevellow", ui, typeof (SpriteRenderer));
		l.Ui.Pausesetup.SetActive (false);

		foreach (GameObject root in new[] { world, mission, man, main, l.Fpssetup, ui }) root.SetActive (true);
		return l;
	}

	/// <summary>An enemy standing at the position: body, head, gun, its bullet effect with tracers;
	/// under the parent (inactive) it is a prefab for the waves.</summary>
	protected static MoveAI Enemy (string name, Vector3 at, float health, float damage = 1, float speed = 8, bool ragdoll = false, GameObject parent = null)
	{
		GameObject e = parent ? Node (name, parent) : Root (name);
		e.tag = "Enemy";
		e.transform.position = at;
		foreach (Type t in new[] { typeof (NavMeshAgent), typeof (CapsuleCollider), typeof (AudioSource), typeof (MoveAI), typeof (DisableplayerAI), typeof (AIshoot) }) e.AddComponent (t);
		MoveAI ai = e.GetComponent<MoveAI> ();
		ai.Health = health;
		ai.Speed = speed;
		ai.Stayhere = true;
		ai.Alertsound = new[] { new AudioClip () };
		GameObject model = Node ("Model", e, typeof (Animator), typeof (BoxCollider), typeof (Rigidbody));
		model.transform.localPosition = new Vector3 (0, -0.88f, 0);
		ai.Playeranim = model.GetComponent<Animator> ();
		ai.Gunobject = Node ("Gun", e, typeof (BoxCollider));
		ai.Gunobject.transform.localPosition = new Vector3 (0.4f, -0.4f, 0.3f);
		ai.Gunobject.transform.localScale = Vector3.one * 0.2f;
		Node ("GunShootingStand", ai.Gunobject);
		GameObject head = Node ("Head", e, typeof (SphereCollider));
		head.tag = "Enemyhead";
		head.transform.localPosition = new Vector3 (0, 1.3f, 0);
		head.GetComponent<SphereCollider> ().radius = 0.25f;
		ai.Headobj = Node ("Headtop", head);
		if (ragdoll) {
			GameObject spine = Node ("Spine", e, typeof (BoxCollider), typeof (Rigidbody));
			spine.tag = "Enemy";
			spine.GetComponent<BoxCollider> ().size = Vector3.one * 0.5f;
			ai.Ragdollobjects = new[] { spine };
		}
		AIshoot gun = e.GetComponent<AIshoot> ();
		gun.Damage = damage;
		gun.Shootpostion = Node ("Shootpos", e);
		gun.Shootpostion.transform.localPosition = new Vector3 (0, 1.7f, 0);
		GameObject flash = Node ("Flash", e, typeof (PlayerShooting));
		GameObject effect = Node ("Bulleteffect", flash);
		effect.SetActive (false);
		foreach (Type t in new[] { typeof (bulleteffect), typeof (AIbulletdisable), typeof (AudioSource) }) effect.AddComponent (t);
		gun.Bulletefftct = effect;
		effect.GetComponent<bulleteffect> ().Bulletbouncesouds = new[] { new AudioClip () };
		effect.GetComponent<bulleteffect> ().Bulletobjs = Enumerable.Range (0, 5).Select (i => {
			GameObject tracer = Node ("Tracer" + i, effect);
			tracer.SetActive (false);
			foreach (Type t in new[] { typeof (Rigidbody), typeof (BoxCollider), typeof (Disablenewbullet) }) tracer.AddComponent (t);
			Node ("ingame bullet", tracer, typeof (MeshRenderer));
			return tracer;
		}).ToArray ();
		if (!parent) e.SetActive (true);
		return ai;
	}

	// ---- Touches on the HUD, through UIcontrol's own raycast from its camera ------------------

	static Vector3 On (GameObject button) { return UIcontrol.Mee.Cam.WorldToScreenPoint (button.transform.position); }

	static void Touch (Vector3 screen, TouchPhase phase, float dy = 0, int finger = 0)
	{
		Input.SetTouches (new Touch { fingerId = finger, position = screen, phase = phase, deltaPosition = new Vector2 (0, dy) });
		Simulation.Step ();
	}

	protected static void Press (GameObject button)
	{
		Touch (On (button), TouchPhase.Began);
		Touch (On (button), TouchPhase.Ended);
	}

	/// <summary>Holds Fire (a touch staying on it) until the condition or the frames run out.</summary>
	protected static void HoldFire (GameObject fire, Func<bool> until, int frames = 200)
	{
		Touch (On (fire), TouchPhase.Began);
		for (int i = 0; i < frames && !until (); i++) Touch (On (fire), TouchPhase.Stationary);
		Touch (On (fire), TouchPhase.Ended);
	}

	/// <summary>Dock into the scope view, then wait till firing is allowed there.</summary>
	protected void Scope ()
	{
		Press (lv.Dock);
		Seconds (2);
	}

	protected static void StepUntil (Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Simulation.FrameTime && !done (); i++) Simulation.Step ();
		Assert.True (done (), "timed out");
	}

	// ---- Jobs ---------------------------------------------------------------------------------

	[Fact]
	public void LevelStartShowsTheMissionPausesOnItsTextAndEquipsTheSavedGuns ()
	{
		Load (1);
		Simulation.Step (2);
		Assert.Equal ("3/3", lv.Ui.Noofbullets.text);
		Assert.Equal ("/ 0", lv.Ui.Noofenemieskilled.text);
		Assert.Equal ("3", lv.Ui.Totalenemies.text);
		Assert.Equal ("2", lv.Ui.Availableknifes.text);
		Assert.Equal (new[] { 8 }, Enumerable.Range (0, 13).Where (i => lv.Guns[i].activeSelf));
		Assert.Equal (new[] { 2 }, Enumerable.Range (0, 13).Where (i => lv.Held[i].activeSelf));
		Assert.Equal (new[] { 8 }, Enumerable.Range (0, 13).Where (i => lv.Spare[i].activeSelf));
		Assert.False (lv.Fpssetup.activeSelf);
		Seconds (1.5f);
		Assert.Equal ("01:59", lv.Ui.Timertext.text);
		Assert.True (lv.Missiontext.activeSelf);
		Assert.Equal ("Eliminate the target before he leaves.", lv.Missiontext.transform.Find ("Text").GetComponent<TextMesh> ().text);
		Seconds (4.5f);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (lv.Okbtn.activeInHierarchy);
		string paused = lv.Ui.Timertext.text;
		Assert.Equal ("01:55", paused);
		Seconds (3);
		Assert.Equal (paused, lv.Ui.Timertext.text);
		Press (lv.Okbtn);
		Assert.False (lv.Missiontext.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Seconds (1);
		Assert.Equal ("01:54", lv.Ui.Timertext.text);
		NoScriptErrors ();
	}

	/// <summary>The sniper gun in the scope: a body hit takes the gun's damage off the health bar, a
	/// drag up to the head and a shot there is a headshot; the empty magazine clicks and reloads.</summary>
	[Fact]
	public void ScopeZoomAndFireHitBodyAndHeadEmptyTheMagazineReloadAndSwapGuns ()
	{
		Begin (1);
		MoveAI guard = Enemy ("Guard", new Vector3 (0, 0, 25), health: 100, speed: 0);
		Scope ();
		Assert.True (lv.Fpssetup.activeSelf);
		Assert.False (lv.Player.Maincam.activeSelf);
		Press (lv.Zoom);
		Seconds (0.8f);
		Assert.Equal (new[] { 8 }, Enumerable.Range (0, 13).Where (i => lv.Scopes[i].activeInHierarchy));
		Assert.Equal (20f, lv.Scopecam.GetComponent<Camera> ().fieldOfView);
		Assert.True (lv.Scopecam.GetComponent<Animator> ().enabled);
		Assert.Equal (0.5f, lv.Scopecam.GetComponent<Animator> ().speed);

		Press (lv.Fire);
		Assert.Equal (0.6f, guard.GetComponent<DisableplayerAI> ().Healthbar.transform.localScale.x, 3);
		Assert.Equal ("3/2", lv.Ui.Noofbullets.text);

		// A drag aims up at the head (Camrotate), then Fire.
		Vector3 aside = new Vector3 (100, 360, 0);
		Touch (aside, TouchPhase.Began, 0, 1);
		Touch (aside, TouchPhase.Moved, 25, 1);
		for (int i = 0; i < 50; i++) Touch (aside, TouchPhase.Stationary, 0, 1);
		Touch (aside, TouchPhase.Ended, 0, 1);
		Press (lv.Fire);
		Assert.Equal ("Headshot", lv.Ui.Headshottextobj.GetComponent<TextMesh> ().text);
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Totalheadshots));
		Assert.Equal ("/ 1", lv.Ui.Noofenemieskilled.text);
		Assert.Equal ("3/1", lv.Ui.Noofbullets.text);

		// The last round: the empty click, then the reload refills the magazine.
		Seconds (0.2f);
		Press (lv.Fire);
		Assert.Equal ("3/0", lv.Ui.Noofbullets.text);
		Seconds (0.3f);
		Assert.Contains (UnityEngine.Object.FindObjectsOfType<AudioSource> (), a => a.clip == lv.Sniper.soundEmpty && a.isPlaying);
		Seconds (1);
		Assert.Equal ("3/3", lv.Ui.Noofbullets.text);
		// The reload animation holds till Idle at 1.7 s.
		Seconds (0.6f);
		Assert.Equal (1, lv.Player.Playeranim.GetInteger ("Animcount"));

		Seconds (2.4f);
		Press (lv.Swap);
		Assert.Equal (new[] { 2 }, Enumerable.Range (0, 13).Where (i => lv.Guns[i].activeSelf));
		Simulation.Step ();
		Assert.Equal ("30/30", lv.Ui.Noofbullets.text);
		NoScriptErrors ();
	}

	/// <summary>A scope of 25: a drag turns by the zoom's share, Zoom again tweens the gun back to the
	/// hip, and a gun swapped away in its reload wait (Zoom just before the last shot lets Swap
	/// through) reloads once it is back.</summary>
	[Fact]
	public void ScopeTurnsByItsZoomZoomOutReturnsTheGunAndASwapInTheReloadWaitStillReloads ()
	{
		Begin (1);
		Sniper.Scopevalue = 25;
		Vector3 hip = new Vector3 (0.3f, -0.3f, 0.5f);
		lv.Sniper.hipPosition = lv.Sniper.transform.localPosition = hip;
		lv.Sniper.aimPosition = new Vector3 (0, -0.2f, 0.4f);
		Scope ();
		Press (lv.Zoom);
		Seconds (0.8f);
		Assert.Equal (25f, lv.Scopecam.GetComponent<Camera> ().fieldOfView);
		Vector3 aside = new Vector3 (100, 360, 0);
		Touch (aside, TouchPhase.Began, 0, 1);
		Touch (aside, TouchPhase.Moved, 10, 1);
		for (int i = 0; i < 50; i++) Touch (aside, TouchPhase.Stationary, 0, 1);
		Touch (aside, TouchPhase.Ended, 0, 1);
		// 10 px up at 25 degrees: 10 * 25 / 200 = 1.25 degrees, times 1.185 for the wide screen.
		Assert.Equal (360f - 1.48f, lv.Weaponcam.transform.eulerAngles.x, 1);

		Press (lv.Zoom);
		Seconds (0.5f);
		Assert.Equal (0f, Vector3.Distance (hip, lv.Sniper.transform.localPosition), 4);

		Press (lv.Fire);
		Seconds (0.3f);
		Press (lv.Fire);
		Seconds (0.3f);
		Press (lv.Zoom);
		Press (lv.Fire);
		Assert.Equal ("3/0", lv.Ui.Noofbullets.text);
		Seconds (0.1f);
		Press (lv.Swap);
		Seconds (1.5f);
		Press (lv.Swap);
		Seconds (2);
		Assert.Equal ("3/3", lv.Ui.Noofbullets.text);
		NoScriptErrors ();
	}

	static void Fingers (params Touch[] touches)
	{
		Input.SetTouches (touches);
		Simulation.Step ();
	}

	/// <summary>In the third-person view a drag orbits the follow camera by the dragging finger alone:
	/// a second finger put down meanwhile neither adds to the turn nor takes it over.</summary>
	[Fact]
	public void TheFollowCameraOrbitsByTheDraggingFingerOnly ()
	{
		Begin (1);
		Vector3 a = new Vector3 (100, 360, 0), b = new Vector3 (300, 500, 0);
		Fingers (new Touch { fingerId = 0, position = a, phase = TouchPhase.Began });
		for (int i = 0; i < 33; i++)
			Fingers (new Touch { fingerId = 0, position = a, phase = i < 3 ? TouchPhase.Moved : TouchPhase.Stationary, deltaPosition = new Vector2 (i < 3 ? 5 : 0, 0) },
				new Touch { fingerId = 1, position = b, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
		Fingers (new Touch { fingerId = 0, position = a, phase = TouchPhase.Ended }, new Touch { fingerId = 1, position = b, phase = TouchPhase.Ended });
		// Three 5 px steps at distance 5: 3 * 5 * 15 * 5 * 0.02 * 1.185 = 26.7 degrees of yaw.
		Assert.InRange (lv.Player.Maincam.transform.eulerAngles.y, 26f, 27.5f);
		NoScriptErrors ();
	}

	/// <summary>A wall between the player and the follow camera draws the camera toward it on the
	/// settling at the level start and keeps it in front of it while a drag orbits; once the view is
	/// clear the camera goes back to its distance of 5.</summary>
	[Fact]
	public void AWallPullsTheFollowCameraInFrontOfItTillTheViewIsClear ()
	{
		Load (1);
		var wall = new GameObject ("Wall") { layer = 8 };
		wall.AddComponent<BoxCollider> ().size = new Vector3 (4, 4, 0.2f);
		wall.transform.position = new Vector3 (0, 0, -3);
		Transform cam = lv.Player.Maincam.transform;
		Seconds (1.5f);
		// The settling after Idle moves it toward the wall, never past the player.
		Assert.InRange (cam.position.z, -3.5f, -2.9f);
		Seconds (4.5f);
		Press (lv.Okbtn);
		Vector3 aside = new Vector3 (100, 360, 0);
		Touch (aside, TouchPhase.Began);
		for (int i = 0; i < 30; i++) Touch (aside, TouchPhase.Stationary);
		Assert.InRange (cam.position.z, -3.1f, -2f);
		wall.SetActive (false);
		for (int i = 0; i < 30; i++) Touch (aside, TouchPhase.Stationary);
		Touch (aside, TouchPhase.Ended);
		Assert.Equal (new Vector3 (0.5f, 0.3f, -5).magnitude, Vector3.Distance (cam.position, lv.Player.transform.position), 2);
		NoScriptErrors ();
	}

	/// <summary>Level 4 (kill 6, a wave every 3 kills): the assault gun held on Fire at its rate kills
	/// three guards in a line, two shots each; the third kill brings a wave at the spawn points.</summary>
	[Fact]
	public void KillsCountOnTheHudAndTheSpawnIntervalBringsTheNextWave ()
	{
		Begin (4);
		Leveltarget mission = lv.Mission;
		GameObject points = Node ("Spawnpoints", GameObject.Find ("World"));
		Vector3[] at = { new Vector3 (6, 0, 25), new Vector3 (-6, 0, 25) };
		foreach (Vector3 p in at) Node ("Spawn", points).transform.position = p;
		GameObject prefabs = Root ("Prefabs");
		mission.Spawnpointscontainer = points;
		mission.Normalenemies = new[] { Enemy ("Player_1", Vector3.zero, 10, speed: 0, parent: prefabs).gameObject };
		mission.Enemiesperwave = 2;
		foreach (int z in new[] { 22, 26, 30 }) Enemy ("Guard" + z, new Vector3 (0, 0, z), health: 20, speed: 0);
		Press (lv.Swap);
		Seconds (1.5f);
		Scope ();
		float start = Time.time;
		HoldFire (lv.Fire, () => mission.Enemieskilled == 3);
		Assert.InRange (Time.time - start, 0.5f, 0.6f);
		Assert.Equal ("30/24", lv.Ui.Noofbullets.text);
		Assert.Equal ("/ 3", lv.Ui.Noofenemieskilled.text);
		Assert.Equal ("6", lv.Ui.Totalenemies.text);
		Assert.Equal (3, PlayerPrefs.GetInt (Upgradepage.Totalkills));
		MoveAI[] wave = UnityEngine.Object.FindObjectsOfType<MoveAI> ().Where (e => e.name.StartsWith ("Player_1(Clone)")).ToArray ();
		Assert.Equal (2, wave.Length);
		Assert.All (wave, e => Assert.Contains (e.transform.position, at));
		Assert.All (wave, e => Assert.Equal (140f, e.Health));
		Assert.Equal (10, mission.Totalenemies);
		NoScriptErrors ();
	}

	/// <summary>An enemy off the line of fire; a missed shot without silencer alerts it.</summary>
	protected MoveAI Alert (float damage = 10)
	{
		MoveAI enemy = Enemy ("Rifleman", new Vector3 (5, 0, 25), health: 100, damage: damage);
		Scope ();
		Press (lv.Fire);
		Assert.True (MoveAI.Isattacking);
		return enemy;
	}

	[Fact]
	public void AlertedEnemiesShootBackArmourFirstThenHealthWithTheBloodOverlayBelow30 ()
	{
		Begin (1);
		Alert ();
		GameObject armour = lv.Ui.Armorhealth, health = lv.Ui.Playerhealth;
		StepUntil (() => armour.transform.localScale.x < 1, 40);
		Assert.Equal (0.5f, armour.transform.localScale.x, 3);
		Assert.Equal (100f, lv.Player.Health);
		Assert.Equal (1f, health.transform.localScale.x);
		StepUntil (() => lv.Player.Health < 100, 30);
		Assert.Equal (0f, armour.transform.localScale.x, 3);
		Assert.Equal (90f, lv.Player.Health);
		Assert.Equal (0f, lv.Bloodlow.GetComponent<SpriteRenderer> ().color.a, 3);
		StepUntil (() => lv.Player.Health < 30, 40);
		Seconds (0.2f);
		Assert.Equal (20f, lv.Player.Health);
		Assert.Equal (0.2f, health.transform.localScale.x, 3);
		Assert.True (lv.Bloodlow.GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal (0.25f, lv.Bloodlow.GetComponent<SpriteRenderer> ().color.a, 3);
		NoScriptErrors ();
	}

	/// <summary>The older enemy (Moveaiplayers, no MoveAI) carries the same gun: its bursts fire.</summary>
	[Fact]
	public void AGunOnAnEnemyWithoutMoveAIFiresItsBursts ()
	{
		Begin (1);
		GameObject e = Root ("Oldguard", typeof (NavMeshAgent), typeof (AudioSource), typeof (Moveaiplayers));
		bulleteffect gun = Node ("Bulleteffect", Node ("Flash", e, typeof (PlayerShooting)), typeof (bulleteffect), typeof (AudioSource)).GetComponent<bulleteffect> ();
		gun.Bulletbouncesouds = new[] { new AudioClip () };
		gun.Bulletobjs = Row ("Tracer", gun.gameObject, 5);
		foreach (GameObject t in gun.Bulletobjs) { t.AddComponent<Rigidbody> (); t.SetActive (false); }
		e.SetActive (true);
		Seconds (1);
		Assert.All (gun.Bulletobjs, t => Assert.True (t.activeSelf));
		NoScriptErrors ();
	}

	/// <summary>Level 2 is a silent mission: a shot from the sniper gun with the silencer bought
	/// (Silencevalue 1) kills a guard unheard; without it the others are alerted and spot the player.</summary>
	[Theory]
	[InlineData (1)]
	[InlineData (0)]
	public void OnASilentMissionOnlyTheSilencedSniperShotGoesUnheard (float silencer)
	{
		Begin (2, silencer);
		MoveAI guard = Enemy ("Guard", new Vector3 (0, 0, 25), health: 40, speed: 0);
		Enemy ("Rifleman", new Vector3 (5, 0, 25), health: 100, damage: 0);
		Scope ();
		Press (lv.Fire);
		Assert.False (guard.Health > 0);
		Seconds (4);
		Assert.Equal (silencer == 0, MoveAI.Isattacking);
		Assert.Equal (silencer == 0, lv.Player.Istimeout);
		NoScriptErrors ();
	}

	/// <summary>The follow-bullet rig a kill shot that ends the level hands over to: it rides with the
	/// scope rig, its camera follows its bullet, which flies along the aim.</summary>
	protected static void Killcam (Level l)
	{
		var setup = new GameObject ("Followbulletsetup");
		setup.SetActive (false);
		setup.transform.SetParent (l.Weaponcam.transform, false);
		setup.transform.localPosition = new Vector3 (0, 0, 1);
		Followbullet cam = Node ("Bulletcam", setup, typeof (Camera), typeof (Followbullet)).GetComponent<Followbullet> ();
		GameObject target = Node ("Target", setup, typeof (Rigidbody), typeof (BoxCollider), typeof (Disablebullet));
		target.transform.localEulerAngles = new Vector3 (0, -90, 0);
		target.GetComponent<BoxCollider> ().isTrigger = true;
		target.GetComponent<BoxCollider> ().size = Vector3.one * 0.3f;
		cam.Target = target;
		cam.Bulletobj = Node ("Bulletobj", Node ("Bullet", target, typeof (MeshRenderer)), typeof (MeshRenderer));
		cam.Guns = Row ("Gun", setup, 13);
		cam.Finalbullets = Row ("Bullet", setup, 13);
		l.Player.Followbulletsetup = setup;
	}

	/// <summary>Level 1's one target: the kill shot goes through the kill camera, then the level completes.</summary>
	[Fact]
	public void KillingTheLastTargetCompletesTheLevelAndHandsOnKillsAndTimeLeft ()
	{
		Begin (1);
		Killcam (lv);
		Enemy ("Target1", new Vector3 (0, 0, 25), health: 40, speed: 0, ragdoll: true);
		Scope ();
		Press (lv.Fire);
		Simulation.Step ();
		int left = Mathf.CeilToInt (lv.Mission.targetseconds);
		Assert.InRange (left, 100, 115);
		StepUntil (() => Loaded.Contains ("Levelcomplete"), 20);
		Assert.Equal ("Levelcomplete", Checklevelstatus.Showgroup);
		Assert.Equal (1, Checklevelstatus.Noofkilled);
		Assert.Equal (left, Checklevelstatus.remainingDuration);
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Totalkills));
		NoScriptErrors ();
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void HealthAtZeroOrTheTimerRunningOutFailsTheLevel (bool timeout)
	{
		Begin (1);
		if (timeout) {
			Seconds (110);
			Assert.DoesNotContain ("Levelcomplete", Loaded);
			StepUntil (() => lv.Player.Istimeout, 10);
			Assert.True (lv.Missiontext.activeSelf);
			Assert.StartsWith ("Use a silencer", lv.Missiontext.transform.Find ("Text").GetComponent<TextMesh> ().text);
		} else {
			Alert ();
			StepUntil (() => lv.Player.Isplayerdead, 60);
			Assert.Equal (0f, lv.Player.Health);
		}
		int left = Mathf.CeilToInt (lv.Mission.targetseconds);
		StepUntil (() => Loaded.Contains ("Levelcomplete"), 10);
		Assert.Equal ("Levelfail", Checklevelstatus.Showgroup);
		Assert.Equal (0, Checklevelstatus.Noofkilled);
		Assert.Equal (left, Checklevelstatus.remainingDuration);
		NoScriptErrors ();
	}

	/// <summary>The rules behind the fight: a cover point is drawn from all the candidates, a tracer
	/// texture from all four.</summary>
	[Fact]
	public void AlertedEnemiesTakeCoverAtEveryWaypointAndTheirTracersUseAllFourTextures ()
	{
		Begin (1);
		MoveAI[] squad = Enumerable.Range (0, 10).Select (i => Enemy ("Squad" + i, new Vector3 (-9 + 2 * i, 0, 30), health: 100, damage: 0)).ToArray ();
		Alert (0);
		Simulation.Step ();
		var cover = squad.Select (e => e.GetComponent<NavMeshAgent> ().destination).Distinct ().OrderBy (v => v.x);
		Assert.Equal (new[] { new Vector3 (-3, 0, 24), new Vector3 (3, 0, 24) }, cover);
		var textures = new System.Collections.Generic.HashSet<string> ();
		for (int i = 0; i < 1000; i++) {
			Simulation.Step ();
			foreach (Disablenewbullet tracer in UnityEngine.Object.FindObjectsOfType<Disablenewbullet> ())
				textures.Add (tracer.transform.Find ("ingame bullet").GetComponent<Renderer> ().material.mainTexture.name);
		}
		Assert.Equal (new[] { "Bulletyellow1", "Bulletyellow2", "Bulletyellow3", "Bulletyellow4" }, textures.OrderBy (t => t));
		NoScriptErrors ();
	}
}
