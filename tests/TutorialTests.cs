/*
 * Builds two help levels and the Menu upgrade screen as live object hierarchies, then drives them
 * with simulated taps, drags and frame steps, checking the tutorial step counters, HUD positions,
 * saved values and scene loads. Open swaps in a scene loader that records every requested name and
 * builds the level only when the requested help level is loaded. Touch, Drag and Until feed input
 * and advance frames, and On treats a button's BoxCollider as its enabled state. The constructor
 * resets static fields first, so each test starts from the same shared state. Upgrade writes the
 * first-launch saves before it builds the menu objects.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The tutorials: Helplevel1, Helplevel2, the intro camera and the gun-buying arrows.</summary>
public class TutorialTests : Play
{
	/// <summary>
	/// Short names for the component types passed to Go's params list.
	/// </summary>
	static readonly Type Box = typeof (BoxCollider), Cam = typeof (Camera), Audio = typeof (AudioSource), Body = typeof (Rigidbody);

	/// <summary>
	/// xUnit makes a new instance for each test, so these resets run before every test and undo
	/// static values an earlier test may have changed.
	/// </summary>
	public TutorialTests ()
	{
		Pausescreen.Ismute = false;
		Player.Availablearmorhealth = 0;
		Opponentmelee.Meleeopponent = null;
		UIcontrol.Targetobjecttotrace = null;
		Upgradepage.Isfromhelplevel = false;
	}

	/// <summary>
	/// z defaults to 0, so screen points and flat local offsets can be written as V(x, y).
	/// </summary>
	static Vector3 V (float x, float y, float z = 0) { return new Vector3 (x, y, z); }

	/// <summary>An object under parent (or a root) at a local position, with the given components.</summary>
	static GameObject Go (GameObject parent, string name, Vector3 local, params Type[] parts)
	{
		var go = new GameObject (name);
		// SetParent with worldPositionStays false keeps the local values, so the localPosition set
		// next is relative to the parent and not to the world.
		if (parent != null) go.transform.SetParent (parent.transform, false);
		go.transform.localPosition = local;
		// Components are added after the object is positioned, so a component that reads its
		// transform when added sees the final local position.
		foreach (Type t in parts) go.AddComponent (t);
		return go;
	}

	/// <summary>
	/// Unnamed placeholder objects Item0 to Item(count-1), used to fill array fields whose entries
	/// only need to exist.
	/// </summary>
	static GameObject[] Plain (int count) { return Enumerable.Range (0, count).Select (i => new GameObject ("Item" + i)).ToArray (); }

	/// <summary>
	/// Handles into one built help level, so tests can tap its controls and read its state after
	/// Open returns.
	/// </summary>
	sealed class Helpscene
	{
		public UIcontrol Ui;
		public Player Player;
		public Leveltarget Level;
		public Camera Uicam;
		public GameObject Maincam, Fpssetup, Dock, Zoom, Fire, Swap, Medikit, Knife, Tap, Taptocontinue, Melee, Meleeprompt, Movepoint;
		public Meleeclick Dial;
		public GameObject[] Enemies;
	}

	/// <summary>Loads a help level through the scene loader, which builds it.</summary>
	Helpscene Open (string name, int tokill, int seconds, params Vector3[] enemies)
	{
		// Captured by the loader lambda, so it stays null if the requested name never reaches the
		// loader.
		Helpscene scene = null;
		// Every name the game asks to load goes into Loaded, which the tests read to check that
		// Loading follows a Tap and that no other scene was loaded.
		Simulation.SceneLoader = n => {
			Loaded.Add (n);
			// Only the requested name builds a level: "Helplevel1" gets Level1help and any other
			// name gets Level2help.
			if (n == name) scene = Helplevel (name == "Helplevel1" ? typeof (Level1help) : typeof (Level2help), tokill, seconds, enemies);
		};
		Application.LoadLevel (name);
		// The scene is returned only after one simulated frame has passed since the load request.
		Simulation.Step ();
		return scene;
	}

	/// <summary>
	/// A help level: Leveltarget; the HUD (UIcontrol, its UI camera at z -110 looking along +z, the
	/// controls at z -100, each off screen at x 20 until the tutorial brings it in; Tap; the melee
	/// prompt and dial); the player at the origin (layer 11), its scope rig looking along +x with
	/// the sniper (gun 7) and the follow bullet; a move point at z 10; enemies facing +x; the help
	/// script; the main camera flying Path1 (Initialcam) with Camfollow/Movetothis off till then.
	/// </summary>
	static Helpscene Helplevel (Type help, int tokill, int seconds, Vector3[] enemies)
	{
		var s = new Helpscene ();
		GameObject mission = Go (null, "Leveltarget", Vector3.zero);
		// Leveltarget stays inactive while its fields are set and is activated afterwards, so its
		// start-up code reads the kill count, time limit and spawn intervals given here and not
		// their defaults.
		mission.SetActive (false);
		s.Level = mission.AddComponent<Leveltarget> ();
		s.Level.Noofenemiestokill = tokill;
		s.Level.Timeseconds = seconds;
		s.Level.Helicopterenemy = null;
		s.Level.Spawninterval = s.Level.Bossspawninterval = 100;
		mission.SetActive (true);

		GameObject ui = Go (null, "UIsetup", Vector3.zero, Audio);
		// The orthographic UI camera sits 10 units behind the controls group at z -100, and HUD
		// taps are projected through it with Touch(s.Uicam, ...).
		s.Uicam = Go (ui, "UIcamera", V (0, 0, -110), Cam).GetComponent<Camera> ();
		s.Uicam.orthographic = true;
		GameObject group = Go (ui, "UIcontrols", V (0, 0, -100));
		// Dock, Zoom, Fire, Swap and Checkknifes start at x 20, off screen; the Helplevel1 test
		// later finds Swap at local x 6.96 once the tutorial brings it in.
		s.Dock = Go (group, "Dock", V (20, -3), Box);
		s.Zoom = Go (group, "Zoom", V (20, -1), Box);
		s.Fire = Go (group, "Fire", V (20, 1), Box);
		s.Swap = Go (group, "Swap", V (20, 3), Box);
		s.Knife = Go (group, "Checkknifes", V (20, -4), Box);
		// Medikit is the one control built on screen, at x -3.5.
		s.Medikit = Go (group, "Medikit", V (-3.5f, -4), Box);
		s.Taptocontinue = Go (ui, "Taptocontinue", V (0, 0, -100));
		s.Tap = Go (s.Taptocontinue, "Tap", V (0, -2), Box);
		s.Meleeprompt = Go (ui, "Meleesetup", Vector3.zero);
		// The melee prompt starts hidden; the Helplevel2 test waits for it to become active before
		// it taps Melee.
		s.Meleeprompt.SetActive (false);
		s.Melee = Go (s.Meleeprompt, "Melee", V (0, -2.5f), Box);
		// The dial: the needle turns on Rotateparent and must be over the yellow when Melee is hit.
		GameObject dial = Go (s.Meleeprompt, "Rotateparent", Vector3.zero);
		// A clockwise quarter turn of Rotateparent carries the needle from (0, 1.5) to (1.5, 0),
		// where Yellow1 sits scaled up to 1.2, so the two 2D colliders overlap there.
		GameObject needle = Go (dial, "Needle", V (0, 1.5f), typeof (BoxCollider2D), typeof (Meleecheck));
		needle.transform.localScale = Vector3.one * 0.5f;
		needle.GetComponent<BoxCollider2D> ().isTrigger = true;
		GameObject yellow = Go (s.Meleeprompt, "Yellow1", V (1.5f, 0), typeof (BoxCollider2D));
		yellow.transform.localScale = Vector3.one * 1.2f;
		// The dial's one yellow zone; the Helplevel2 test waits for Hitcount to reach 1 before it
		// taps Melee.
		s.Dial = dial.AddComponent<Meleeclick> ();
		s.Dial.Allyellows = new[] { yellow };
		// UIcontrol is added after all the objects it is given exist, and its fields are set right
		// after.
		s.Ui = ui.AddComponent<UIcontrol> ();
		s.Ui.Cam = s.Uicam;
		s.Ui.UIcontrolsgrp = group;
		s.Ui.Meleesetup = s.Meleeprompt;
		s.Ui.Rotateparent = dial;
		// Pausesetup and Levelcompletetext are not assigned here; hiding them now means the HUD
		// starts with neither showing.
		s.Ui.Pausesetup.SetActive (false);
		s.Ui.Levelcompletetext.gameObject.SetActive (false);

		// The NavMeshAgent lets the player walk to a tapped move point, which the Helplevel2 test
		// checks by its final position.
		GameObject body = Go (null, "Player", Vector3.zero, typeof (NavMeshAgent), typeof (CapsuleCollider), typeof (AIMOVE));
		body.tag = "Player";
		body.layer = 11;
		s.Player = body.AddComponent<Player> ();
		s.Fpssetup = Go (null, "Fpssetup", Vector3.zero);
		// A 90° yaw turns the scope rig's forward from +z to +x, towards enemies placed along +x
		// such as the one at (20, 0).
		s.Fpssetup.transform.rotation = Quaternion.Euler (0, 90, 0);
		// The scope rig starts inactive; the Helplevel1 test asserts it becomes active after Dock
		// is tapped.
		s.Fpssetup.SetActive (false);
		GameObject weaponcam = Go (s.Fpssetup, "Weapon Camera", Vector3.zero, Cam);
		weaponcam.tag = "WeaponCamera";
		GameObject cameraweapon = Go (weaponcam, "Cameraweapon", Vector3.zero, Cam);
		cameraweapon.tag = "Cameraweapon";
		// The one real gun; it also fills slot 7 of the weapon manager's list below.
		GameObject sniper = Go (cameraweapon, "Sniper", Vector3.zero, Audio, typeof (Sniper));
		// The follow bullet: its camera and, beside it, the round flying along its right (+x).
		GameObject follow = Go (s.Fpssetup, "Followbulletsetup", Vector3.zero);
		follow.SetActive (false);
		// The rig's 90° yaw plus this -90° local yaw gives the target a world yaw of 0, so its
		// right points along world +x, the way the enemies stand.
		GameObject target = Go (follow, "Target", V (0, 0, 2), Body, Box, typeof (Disablebullet));
		target.transform.localRotation = Quaternion.Euler (0, -90, 0);
		target.GetComponent<BoxCollider> ().isTrigger = true;
		// Bulletobj is nested under Bullet under Target, each with a MeshRenderer, and
		// Followbullet is given the inner one.
		GameObject bulletobj = Go (Go (target, "Bullet", Vector3.zero, typeof (MeshRenderer)), "Bulletobj", Vector3.zero, typeof (MeshRenderer));
		var followbullet = Go (follow, "Followcamera", Vector3.zero, Cam, Audio, typeof (Followbullet)).GetComponent<Followbullet> ();
		followbullet.Target = target;
		followbullet.Bulletobj = bulletobj;
		// Thirteen entries each for Guns and Finalbullets, the same count as the weapon manager's
		// list.
		followbullet.Guns = Plain (13);
		followbullet.Finalbullets = Plain (13);
		s.Player.Fpssetup = s.Fpssetup;
		s.Player.Cameraweapon = cameraweapon;
		s.Player.Followbulletsetup = follow;
		// One camera position, 1.5 up and 4 behind the player body.
		s.Player.Campos = new[] { Go (body, "Campos", V (0, 1.5f, -4)) };
		Make ("Playersounds", typeof (Playersounds));
		GameObject[] weapons = Plain (13);
		// Slot 7 holds the sniper built above, and the other twelve slots are placeholders.
		weapons[7] = sniper;
		Make ("Weaponmanager", typeof (Weaponmanager)).GetComponent<Weaponmanager> ().Weapons = weapons;
		Make ("Changeweapon", typeof (Changeweapon));
		// The thrown-knife object starts inactive with a trigger sphere and a Rigidbody;
		// Enablebombset gets it as its one knife, and the Helplevel2 knife step lowers the saved
		// knife count from 3 to 2.
		GameObject knife = Go (null, "Thrownknife", Vector3.zero);
		knife.SetActive (false);
		knife.AddComponent<Rigidbody> ();
		knife.AddComponent<SphereCollider> ().isTrigger = true;
		knife.AddComponent<Enableknifes> ();
		Make ("Enablebombset", typeof (Enablebombset)).GetComponent<Enablebombset> ().Knifes = new[] { knife };

		// Checkwaypoints sits on Movepoints under a Level root, and the tap target is its Canmove
		// child.
		GameObject movepoints = Go (Go (null, "Level", Vector3.zero), "Movepoints", Vector3.zero, typeof (Checkwaypoints));
		s.Movepoint = Go (movepoints, "Canmove", V (0, 0, 10), Box);
		s.Movepoint.tag = "CanmoveLeft";
		// A 2 × 1 × 2 box at z 10 gives a tap through the main camera something to hit.
		s.Movepoint.GetComponent<BoxCollider> ().size = V (2, 1, 2);
		Go (null, "Waypoints", Vector3.zero);
		// One inactive, tagged Knifetarget is shared by every enemy as its DisableplayerAI
		// Knifetargetprefab; the knife test reads each enemy's Knifeicon and expects it active.
		GameObject icon = Go (null, "Knifetarget", Vector3.zero, Box, typeof (SpriteRenderer), typeof (Checktargetposition));
		icon.tag = "Knifeicon";
		icon.SetActive (false);
		// Enemies are named Enemy1, Enemy2, … in the order of the positions given to Open.
		s.Enemies = enemies.Select ((p, i) => Enemy ("Enemy" + (i + 1), p, icon)).ToArray ();

		// Both help scripts get Dock, Zoom, Fire, Swap and seven placeholder backgrounds;
		// Level2help also gets Medikit, Knife, the move point and Tap, while Level1help gets
		// Taptocontinue.
		if (help == typeof (Level1help)) {
			var h = Make ("Level1help", help).GetComponent<Level1help> ();
			h.Dock = s.Dock; h.Zoom = s.Zoom; h.Fire = s.Fire; h.Swap = s.Swap;
			h.Taptocontinue = s.Taptocontinue;
			h.Bgs = Plain (7);
		} else {
			var h = Make ("Level2help", help).GetComponent<Level2help> ();
			h.Dock = s.Dock; h.Zoom = s.Zoom; h.Fire = s.Fire; h.Swap = s.Swap;
			h.Medikit = s.Medikit; h.Knife = s.Knife; h.Canmoveobj = s.Movepoint; h.Tap = s.Tap;
			h.Bgs = Plain (7);
		}

		var path = Go (null, "Path1", Vector3.zero, typeof (iTweenPath)).GetComponent<iTweenPath> ();
		path.pathName = "Path1";
		// The path descends towards the player and ends at (-0.75, 0.3, -5), the position the
		// intro test expects the camera to hold after about 5.1 s.
		path.nodes.AddRange (new[] { V (6, 4, -20), V (3, 2, -12), V (-0.75f, 0.3f, -5) });
		// The camera starts at (10, 6, -30), beyond the first path node.
		s.Maincam = Go (null, "Main Camera", V (10, 6, -30));
		s.Maincam.tag = "MainCamera";
		// The camera stays inactive while its components are added; Camfollow and Movetothis are
		// disabled, and the intro test checks that Camfollow is enabled once the path is flown.
		s.Maincam.SetActive (false);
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

	/// <summary>An unaware enemy facing +x: body, ragdoll spine, head, gun, bullet effect, its AI.</summary>
	static GameObject Enemy (string name, Vector3 position, GameObject icon)
	{
		GameObject e = Go (null, name, position, typeof (NavMeshAgent), typeof (CapsuleCollider));
		e.tag = "Enemy";
		// A 90° yaw turns the enemy to face +x, the same way as the player's scope rig.
		e.transform.rotation = Quaternion.Euler (0, 90, 0);
		GameObject model = Go (e, "Model", Vector3.zero, typeof (Animator), Box, Body);
		GameObject spine = Go (model, "Spine", Vector3.zero, Box, Body);
		spine.tag = "Enemy";
		// The head is a 0.2-radius sphere tagged Enemyhead, 0.8 above the model on a Neck node.
		GameObject head = Go (Go (model, "Neck", V (0, 0.8f)), "Head", Vector3.zero, typeof (SphereCollider));
		head.tag = "Enemyhead";
		head.GetComponent<SphereCollider> ().radius = 0.2f;
		GameObject gun = Go (e, "Gun", V (0.3f, 0, 0.3f), Box);
		// The gun's collider is off, so only the body, spine and head colliders can be hit.
		gun.GetComponent<BoxCollider> ().enabled = false;
		Go (gun, "GunShootingStand", Vector3.zero);
		e.AddComponent<AIshoot> ().Bulletefftct = Go (e, "Bulleteffect", Vector3.zero, typeof (AIbulletdisable));
		var ai = e.AddComponent<MoveAI> ();
		ai.Playeranim = model.GetComponent<Animator> ();
		ai.Headobj = head;
		ai.Gunobject = gun;
		ai.Stayhere = true;
		// The spine is the one ragdoll part; it is also tagged Enemy.
		ai.Ragdollobjects = new[] { spine };
		e.AddComponent<DisableplayerAI> ().Knifetargetprefab = icon;
		return e;
	}

	// A tap or drag as the player makes it: touches, with the mouse the first touch emulates.
	static void Touch (Camera camera, GameObject target) { Touch (camera.WorldToScreenPoint (target.transform.position)); }

	static void Touch (Vector3 screen)
	{
		// The pointer, mouse button and touch are set together, so input read through either the
		// mouse or touches sees the same tap: Began on one frame and Ended on the next, two steps
		// in all.
		Input.SetPointer (screen);
		Input.SetMouseButton (0, true);
		Input.SetTouches (new Touch { position = screen, phase = TouchPhase.Began });
		Simulation.Step ();
		Input.SetMouseButton (0, false);
		Input.SetTouches (new Touch { position = screen, phase = TouchPhase.Ended });
		Simulation.Step ();
	}

	/// <summary>
	/// Touches only, with no mouse: Began, then frames Moved steps each carrying deltaPosition
	/// step, then Ended, frames + 2 steps in all. For example, Drag(V(900, 400), V(-10, 0), 10)
	/// ends at (800, 400) after ten -10 moves.
	/// </summary>
	static void Drag (Vector3 from, Vector3 step, int frames)
	{
		Input.SetTouches (new Touch { position = from, phase = TouchPhase.Began });
		Simulation.Step ();
		for (int i = 1; i <= frames; i++) {
			Input.SetTouches (new Touch { position = from + step * i, deltaPosition = step, phase = TouchPhase.Moved });
			Simulation.Step ();
		}
		Input.SetTouches (new Touch { position = from + step * frames, phase = TouchPhase.Ended });
		Simulation.Step ();
	}

	static void Until (Func<bool> done, float seconds)
	{
		// done is checked before each step, and the loop stops at seconds / FrameTime frames; it
		// is checked once more in the assert, so a condition reached on the last step still
		// passes.
		for (int i = 0; i < seconds / Simulation.FrameTime && !done (); i++) Simulation.Step ();
		Assert.True (done (), "not reached in " + seconds + " s");
	}

	/// <summary>
	/// Buttons count as enabled by their BoxCollider, which the tutorials switch on and off.
	/// </summary>
	static bool On (GameObject button) { return button.GetComponent<BoxCollider> ().enabled; }

	// ---- 1. Intro camera ------------------------------------------------------------------------

	[Fact]
	public void IntroCameraFliesItsPathWithControlsOffThenTheFollowCameraTakesOverAndStepOneStarts ()
	{
		// One kill needed, a 300-second limit and one enemy at (20, 0), straight ahead of the
		// scope.
		Helpscene s = Open ("Helplevel1", 1, 300, V (20, 0));
		// At 2.5 s into the intro flight the controls group is pushed back to z -200, the UI
		// camera renders only the UInew layer and Camfollow is still off.
		Seconds (2.5f);
		Assert.Equal (-200f, s.Ui.UIcontrolsgrp.transform.position.z);
		Assert.Equal (1 << LayerMask.NameToLayer ("UInew"), s.Uicam.cullingMask);
		Assert.False (s.Maincam.GetComponent<Camfollow> ().enabled);
		// By 5.1 s the camera sits on the last path node, Camfollow has taken over and step 1 has
		// begun.
		Seconds (2.6f);
		Assert.Equal (V (-0.75f, 0.3f, -5), s.Maincam.transform.position);
		Assert.True (s.Maincam.GetComponent<Camfollow> ().enabled);
		Assert.Equal (1, Level1help.Mee.Helpcount);
		// A second later the controls group is back at its built z of -100 and the Enemyui layer
		// is visible again.
		Seconds (1);
		Assert.Equal (-100f, s.Ui.UIcontrolsgrp.transform.position.z);
		Assert.NotEqual (0, s.Uicam.cullingMask & 1 << LayerMask.NameToLayer ("Enemyui"));
		NoScriptErrors ();
	}

	/// <summary>A drag left and up while the follow camera settles after the intro: the first drag
	/// once it has settled goes on from that view and does not snap to a yaw or pitch limit.</summary>
	[Fact]
	public void TheFirstDragAfterTheIntroGoesOnFromAViewLeftAndUp ()
	{
		Helpscene s = Open ("Helplevel1", 1, 300, V (20, 0));
		Seconds (5.1f);
		// This drag falls while the follow camera is still settling.
		Drag (V (900, 400), V (-3, 5), 3);
		Seconds (1);
		Vector3 before = s.Maincam.transform.forward;
		Drag (V (900, 400), V (-1, 0), 1);
		// A dot product above 0.998 means the one-pixel drag turned the view by less than about
		// 3.6°, so it did not jump to a limit.
		Assert.True (Vector3.Dot (before, s.Maincam.transform.forward) > 0.998f);
		NoScriptErrors ();
	}

	// ---- 2. Helplevel1 --------------------------------------------------------------------------

	[Fact]
	public void Helplevel1StepsFollowDragDockZoomShotAndKillThenTapLoadsHelplevel2 ()
	{
		Helpscene s = Open ("Helplevel1", 1, 300, V (20, 0));
		Level1help help = Level1help.Mee;
		// At 7.2 s the intro is over and the tutorial is waiting on step 1, the drag.
		Seconds (7.2f);
		Assert.Equal (1, help.Helpcount);
		// A 100-pixel drag to the left completes step 1.
		Drag (V (900, 400), V (-10, 0), 10);
		Assert.Equal (2, help.Helpcount);

		// Dock opens the scope rig and switches its own collider off.
		Touch (s.Uicam, s.Dock);
		Seconds (1);
		Assert.Equal (3, help.Helpcount);
		Assert.True (s.Fpssetup.activeSelf);
		Assert.False (On (s.Dock));

		Seconds (1);
		Touch (s.Uicam, s.Zoom);
		Assert.Equal (4, help.Helpcount);
		Assert.False (On (s.Zoom));

		Seconds (1.5f);
		// The shot kills the one enemy at once, before the follow bullet has finished.
		Touch (s.Uicam, s.Fire);
		Assert.Equal (5, help.Helpcount);
		Assert.Equal (1, s.Level.Enemieskilled);

		// Taptocontinue shows only once the kill sequence ends, so this waits up to 20 s; by then
		// Zoom and Dock are on again and Swap has moved on screen.
		Until (() => help.Taptocontinue.activeSelf, 20);
		Assert.Equal (6, help.Helpcount);
		Assert.True (On (s.Zoom));
		Assert.True (On (s.Dock));
		Assert.Equal (6.96f, s.Swap.transform.localPosition.x);
		// The Tap goes through the Loading scene, with Helplevel2 stored as the level to load
		// next.
		Touch (s.Uicam, s.Tap);
		Assert.Equal ("Loading", Loaded.Last ());
		Assert.Equal ("Helplevel2", Loading.Levelname);
		NoScriptErrors ();
	}

	[Fact]
	public void ADragBeforeTheIntroTextEndsIsLost ()
	{
		Open ("Helplevel1", 1, 300, V (20, 0));
		// At 6 s the intro text is still showing (the main test waits 7.2 s), so this drag must
		// not advance the step count.
		Seconds (6);
		Drag (V (900, 400), V (-10, 0), 10);
		Seconds (2);
		Assert.Equal (1, Level1help.Mee.Helpcount);
		NoScriptErrors ();
	}

	[Fact]
	public void OnAHelpLevelThePlayerCannotDieNorRunOutOfTime ()
	{
		// The 3-second limit is shorter than the 5 s this test runs, so a help level that could
		// time out would do so here.
		Helpscene s = Open ("Helplevel1", 1, 3, V (20, 0));
		Seconds (1);
		// An enemy gun's hits, as AIshoot sends them.
		s.Player.gameObject.SendMessageUpwards ("Checkhealth", 60f, SendMessageOptions.DontRequireReceiver);
		s.Player.gameObject.SendMessageUpwards ("Checkhealth", 60f, SendMessageOptions.DontRequireReceiver);
		// Two hits of 60 leave Health at 20 and the player still alive.
		Assert.Equal (20f, s.Player.Health);
		Seconds (4);
		Assert.False (s.Player.Isplayerdead);
		Assert.False (s.Player.Istimeout);
		Assert.False (s.Level.Stoptimer);
		// No scene besides the help level itself was requested, so neither a death nor a timeout
		// screen was loaded.
		Assert.Equal (new[] { "Helplevel1" }, Loaded);
		NoScriptErrors ();
	}

	// ---- 3. Helplevel2 --------------------------------------------------------------------------

	[Fact]
	public void Helplevel2StepsFollowMedikitKnifeMoveAndMeleeThenTapStoresTheTutorialAsSeenAndOpensTheMenu ()
	{
		// Three kills are needed: Enemy1 at (5, 0, 3) for the knife, Enemy2 at (3, 0, 10) for the
		// melee after the move, and Enemy3 at (20, 0, 9) for the sniper.
		Helpscene s = Open ("Helplevel2", 3, 300, V (5, 0, 3), V (3, 0, 10), V (20, 0, 9));
		Level2help help = Level2help.Mee;
		// These counts are read before any tutorial step, so they come from loading the level and
		// not from the test.
		Assert.Equal (3, PlayerPrefs.GetInt (Upgradepage.Knifesavailable));
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Medikitavailable));
		Seconds (6.5f);
		Assert.Equal (1, help.Helpcount);
		// The player starts this tutorial at 20 health, so the medikit step has something to
		// restore.
		Assert.Equal (20f, s.Player.Health);

		// Using the medikit restores Health to 100 and uses up the one saved medikit.
		Touch (s.Uicam, s.Medikit);
		Assert.Equal (2, help.Helpcount);
		Assert.Equal (100f, s.Player.Health);
		Assert.Equal (0, PlayerPrefs.GetInt (Upgradepage.Medikitavailable));

		Seconds (1);
		Touch (s.Uicam, s.Knife);
		Assert.Equal (3, help.Helpcount);
		GameObject icon = s.Enemies[0].GetComponent<DisableplayerAI> ().Knifeicon;
		Assert.True (icon.activeSelf);
		// Tapping Enemy1's knife icon through the UI camera throws a knife, and the kill lowers
		// the saved knives from 3 to 2.
		Touch (s.Uicam, icon);
		Seconds (2);
		Assert.Equal (4, help.Helpcount);
		Assert.Equal (2, PlayerPrefs.GetInt (Upgradepage.Knifesavailable));
		Assert.Equal (1, s.Level.Enemieskilled);

		// The move point is tapped through the main camera and not the UI camera, because it is a
		// world object.
		Touch (s.Maincam.GetComponent<Camera> (), s.Movepoint);
		Until (() => help.Helpcount == 5, 3);
		Assert.True (Vector3.Distance (V (0, 0, 9), s.Player.transform.position) < 1.25f);

		// Melee is tapped only once the prompt shows and the needle has crossed the yellow zone
		// once.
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
		// The final Tap stores the tutorial as shown, flags the upgrade page as reached from a
		// help level and loads Menu through Loading.
		Assert.Equal ("true", PlayerPrefs.GetString (Premenu.Isshown));
		Assert.True (Upgradepage.Isfromhelplevel);
		Assert.Equal ("Loading", Loaded.Last ());
		Assert.Equal ("Menu", Loading.Levelname);
		NoScriptErrors ();
	}
	// ---- 4. Gun-buying arrows -------------------------------------------------------------------

	sealed class Upgradescreen
	{
		public Purchasegun Arrows;
		public GameObject Snipertab, Assaulttab, Buy, Startmission;
	}

	/// <summary>A gun's upgrade data (two magazine and scope upgrades, a silencer) and cost texts.</summary>
	static void Gunsetup (GameObject go, int number, bool sniper, TextMesh[] costs)
	{
		var g = go.AddComponent<Gunupgradesetup> ();
		g.Gunnumber = number;
		g.Issnipergun = sniper;
		// The ammo and scope costs share one array, and so do reload time and stability below, so
		// changing one of a pair changes the other.
		g.Gunammocost = g.Gunscopecost = new float[] { 500, 1000 };
		g.Gunammovalues = new float[] { 15, 20 };
		g.Gunscopevalues = new float[] { 10, 8, 6 };
		g.Gunsielncercost = new float[] { 800 };
		g.Reloadtime = g.Stability = new float[] { 2, 1.5f, 1 };
		g.Power = new float[] { 0.45f, 0.55f, 0.65f };
		g.Initialmagazines = "10";
		g.Ammoscosttext = costs[0];
		g.Scopecosttext = costs[1];
		g.Silencercosttext = costs[2];
	}

	/// <summary>
	/// The upgrade screen of the Menu scene, with the saves a first launch writes and 10000 coins:
	/// Upgradepage, Armorpage and Equipmentpage on the menu camera, the side buttons, Buy and
	/// Startmission under "Upgrade", six guns of each kind, the sniper and assault sets with their
	/// NextBtn/PrevBtn, Currentupgradespage, Menusounds, Storepage, and Purchasegun with its arrow.
	/// The buttons the arrow leads to later (NextBtn, Buy, Startmission) start with their colliders
	/// off: the tutorial turns each on.
	/// </summary>
	static Upgradescreen Upgrade (bool sniper)
	{
		// 10000 coins, enough to buy the second sniper, which the arrow test checks by the unlock
		// save turning from "100000" to "110000".
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 10000);
		PlayerPrefs.SetString (Upgradepage.Snippergunsunlocked, "100000");
		PlayerPrefs.SetString (Upgradepage.Assaultgunsunlocked, "100000");
		foreach (string key in new[] { Upgradepage.Snippergunammo, Upgradepage.Snippergunscope, Upgradepage.Snippergunsilent, Upgradepage.Assalutgunammo, Upgradepage.Assalutgunscope, Upgradepage.Assalutgunsilent, Upgradepage.Equipmentunlocked, Upgradepage.Armorunlocked })
			PlayerPrefs.SetString (key, "000000");
		PlayerPrefs.SetString (Upgradepage.Puchaseallguns, "false");

		var u = new Upgradescreen ();
		// The menu camera stays inactive while Upgradepage, Armorpage and Equipmentpage are added
		// and set, and is activated at the end, followed by 1.5 s for start-up.
		GameObject cam = MainCamera ().gameObject;
		cam.SetActive (false);
		GameObject screen = Go (null, "Upgradescreen", Vector3.zero);
		GameObject side = Go (screen, "Upgrade", Vector3.zero);
		// The buttons sit at z 10 and beyond, in front of the menu camera, so taps can reach them.
		u.Snipertab = Go (side, "Sniperbtn", V (-6, 2, 10), Box);
		u.Assaulttab = Go (side, "Assaultbtn", V (-6, 1, 10), Box);
		u.Buy = Go (side, "Buy", V (3, -3, 10), Box);
		u.Startmission = Go (side, "Startmission", V (6, -4, 10), Box);
		GameObject upgrades = Go (screen, "Gunupgrades", Vector3.zero);
		// The three upgrade buttons and their Cost texts are built once, and every gun and
		// NextBtn/PrevBtn is handed the same three texts.
		TextMesh[] costs = new[] { "Ammoupgrade", "Scopeupgrade", "Silenceupgrade" }.Select ((n, i) =>
			Go (Go (upgrades, n, V (i, -4, 30), Box), "Cost", Vector3.zero, typeof (TextMesh)).GetComponent<TextMesh> ()).ToArray ();
		GameObject guns = Go (screen, "Allgunset", V (0, 0, 40));
		// Six guns of a kind, Kind1 to Kind6, numbered 1 to 6 at local x -3 to 2.
		Func<string, GameObject[]> gunset = kind => Enumerable.Range (0, 6).Select (i => {
			GameObject gun = Go (guns, kind + (i + 1), V (i - 3, 0));
			Go (gun, "Image", Vector3.zero, typeof (SpriteRenderer));
			Gunsetup (gun, i + 1, kind == "Sniper", costs);
			return gun;
		}).ToArray ();
		GameObject sniperset = Go (screen, "Snipergunset", V (0, -2, 10)), assaultset = Go (screen, "Assaultgunset", V (0, -2, 10));
		// Every set gets a NextBtn at x 4 and a PrevBtn at x -4, each carrying gun number 1 data.
		foreach (GameObject set in new[] { sniperset, assaultset })
			foreach (string button in new[] { "NextBtn", "PrevBtn" })
				Gunsetup (Go (set, button, V (button == "NextBtn" ? 4 : -4, -2), Box), 1, set == sniperset, costs);

		var page = cam.AddComponent<Upgradepage> ();
		page.Sniperguns = gunset ("Sniper");
		page.Assaultguns = gunset ("Assault");
		// Both kinds share one names array, "Gun 1" to "Gun 6".
		page.Snipergunnames = page.Assaultgunnames = Enumerable.Range (1, 6).Select (i => "Gun " + i).ToArray ();
		page.Snipergunset = sniperset;
		page.Assaultgunset = assaultset;
		page.Sniperbtn = u.Snipertab;
		page.Assaultbtn = u.Assaulttab;
		page.Buybtn = u.Buy;
		page.startMissionBtn = u.Startmission;
		var armor = cam.AddComponent<Armorpage> ();
		// One empty entry in each armor and equipment text array.
		armor.Nameofarmors = armor.Detail1 = armor.Detail2 = armor.Detail3 = new[] { "" };
		var equipment = cam.AddComponent<Equipmentpage> ();
		equipment.Nameofequipments = equipment.Detail1 = equipment.Detail2 = equipment.Detail3 = new[] { "" };
		Make ("Currentupgradespage", typeof (Currentupgradespage));
		Make ("Menusounds", typeof (Menusounds)).GetComponent<Menusounds> ().Clips = Enumerable.Range (0, 5).Select (i => new AudioClip ()).ToArray ();
		Make ("Store", typeof (Storepage)).GetComponent<Storepage> ().Cam = cam;

		u.Arrows = Make ("Purchasegun", typeof (Purchasegun)).GetComponent<Purchasegun> ();
		u.Arrows.Issniper = sniper;
		// Helparrow comes from Purchasegun itself, so it only needs a SpriteRenderer added.
		u.Arrows.Helparrow.AddComponent<SpriteRenderer> ();
		u.Arrows.ProfileSniperbtn = u.Snipertab;
		u.Arrows.ProfileAssaultbtn = u.Assaulttab;
		u.Arrows.Sniperbtn2 = sniperset.transform.Find ("NextBtn").gameObject;
		u.Arrows.Assaultbtn2 = assaultset.transform.Find ("NextBtn").gameObject;
		u.Arrows.Buybtn = u.Buy;
		u.Arrows.Startmissionbtn = u.Startmission;
		// These four colliders start off; the test checks the tutorial switching each one on at
		// its step.
		foreach (GameObject later in new[] { u.Arrows.Sniperbtn2, u.Arrows.Assaultbtn2, u.Buy, u.Startmission })
			later.GetComponent<BoxCollider> ().enabled = false;
		cam.SetActive (true);
		Seconds (1.5f);
		return u;
	}

	[Fact]
	public void GunBuyingArrowsFollowSniperTabGunBuyAndEquipEndingOnStartmission ()
	{
		Upgradescreen u = Upgrade (true);
		Transform arrow = u.Arrows.Helparrow.transform;
		GameObject next = u.Arrows.Sniperbtn2;
		// Step 1: the sniper tab turns on the sniper NextBtn and moves the arrow to (-3.5, -2.17),
		// tilted 32°.
		Tap (u.Snipertab);
		Seconds (2.5f);
		Assert.Equal (1, u.Arrows.Helpcount);
		Assert.True (On (next));
		Assert.Equal (V (-3.5f, -2.17f), arrow.localPosition);
		Assert.Equal (32f, arrow.eulerAngles.z, 3);

		// Step 2: NextBtn goes off again, Buy comes on, and the arrow turns to 90° over Buy.
		Tap (next);
		Seconds (1);
		Assert.Equal (2, u.Arrows.Helpcount);
		Assert.False (On (next));
		Assert.True (On (u.Buy));
		Assert.Equal (V (1.72f, -1.328f), arrow.localPosition);
		Assert.Equal (90f, arrow.eulerAngles.z, 3);

		// Step 3: the second sniper is bought, the sniper tab is switched off, and Buy stays on
		// for the equip step while Startmission stays off.
		Tap (u.Buy);
		Seconds (1);
		Assert.Equal (3, u.Arrows.Helpcount);
		Assert.Equal ("110000", PlayerPrefs.GetString (Upgradepage.Snippergunsunlocked));
		Assert.False (On (u.Snipertab));
		Assert.True (On (u.Buy));
		Assert.False (On (u.Startmission));

		// Step 4: equipping gives Selectedsnipergun 8, turns Startmission on and moves the arrow
		// to (3.15, -3.22).
		Tap (u.Buy);
		Seconds (1);
		Assert.Equal (4, u.Arrows.Helpcount);
		Assert.Equal (8, Upgradepage.Selectedsnipergun);
		Assert.True (On (u.Startmission));
		Assert.Equal (V (3.15f, -3.22f), arrow.localPosition);
		NoScriptErrors ();
	}

	[Fact]
	public void ArrowStepsAreIgnoredWhilePurchasegunIsInactive ()
	{
		Upgradescreen u = Upgrade (true);
		// With Purchasegun inactive, the tab tap must leave the step count at 0 and NextBtn off.
		u.Arrows.gameObject.SetActive (false);
		Tap (u.Snipertab);
		Seconds (1);
		Assert.Equal (0, u.Arrows.Helpcount);
		Assert.False (On (u.Arrows.Sniperbtn2));
		NoScriptErrors ();
	}

	[Fact]
	public void AnAssaultTutorialFollowsTheAssaultTabOnly ()
	{
		Upgradescreen u = Upgrade (false);
		// An assault tutorial ignores the sniper tab, and the assault tab turns on the assault
		// NextBtn only.
		Tap (u.Snipertab);
		Seconds (1);
		Assert.Equal (0, u.Arrows.Helpcount);
		Tap (u.Assaulttab);
		Seconds (1);
		Assert.Equal (1, u.Arrows.Helpcount);
		Assert.True (On (u.Arrows.Assaultbtn2));
		Assert.False (On (u.Arrows.Sniperbtn2));
		Tap (u.Arrows.Assaultbtn2);
		Seconds (1);
		Assert.Equal (2, u.Arrows.Helpcount);
		Assert.True (On (u.Buy));
		NoScriptErrors ();
	}
}
