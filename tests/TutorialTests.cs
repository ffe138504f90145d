using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The tutorials: Helplevel1, Helplevel2, the intro camera and the gun-buying arrows.</summary>
public class TutorialTests : Play
{
	public TutorialTests ()
	{
		// Statics an earlier scene (or test) leaves behind.
		Pausescreen.Ismute = false;
		Player.Availablearmorhealth = 0;
		Opponentmelee.Meleeopponent = null;
		UIcontrol.Targetobjecttotrace = null;
		Upgradepage.Isfromhelplevel = false;
		Meleeclick.Returnrotation = false;
	}

	/// <summary>What a test reaches in a help-level scene.</summary>
	sealed class Helpscene
	{
		public UIcontrol Ui;
		public Player Player;
		public Leveltarget Level;
		public Camera Uicam;
		public GameObject Maincam, Fpssetup, Dock, Zoom, Fire, Swap, Medikit, Knife, Bomb, Tap, Taptocontinue, Melee, Meleeprompt, Movepoint;
		public Meleeclick Dial;
		public GameObject[] Enemies;
	}

	static GameObject Child (GameObject parent, string name, Vector3 local)
	{
		var go = new GameObject (name);
		go.transform.SetParent (parent.transform, false);
		go.transform.localPosition = local;
		return go;
	}

	static GameObject Uibutton (GameObject parent, string name, Vector3 local)
	{
		GameObject go = Child (parent, name, local);
		go.AddComponent<BoxCollider> ();
		return go;
	}

	static GameObject[] Plain (int count)
	{
		return Enumerable.Range (0, count).Select (i => new GameObject ("Item" + i)).ToArray ();
	}

	/// <summary>Loads the named help level through the scene loader, which builds it.</summary>
	Helpscene Open (string name, Type help, int tokill, params Vector3[] enemies)
	{
		Helpscene scene = null;
		Simulation.SceneLoader = n => {
			Loaded.Add (n);
			if (n == name) scene = Helplevel (help, tokill, enemies);
		};
		Application.LoadLevel (name);
		Simulation.Step ();
		return scene;
	}

	/// <summary>
	/// A help level: the HUD (UIcontrol on UIsetup, its UI camera at z -110 looking along +z and
	/// the controls group at z -100, each control off screen at x 20 until the tutorial brings it
	/// in), the player at the origin (layer 11) with its scope rig looking along +x and the follow
	/// bullet under it, the weapons (the sniper is gun 7), a move point at z 10, the mission
	/// (Leveltarget), the help script, and the main camera with Initialcam, its path Path1 and
	/// Camfollow/Movetothis off until the flight ends. Enemies stand at the given points facing +x.
	/// </summary>
	static Helpscene Helplevel (Type help, int tokill, Vector3[] enemies)
	{
		var s = new Helpscene ();
		s.Level = Make ("Leveltarget", typeof (Leveltarget)).GetComponent<Leveltarget> ();
		s.Level.Noofenemiestokill = tokill;
		s.Level.Helicopterenemy = null;
		s.Level.Spawninterval = s.Level.Bossspawninterval = 100;

		// HUD
		var uisetup = new GameObject ("UIsetup");
		uisetup.AddComponent<AudioSource> ();
		s.Uicam = Child (uisetup, "UIcamera", new Vector3 (0, 0, -110)).AddComponent<Camera> ();
		s.Uicam.orthographic = true;
		GameObject group = Child (uisetup, "UIcontrols", new Vector3 (0, 0, -100));
		s.Dock = Uibutton (group, "Dock", new Vector3 (20, -3, 0));
		s.Zoom = Uibutton (group, "Zoom", new Vector3 (20, -1, 0));
		s.Fire = Uibutton (group, "Fire", new Vector3 (20, 1, 0));
		s.Swap = Uibutton (group, "Swap", new Vector3 (20, 3, 0));
		s.Knife = Uibutton (group, "Checkknifes", new Vector3 (20, -4, 0));
		s.Bomb = Uibutton (group, "Checkbombs", new Vector3 (20, -4.5f, 0));
		s.Medikit = Uibutton (group, "Medikit", new Vector3 (-3.5f, -4, 0));
		GameObject pause = Uibutton (group, "Pausebutton", new Vector3 (-8, 4, 0));
		s.Taptocontinue = Child (uisetup, "Taptocontinue", new Vector3 (0, 0, -100));
		s.Tap = Uibutton (s.Taptocontinue, "Tap", new Vector3 (0, -2, 0));
		// The melee prompt: its button and the dial whose needle must be on the yellow.
		s.Meleeprompt = Child (uisetup, "Meleesetup", Vector3.zero);
		s.Meleeprompt.SetActive (false);
		s.Melee = Uibutton (s.Meleeprompt, "Melee", new Vector3 (0, -2.5f, 0));
		GameObject dial = Child (s.Meleeprompt, "Rotateparent", Vector3.zero);
		GameObject needle = Child (dial, "Needle", new Vector3 (0, 1.5f, 0));
		needle.transform.localScale = Vector3.one * 0.5f;
		needle.AddComponent<BoxCollider2D> ().isTrigger = true;
		needle.AddComponent<Meleecheck> ();
		GameObject yellow = Child (s.Meleeprompt, "Yellow1", new Vector3 (1.5f, 0, 0));
		yellow.transform.localScale = Vector3.one * 1.2f;
		yellow.AddComponent<BoxCollider2D> ();
		s.Dial = dial.AddComponent<Meleeclick> ();
		s.Dial.Allyellows = new[] { yellow };

		s.Ui = uisetup.AddComponent<UIcontrol> ();
		s.Ui.Cam = s.Uicam;
		s.Ui.UIcontrolsgrp = group;
		s.Ui.Meleesetup = s.Meleeprompt;
		s.Ui.Rotateparent = dial;
		s.Ui.Dockbtn = s.Dock;
		s.Ui.Zoombtn = s.Zoom;
		s.Ui.Firebtn = s.Fire;
		s.Ui.Swapbtn = s.Swap;
		s.Ui.Checkknife = s.Knife;
		s.Ui.Checkbomb = s.Bomb;
		s.Ui.Pausebuttonobj = pause;
		s.Ui.Pausesetup.SetActive (false);
		s.Ui.Levelcompletetext.gameObject.SetActive (false);

		// Player, scope rig with the sniper, follow bullet.
		var body = new GameObject ("Player") { tag = "Player", layer = 11 };
		body.AddComponent<NavMeshAgent> ();
		body.AddComponent<CapsuleCollider> ();
		body.AddComponent<AIMOVE> ();
		s.Player = body.AddComponent<Player> ();
		s.Fpssetup = new GameObject ("Fpssetup");
		s.Fpssetup.transform.rotation = Quaternion.Euler (0, 90, 0);
		s.Fpssetup.SetActive (false);
		GameObject weaponcam = Child (s.Fpssetup, "Weapon Camera", Vector3.zero);
		weaponcam.tag = "WeaponCamera";
		weaponcam.AddComponent<Camera> ();
		GameObject cameraweapon = Child (weaponcam, "Cameraweapon", Vector3.zero);
		cameraweapon.tag = "Cameraweapon";
		cameraweapon.AddComponent<Camera> ();
		GameObject sniper = Child (cameraweapon, "Sniper", Vector3.zero);
		sniper.AddComponent<AudioSource> ();
		sniper.AddComponent<Sniper> ();
		GameObject follow = Child (s.Fpssetup, "Followbulletsetup", Vector3.zero);
		follow.SetActive (false);
		GameObject followcam = Child (follow, "Followcamera", Vector3.zero);
		followcam.AddComponent<Camera> ();
		followcam.AddComponent<AudioSource> ();
		GameObject target = Child (follow, "Target", new Vector3 (0, 0, 2));
		target.transform.localRotation = Quaternion.Euler (0, -90, 0);
		target.AddComponent<Rigidbody> ();
		target.AddComponent<BoxCollider> ().isTrigger = true;
		target.AddComponent<Disablebullet> ();
		GameObject bullet = Child (target, "Bullet", Vector3.zero);
		bullet.AddComponent<MeshRenderer> ();
		GameObject bulletobj = Child (bullet, "Bulletobj", Vector3.zero);
		bulletobj.AddComponent<MeshRenderer> ();
		var followbullet = followcam.AddComponent<Followbullet> ();
		followbullet.Target = target;
		followbullet.Bulletobj = bulletobj;
		followbullet.Guns = Plain (13);
		followbullet.Finalbullets = Plain (13);
		s.Player.Fpssetup = s.Fpssetup;
		s.Player.Cameraweapon = cameraweapon;
		s.Player.Followbulletsetup = follow;
		s.Player.Campos = new[] { Child (body, "Campos", new Vector3 (0, 1.5f, -4)) };
		Make ("Playersounds", typeof (Playersounds));
		var weapons = Plain (13);
		weapons[7] = sniper;
		Make ("Weaponmanager", typeof (Weaponmanager)).GetComponent<Weaponmanager> ().Weapons = weapons;
		Make ("Changeweapon", typeof (Changeweapon));
		var knife = new GameObject ("Thrownknife");
		knife.SetActive (false);
		knife.AddComponent<Rigidbody> ();
		knife.AddComponent<SphereCollider> ().isTrigger = true;
		knife.AddComponent<Enableknifes> ();
		Make ("Enablebombset", typeof (Enablebombset)).GetComponent<Enablebombset> ().Knifes = new[] { knife };

		// The level: a move point, the enemies' waypoints, the enemies.
		var levelroot = new GameObject ("Level");
		GameObject movepoints = Child (levelroot, "Movepoints", Vector3.zero);
		movepoints.AddComponent<Checkwaypoints> ();
		s.Movepoint = Child (movepoints, "Canmove", new Vector3 (0, 0, 10));
		s.Movepoint.tag = "CanmoveLeft";
		s.Movepoint.AddComponent<BoxCollider> ().size = new Vector3 (2, 1, 2);
		Child (new GameObject ("Waypoints"), "Cube1", new Vector3 (10, 0, 5));
		var icon = new GameObject ("Knifetarget") { tag = "Knifeicon" };
		icon.AddComponent<BoxCollider> ();
		icon.AddComponent<SpriteRenderer> ();
		icon.AddComponent<Checktargetposition> ();
		icon.SetActive (false);
		s.Enemies = enemies.Select ((p, i) => Enemy ("Enemy" + (i + 1), p, icon)).ToArray ();

		// The tutorial.
		if (help == typeof (Level1help)) {
			var h = Make ("Level1help", help).GetComponent<Level1help> ();
			h.Dock = s.Dock; h.Zoom = s.Zoom; h.Fire = s.Fire; h.Swap = s.Swap;
			h.Taptocontinue = s.Taptocontinue;
			h.Pausebtn = pause;
			h.Medikitbtn = s.Medikit;
			h.Bgs = Plain (7);
		} else {
			var h = Make ("Level2help", help).GetComponent<Level2help> ();
			h.Dock = s.Dock; h.Zoom = s.Zoom; h.Fire = s.Fire; h.Swap = s.Swap;
			h.Medikit = s.Medikit; h.Knife = s.Knife; h.Bomb = s.Bomb;
			h.Canmoveobj = s.Movepoint;
			h.Tap = s.Tap;
			h.Pausebtn = pause;
			h.Bgs = Plain (7);
		}

		// The main camera flies Path1 to behind the player.
		var path = new GameObject ("Path1").AddComponent<iTweenPath> ();
		path.pathName = "Path1";
		path.nodes.AddRange (new[] { new Vector3 (6, 4, -20), new Vector3 (3, 2, -12), new Vector3 (-0.75f, 0.3f, -5) });
		s.Maincam = new GameObject ("Main Camera") { tag = "MainCamera" };
		s.Maincam.SetActive (false);
		s.Maincam.transform.position = new Vector3 (10, 6, -30);
		Camera camera = s.Maincam.AddComponent<Camera> ();
		s.Maincam.AddComponent<Initialcam> ().Targetlookobj = body;
		s.Maincam.AddComponent<Camfollow> ().enabled = false;
		var move = s.Maincam.AddComponent<Movetothis> ();
		move.enabled = false;
		move.Cam = camera;
		s.Maincam.SetActive (true);
		s.Player.Maincam = s.Maincam;
		return s;
	}

	/// <summary>An unaware enemy facing +x: body, head, gun, bullet effect and its AI.</summary>
	static GameObject Enemy (string name, Vector3 position, GameObject icon)
	{
		var e = new GameObject (name) { tag = "Enemy" };
		e.transform.position = position;
		e.transform.rotation = Quaternion.Euler (0, 90, 0);
		e.AddComponent<NavMeshAgent> ();
		e.AddComponent<CapsuleCollider> ();
		GameObject model = Child (e, "Model", Vector3.zero);
		var animator = model.AddComponent<Animator> ();
		model.AddComponent<BoxCollider> ();
		model.AddComponent<Rigidbody> ().isKinematic = true;
		GameObject spine = Child (model, "Spine", Vector3.zero);
		spine.tag = "Enemy";
		spine.AddComponent<BoxCollider> ();
		spine.AddComponent<Rigidbody> ().isKinematic = true;
		GameObject head = Child (Child (model, "Neck", new Vector3 (0, 0.8f, 0)), "Head", Vector3.zero);
		head.tag = "Enemyhead";
		head.AddComponent<SphereCollider> ().radius = 0.2f;
		GameObject gun = Child (e, "Gun", new Vector3 (0.3f, 0, 0.3f));
		gun.AddComponent<BoxCollider> ().enabled = false;
		Child (gun, "GunShootingStand", Vector3.zero);
		GameObject effect = Child (e, "Bulleteffect", Vector3.zero);
		effect.AddComponent<AIbulletdisable> ();
		e.AddComponent<AIshoot> ().Bulletefftct = effect;
		var ai = e.AddComponent<MoveAI> ();
		ai.Playeranim = animator;
		ai.Headobj = head;
		ai.Gunobject = gun;
		ai.Stayhere = true;
		ai.Ragdollobjects = new[] { spine };
		e.AddComponent<DisableplayerAI> ().Knifetargetprefab = icon;
		return e;
	}

	// ---- Taps and drags as the player makes them: a touch, with the mouse the touch emulates ----

	static void Touch (Camera camera, GameObject target) { Touch (camera.WorldToScreenPoint (target.transform.position)); }

	static void Touch (Vector3 screen)
	{
		Input.SetPointer (screen);
		Input.SetMouseButton (0, true);
		Input.SetTouches (new Touch { fingerId = 0, position = screen, phase = TouchPhase.Began });
		Simulation.Step ();
		Input.SetMouseButton (0, false);
		Input.SetTouches (new Touch { fingerId = 0, position = screen, phase = TouchPhase.Ended });
		Simulation.Step ();
	}

	static void Drag (Vector3 from, Vector3 step, int frames)
	{
		Input.SetTouches (new Touch { fingerId = 0, position = from, phase = TouchPhase.Began });
		Simulation.Step ();
		for (int i = 1; i <= frames; i++) {
			Input.SetTouches (new Touch { fingerId = 0, position = from + step * i, deltaPosition = step, phase = TouchPhase.Moved });
			Simulation.Step ();
		}
		Input.SetTouches (new Touch { fingerId = 0, position = from + step * frames, phase = TouchPhase.Ended });
		Simulation.Step ();
	}

	static void Until (Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Simulation.FrameTime && !done (); i++) Simulation.Step ();
		Assert.True (done (), "not reached in " + seconds + " s");
	}

	// ---- 1. Intro camera ------------------------------------------------------------------------

	[Fact]
	public void IntroCameraFliesItsPathWithControlsOffThenTheFollowCameraTakesOverAndStepOneStarts ()
	{
		Helpscene s = Open ("Helplevel1", typeof (Level1help), 1, new Vector3 (20, 0, 0));
		Seconds (2.5f);
		Assert.Equal (-200f, s.Ui.UIcontrolsgrp.transform.position.z);
		Assert.Equal (1 << LayerMask.NameToLayer ("UInew"), s.Uicam.cullingMask);
		Assert.False (s.Maincam.GetComponent<Camfollow> ().enabled);
		Assert.Equal (0, Level1help.Mee.Helpcount);
		Seconds (2.6f);
		Assert.Equal (new Vector3 (-0.75f, 0.3f, -5), s.Maincam.transform.position);
		Assert.True (s.Maincam.GetComponent<Camfollow> ().enabled);
		Assert.True (s.Maincam.GetComponent<Movetothis> ().enabled);
		Assert.Equal (1, Level1help.Mee.Helpcount);
		Seconds (1);
		Assert.Equal (-100f, s.Ui.UIcontrolsgrp.transform.position.z);
		Assert.NotEqual (0, s.Uicam.cullingMask & 1 << LayerMask.NameToLayer ("Enemyui"));
		NoScriptErrors ();
	}

	// ---- 2. Helplevel1 --------------------------------------------------------------------------

	[Fact]
	public void Helplevel1StepsFollowDragDockZoomShotAndKillThenTapLoadsHelplevel2 ()
	{
		Helpscene s = Open ("Helplevel1", typeof (Level1help), 1, new Vector3 (20, 0, 0));
		Level1help help = Level1help.Mee;
		Seconds (7.2f);
		Assert.Equal (1, help.Helpcount);
		Drag (new Vector3 (900, 400, 0), new Vector3 (-10, 0, 0), 10);
		Assert.Equal (2, help.Helpcount);
		Assert.Equal (4f, s.Dock.transform.localPosition.x);

		Touch (s.Uicam, s.Dock);
		Seconds (1);
		Assert.Equal (3, help.Helpcount);
		Assert.True (s.Fpssetup.activeSelf);
		Assert.False (s.Dock.GetComponent<BoxCollider> ().enabled);
		Assert.Equal (-6.85f, s.Zoom.transform.localPosition.x);

		Seconds (1);
		Touch (s.Uicam, s.Zoom);
		Assert.Equal (4, help.Helpcount);
		Assert.False (s.Zoom.GetComponent<BoxCollider> ().enabled);
		Assert.Equal (6.85f, s.Fire.transform.localPosition.x);

		Seconds (1.5f);
		Touch (s.Uicam, s.Fire);
		Assert.Equal (5, help.Helpcount);
		Assert.Equal (1, s.Level.Enemieskilled);

		Until (() => help.Taptocontinue.activeSelf, 20);
		Assert.Equal (6, help.Helpcount);
		Assert.True (s.Zoom.GetComponent<BoxCollider> ().enabled);
		Assert.True (s.Dock.GetComponent<BoxCollider> ().enabled);
		Assert.Equal (6.96f, s.Swap.transform.localPosition.x);
		Assert.Equal ("Levelcomplete", Checklevelstatus.Showgroup);

		Touch (s.Uicam, s.Tap);
		Assert.Equal ("Loading", Loaded.Last ());
		Assert.Equal ("Helplevel2", Loading.Levelname);
		NoScriptErrors ();
	}

	// ---- 3. Helplevel2 --------------------------------------------------------------------------

	[Fact]
	public void Helplevel2StepsFollowMedikitKnifeMoveAndMeleeThenTapStoresTheTutorialAsSeenAndOpensTheMenu ()
	{
		Helpscene s = Open ("Helplevel2", typeof (Level2help), 3, new Vector3 (5, 0, 3), new Vector3 (3, 0, 10), new Vector3 (20, 0, 9));
		Level2help help = Level2help.Mee;
		Assert.Equal (3, PlayerPrefs.GetInt (Upgradepage.Knifesavailable));
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Medikitavailable));
		Seconds (6.5f);
		Assert.Equal (1, help.Helpcount);
		Assert.Equal (20f, s.Player.Health);

		Touch (s.Uicam, s.Medikit);
		Assert.Equal (2, help.Helpcount);
		Assert.Equal (100f, s.Player.Health);
		Assert.Equal (0, PlayerPrefs.GetInt (Upgradepage.Medikitavailable));

		Seconds (1);
		Touch (s.Uicam, s.Knife);
		Assert.Equal (3, help.Helpcount);
		GameObject icon = s.Enemies[0].GetComponent<DisableplayerAI> ().Knifeicon;
		Assert.True (icon.activeSelf);
		Touch (s.Uicam, icon);
		Seconds (2);
		Assert.Equal (4, help.Helpcount);
		Assert.Equal (2, PlayerPrefs.GetInt (Upgradepage.Knifesavailable));
		Assert.Equal (1, s.Level.Enemieskilled);

		Touch (s.Maincam.GetComponent<Camera> (), s.Movepoint);
		Until (() => help.Helpcount == 5, 3);
		Assert.True (Vector3.Distance (new Vector3 (0, 0, 9), s.Player.transform.position) < 1.25f);

		Until (() => s.Meleeprompt.activeSelf && s.Dial.Hitcount == 1, 3);
		Touch (s.Uicam, s.Melee);
		Assert.Equal (6, help.Helpcount);
		Seconds (5);
		Assert.Equal (2, s.Level.Enemieskilled);

		// The last enemy, with the sniper: its kill shows Tap.
		Touch (s.Uicam, s.Dock);
		Seconds (2);
		Touch (s.Uicam, s.Fire);
		Until (() => s.Tap.activeSelf, 20);
		Touch (s.Uicam, s.Tap);
		Assert.Equal ("true", PlayerPrefs.GetString (Premenu.Isshown));
		Assert.True (Upgradepage.Isfromhelplevel);
		Assert.Equal ("Loading", Loaded.Last ());
		Assert.Equal ("Menu", Loading.Levelname);
		NoScriptErrors ();
	}
}
