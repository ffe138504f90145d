/*
 * Exercises a level's world objects end to end: each test builds a scene from the small static
 * builders, plays the mission intro, then drives touches and simulated seconds and checks
 * positions, tags, active flags, animator values and which scene group loads. The constructor
 * resets static fields that menus and earlier levels leave behind, so every test starts from level
 * 3 with the default sniper. Level has to run before anything that reads Player.Mee, UIcontrol.Mee
 * or Checkwaypoints.Mee. Intro follows scene building and comes before any tap, since the mission
 * text holds the level until its Ok button is touched.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The level's world objects: moving, mission points, hostages, helicopter, road bombs, barrels, kill camera.</summary>
public class WorldTests : Play
{
	public WorldTests ()
	{
		// What the menus and the previous level leave behind: level 3 (not sniper mode), the
		// default sniper with its upgrade values, full health, and statics back at their start.
		Leveltarget.xmlDoc = null;
		Levelselection.Selectedlevel = 3;
		Upgradepage.Selectedsnipergun = 7;
		Sniper.Powervalue = 50; Sniper.Magazinesvalue = 10; Sniper.Scopevalue = 10;
		Player.Availableinitialhealth = 100; Player.Availablearmorhealth = 0;
		// These are static fields, so a stopped vehicle, a scope offset or a bullet hit left over
		// from a previous test would otherwise carry into this one.
		Vehicle.Isstop = false; Camrotate.Diff = 0; Disablebullet.Collisionobj = null; Pausescreen.Ismute = false;
		// A fixed seed makes any use of UnityEngine.Random by the scripts repeat from run to run.
		UnityEngine.Random.InitState (7);
	}

	// ---- Scene builders ----

	/// <summary>An object with the scripts added while it is inactive, so fields set in 'set' are there for Awake.</summary>
	static T Add<T> (string name, Vector3 pos, Action<T> set = null, Transform parent = null) where T : Component
	{
		var go = new GameObject (name);
		// Deactivating first defers Awake and OnEnable until SetActive (true), so the values set
		// by the callback are already in place when they run; on an active object Awake would run
		// inside AddComponent and see defaults.
		go.SetActive (false);
		if (parent != null) go.transform.parent = parent;
		// pos is a world position whether or not a parent is given.
		go.transform.position = pos;
		T c = go.AddComponent<T> ();
		set?.Invoke (c);
		go.SetActive (true);
		return c;
	}

	static Vector3 V (float x, float y, float z) { return new Vector3 (x, y, z); }

	static GameObject Obj (string name, Vector3 pos, Transform parent = null, string tag = "Untagged")
	{
		// The tag is set in the initializer, and Unity throws when a tag is not defined in the
		// project.
		var go = new GameObject (name) { tag = tag };
		if (parent != null) go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}

	static GameObject Hidden (string name, Vector3 pos)
	{
		// Objects made here start inactive and are ones the scripts are expected to switch on,
		// such as explosions, a bomb not yet planted and the helicopter.
		GameObject go = Obj (name, pos);
		go.SetActive (false);
		return go;
	}

	static T Box<T> (GameObject go, bool trigger, float size = 1f) where T : Collider
	{
		T c = go.AddComponent<T> ();
		c.isTrigger = trigger;
		// Only a BoxCollider gets the uniform size; for a SphereCollider the size argument is
		// ignored and callers set radius on the returned collider, e.g. Box<SphereCollider>
		// (checker, true).radius = 0.5f.
		if (c is BoxCollider b) b.size = Vector3.one * size;
		return c;
	}

	/// <summary>
	/// The level every job plays in: mission data, the UI (its camera far off at x 1000 with the
	/// intro's Ok button and a Fire button), the waypoints, and the player at the origin facing +z
	/// with the follow camera behind. With a gun, the scope rig aims straight ahead along +z.
	/// </summary>
	static void Level (bool gun = false)
	{
		// Helicopterenemy is cleared so a level has no helicopter unless a test assigns one
		// afterwards, as the helicopter test does.
		Make ("Leveltarget", typeof (Leveltarget)).GetComponent<Leveltarget> ().Helicopterenemy = null;
		GameObject level = Obj ("Level", Vector3.zero);
		// Checkwaypoints.Mee is read on the next line, so the waypoints object must exist before
		// any waypoint cube can be parented under it.
		Add<Checkwaypoints> ("Waypoints", Vector3.zero, null, level.transform);
		Obj ("Cube1", V (10, 0, 15), Checkwaypoints.Mee.transform);
		Make ("Changeweapon", typeof (Changeweapon));
		UIcontrol ui = Make ("UIsetup", typeof (AudioSource), typeof (UIcontrol)).GetComponent<UIcontrol> ();
		// The UI camera, its text and the buttons sit around x 1000, away from the level's objects
		// near the origin; Touch projects button positions through this camera.
		ui.Cam.transform.position = V (1000, 0, 0);
		ui.Initialtext.transform.position = V (1000, 0, 0);
		// Okbtn is a child of the mission text, which is how Intro finds it with Find ("Okbtn").
		Button ("Okbtn", V (1000, 0, 10), ui.Initialtext.transform);
		// Fire sits below Ok, and the move test puts Dock above at y 3, so the three project to
		// different screen points.
		Button ("Fire", V (1000, -3, 10));

		// The tag and layer are set before any script is added, because AddComponent on an active
		// object runs Awake at once.
		var pl = new GameObject ("Player") { tag = "Player", layer = 11 };
		pl.AddComponent<NavMeshAgent> ();
		pl.AddComponent<CapsuleCollider> ();
		pl.AddComponent<AIMOVE> ();
		Player p = pl.AddComponent<Player> ();
		// The follow camera's goal is 0.75 right, 1 up and 4 behind the player; the move test
		// expects the camera to end 3 to 7 units away and behind.
		p.Campos = new[] { Obj ("Campos", V (0.75f, 1, -4), pl.transform) };
		Make ("Playersounds", typeof (Playersounds));
		GameObject cam = Obj ("Main Camera", V (0.75f, 0.3f, -5), null, "MainCamera");
		cam.AddComponent<Camera> ();
		cam.AddComponent<Camfollow> ();
		// Movetothis is handed this same Camera component.
		cam.AddComponent<Movetothis> ().Cam = cam.GetComponent<Camera> ();
		p.Maincam = cam;
		// Without a gun, Player.Fpssetup and Followbulletsetup stay unset; Shoot reads Fpssetup,
		// so shooting tests use Level (true).
		if (!gun) return;

		GameObject fps = Obj ("Fpssetup", Vector3.zero);
		// These tags are looked up elsewhere, e.g. the scope is turned through FindWithTag
		// ("Cameraweapon"), so they must stay as they are.
		GameObject wcam = Obj ("Weapon Camera", Vector3.zero, fps.transform, "WeaponCamera");
		wcam.AddComponent<Camera> ();
		GameObject aim = Obj ("Cameraweapon", Vector3.zero, wcam.transform, "Cameraweapon");
		aim.AddComponent<Camera> ();
		// The sniper sits at the origin under the unrotated aim camera, so it fires along +z from
		// (0,0,0), the line most targets here are placed on.
		Sniper s = Add<Sniper> ("Sniper", Vector3.zero, null, aim.transform);
		// Zeroing both kick amounts keeps each shot on the same line as the one before it.
		s.kickUpside = s.kickSideways = 0;
		p.Fpssetup = fps;

		// The kill camera: a round flying along its right axis, which points where the scope aims,
		// and the camera that trails it.
		GameObject rig = Hidden ("Followbulletsetup", Vector3.zero);
		rig.transform.parent = aim.transform;
		// Euler (0,-90,0) maps the local right axis (1,0,0) to (0,0,1), so the round, starting 3
		// ahead, flies along its right axis toward +z while its forward points to -x.
		Rigidbody round = Add<Rigidbody> ("Round", V (0, 0, 3), r => {
			r.transform.rotation = Quaternion.Euler (0, -90, 0);
			// The trigger is 4 long along the round's local x, which is the direction of flight,
			// and 2 high.
			Box<BoxCollider> (r.gameObject, true).size = V (4, 2, 1);
			r.gameObject.AddComponent<Disablebullet> ();
		}, rig.transform);
		// The round's tip looks ahead: its down axis along the flight, its long box across it.
		GameObject bullet = Obj ("Bullet", round.transform.position, round.transform);
		// With forward = round forward (-x) and up = -round right (-z), the tip's down axis is
		// world +z, along the flight.
		bullet.transform.rotation = Quaternion.LookRotation (round.transform.forward, -round.transform.right);
		bullet.AddComponent<MeshRenderer> ();
		Box<BoxCollider> (bullet, true);
		bullet.AddComponent<Disablebulletnow> ();
		GameObject tip = Obj ("Bulletobj", round.transform.position, bullet.transform);
		tip.AddComponent<MeshRenderer> ();
		// The bullet camera starts 0.5 right, 0.3 up and 1 behind the rig; the kill-camera test
		// expects it to move past z -0.5 while trailing the round.
		Add<Camera> ("Bulletcam", V (0.5f, 0.3f, -1), c => {
			Followbullet f = c.gameObject.AddComponent<Followbullet> ();
			f.Target = round.gameObject; f.Bulletobj = tip;
			// Guns and Finalbullets are eight-slot arrays with the live entries in slot 7,
			// matching Upgradepage.Selectedsnipergun = 7 from the constructor.
			f.Guns = Slots (new GameObject ("Gun7")); f.Finalbullets = Slots (new GameObject ("Bullet7"));
		}, rig.transform);
		p.Followbulletsetup = rig;
		// Weaponmanager gets the same eight-slot layout with the real Sniper in slot 7.
		Make ("Weaponmanager", typeof (Weaponmanager)).GetComponent<Weaponmanager> ().Weapons = Slots (s.gameObject);
	}

	/// <summary>
	/// An enemy as the level has it: body (tag Enemy, layer 9) with its AI, shooting and kill
	/// handling, a head (Enemyhead) with its checker, the animated model, the gun and the muzzle.
	/// </summary>
	static MoveAI Enemy (string name, Vector3 pos, Action<MoveAI> set = null, Transform parent = null)
	{
		// Every part is built inside Add's callback, while the enemy is still inactive, so MoveAI,
		// AIshoot and DisableplayerAI wake with these fields already set.
		return Add<MoveAI> (name, pos, m => {
			GameObject e = m.gameObject;
			e.tag = "Enemy"; e.layer = 9;
			e.AddComponent<NavMeshAgent> ();
			e.AddComponent<CapsuleCollider> ();
			AIshoot shoot = e.AddComponent<AIshoot> ();
			shoot.Bulletefftct.AddComponent<AIbulletdisable> ();
			// The muzzle is a child 0.5 up and 0.6 ahead of the body, so it moves with the enemy.
			shoot.Shootpostion = Obj ("Muzzle", pos + V (0, 0.5f, 0.6f), e.transform);
			m.Playeranim = Obj ("Model", pos, e.transform).AddComponent<Animator> ();
			m.Playeranim.gameObject.AddComponent<BoxCollider> ();
			// A kinematic rigidbody lets the model's box be hit and take part in triggers without
			// physics moving it.
			m.Playeranim.gameObject.AddComponent<Rigidbody> ().isKinematic = true;
			Transform bone = m.Playeranim.transform;
			// Each new bone is a child of the previous one, all 0.8 above the feet, so after the
			// loop bone is Head.
			foreach (string b in new[] { "Hips", "Spine", "Neck", "Head" }) bone = Obj (b, pos + Vector3.up * 0.8f, bone).transform;
			bone.tag = "Enemyhead";
			// A 0.25 sphere on the bone tagged Enemyhead gives the head its own target apart from
			// the body's capsule.
			bone.gameObject.AddComponent<SphereCollider> ().radius = 0.25f;
			m.Headobj = Obj ("Headbone", bone.position, bone);
			GameObject checker = Add<Enemychecker> ("Enemychecker", bone.position, null, bone).gameObject;
			// The spotting test widens this radius to 5.5 so that the player, walking toward the
			// guard, enters it.
			Box<SphereCollider> (checker, true).radius = 0.5f;
			e.AddComponent<DisableplayerAI> ().Enemycheckerobj = checker;
			m.Gunobject = Obj ("Gun", pos, e.transform);
			m.Gunobject.AddComponent<BoxCollider> ().enabled = false;
			Obj ("GunShootingStand", pos, m.Gunobject.transform);
			m.Stayhere = true;
			// set runs after every default above, so a caller can override Stayhere or any part
			// built here.
			set?.Invoke (m);
		}, parent);
	}

	/// <summary>The eight gun slots, the level's sniper in slot 7.</summary>
	static GameObject[] Slots (GameObject seventh)
	{
		var slots = new GameObject[8];
		// Slots 0 to 6 get fresh placeholder objects, e.g. Slots (s) yields Slot0..Slot6 followed
		// by s at index 7.
		for (int i = 0; i < 8; i++) slots[i] = i == 7 ? seventh : new GameObject ("Slot" + i);
		return slots;
	}

	/// <summary>The mission text pauses the level at 5.75 s until the player taps its Ok button.</summary>
	static void Intro ()
	{
		// Six seconds runs past the 5.75 s pause, so the Ok button is up when it is touched.
		Seconds (6);
		Touch (UIcontrol.Mee.Initialtext.transform.Find ("Okbtn").gameObject);
	}

	/// <summary>A touch on a UI button, seen through UIcontrol's camera.</summary>
	static void Touch (GameObject button)
	{
		// The button's world position becomes a screen point through UIcontrol's camera, and one
		// simulation step lets the scripts read the touch.
		Input.SetTouches (new Touch { phase = TouchPhase.Began, position = UIcontrol.Mee.Cam.WorldToScreenPoint (button.transform.position) });
		Simulation.Step ();
	}

	/// <summary>Fire: the first tap brings up the scope, the next one shoots.</summary>
	static void Shoot ()
	{
		GameObject fire = GameObject.Find ("Fire");
		// Checking Fpssetup lets the same helper serve the first shot and later ones, e.g. the
		// helicopter test's second Shoot taps Fire only once.
		if (!Player.Mee.Fpssetup.activeSelf) {
			Touch (fire);
			Seconds (2);
		}
		Touch (fire);
	}

	/// <summary>A move point: tagged, with its arrow, as a trigger the player walks into.</summary>
	static Disablecollider Point (string name, Vector3 pos, string tag = "CanmoveLeft")
	{
		return Add<Disablecollider> (name, pos, d => {
			// The 3-unit trigger box is what the player's capsule enters on arrival; the four
			// object fields are cleared so each mission test sets only the ones it uses.
			d.tag = tag; d.Times = 1; Box<BoxCollider> (d.gameObject, true, 3);
			d.Bombobj = d.Nextpointtogo = d.Explosionobj = d.Cameraobj = null;
		});
	}

	void Levelended (string group)
	{
		// Exactly one scene load, Levelcomplete, must have happened; Checklevelstatus.Showgroup
		// then tells success from failure, e.g. Levelfail after the hostage dies.
		Assert.Equal (new[] { "Levelcomplete" }, Loaded);
		Assert.Equal (group, Checklevelstatus.Showgroup);
	}

	// ---- 1. Moving through the level ----

	[Fact]
	public void TappingAMovePointRunsThePlayerThereOpensThePointsAheadAndTheCameraFollows ()
	{
		Level ();
		// Cube2 ahead starts hidden and Cube1 behind starts shown; reaching Point1 is expected to
		// swap them.
		GameObject ahead = Obj ("Cube2", V (5, 0, 28), Checkwaypoints.Mee.transform), behind = GameObject.Find ("Cube1");
		Disablecollider near = Point ("Point1", V (-4, 0, 10));
		Disablecollider next = Point ("Point2", V (4, 0, 20), "CanmoveRight");
		Disablecollider taken = Point ("Point3", V (-4, 0, 28));
		// A trigger on Point3 overlaps a solid kinematic body on the same spot, which the test
		// expects to have turned Point3's tag to Canmoveidle by the end of the intro.
		Add<Checkcanmoveobject> ("Check", taken.transform.position, c => Box<BoxCollider> (c.gameObject, true), taken.transform);
		GameObject enemy = Obj ("Canmovechecker", taken.transform.position);
		Box<BoxCollider> (enemy, false).gameObject.AddComponent<Rigidbody> ().isKinematic = true;
		GameObject fps = Obj ("Fpssetup", Vector3.zero);
		// This test builds its own scope rig with a Camrotate instead of calling Level (true), and
		// turns it 90° aside so docking has to bring it back into line with the follow camera.
		Transform scope = Add<Camera> ("Weapon Camera", Vector3.zero, c => c.gameObject.AddComponent<Camrotate> (), fps.transform).transform;
		Obj ("Cameraweapon", Vector3.zero, scope);
		scope.rotation = Quaternion.Euler (0, 90, 0);
		Player.Mee.Fpssetup = fps;
		Intro ();
		Assert.True (behind.activeSelf);
		Assert.False (ahead.activeSelf);

		Tap (near.gameObject);
		// After 0.3 s the player runs with Animcount 2; 1.5 s later it has stopped with Animcount
		// 0 between z 8 and 9.5, short of Point1's z 10.
		Seconds (0.3f);
		Assert.True (Player.Mee.Isrunning);
		Assert.Equal (2, Player.Mee.Playeranim.GetInteger ("Animcount"));
		Seconds (1.5f);
		Assert.False (Player.Mee.Isrunning);
		Assert.Equal (0, Player.Mee.Playeranim.GetInteger ("Animcount"));
		Assert.InRange (Player.Mee.transform.position.z, 8f, 9.5f);
		Assert.False (behind.activeSelf);
		Assert.True (ahead.activeSelf);
		Transform cam = Player.Mee.Maincam.transform;
		Assert.InRange (Vector3.Distance (cam.position, Player.Mee.transform.position), 3f, 7f);
		Assert.True (cam.position.z < Player.Mee.transform.position.z);

		// The enemy standing on Point3 keeps it closed: tapping it moves nobody.
		Assert.Equal ("Canmoveidle", taken.tag);
		Tap (taken.gameObject);
		Seconds (1);
		Assert.False (Player.Mee.Isrunning);
		// Point2's tag, CanmoveRight, is expected to become the player's Movestring on arrival.
		Tap (next.gameObject);
		Seconds (2);
		Assert.InRange (Player.Mee.transform.position.z, 18f, 19.5f);
		Assert.Equal ("CanmoveRight", Player.Mee.Movestring);

		// Docking brings up the scope looking the way the follow camera looks.
		Touch (Button ("Dock", V (1000, 3, 10)));
		Seconds (1);
		Assert.True (fps.activeSelf);
		Assert.False (cam.gameObject.activeSelf);
		// A dot product above 0.9998 allows about 1.1° between the scope's and the follow camera's
		// forward.
		Assert.True (Vector3.Dot (scope.forward, cam.forward) > 0.9998f);
		NoScriptErrors ();
	}

	// ---- 2. Mission points ----

	/// <summary>The level's finishing animation: a hidden set with the animated player and its camera.</summary>
	static Finishcam Finish ()
	{
		// The finishing set sits ahead at z 50, and Set1 holds the animated Player whose Animcount
		// the extraction test expects to be 1.
		GameObject show = Obj ("Finishset", V (0, 0, 50));
		GameObject set = Obj ("Set1", show.transform.position, show.transform);
		Obj ("Player", set.transform.position, set.transform).AddComponent<Animator> ();
		Add<Finishinganim> ("Finishinganim", Vector3.zero, f => { f.Objecttoshow = show; f.Sets = new[] { Obj ("Set0", Vector3.zero, show.transform), set }; });
		// Finishcam starts at z 40, with Cd at z 60 to look at and Camgoal 5 above it to reach, so
		// after a few seconds its z passes 40.5 and it faces Cd.
		return Add<Finishcam> ("Finishcam", V (0, 2, 40), c => { c.Objecttolook = Obj ("Cd", V (0, 0, 60)); c.Camtoreach = Obj ("Camgoal", V (0, 5, 60)); }, show.transform);
	}

	/// <summary>
	/// Bombplace moves on to a next point, Bombdiffuse ends with the finishing animation, and
	/// Extractionpoint is run both ways.
	/// </summary>
	[Theory]
	[InlineData ("Bombplace", true, false)]
	[InlineData ("Bombdiffuse", false, true)]
	[InlineData ("Extractionpoint", true, false)]
	[InlineData ("Extractionpoint", false, true)]
	public void WalkingIntoAMissionPointPlaysItsMissionAndCompletesTheLevel (string name, bool next, bool finish)
	{
		Level ();
		Disablecollider point = Point (name, V (0, 0, 10));
		// Bombplace gets a hidden bomb the player is expected to reveal, Bombdiffuse a visible
		// one; extraction points get no bomb.
		if (name != "Extractionpoint") point.Bombobj = name == "Bombplace" ? Hidden ("Bomb", point.transform.position) : Obj ("Bomb", point.transform.position);
		point.Explosionobj = Hidden ("Explosion", point.transform.position);
		if (next) point.Nextpointtogo = Obj ("Nextpoint", V (0, 0, -6));
		Finishcam cam = finish ? Finish () : null;
		Intro ();

		Tap (point.gameObject);
		// 4.5 s after the tap no scene has loaded yet; the level is expected to end within the
		// next 18 s.
		Seconds (4.5f);
		Assert.Empty (Loaded);
		if (name == "Bombplace") {
			Assert.True (point.Bombobj.activeSelf);
			Assert.Equal (20, Player.Mee.Playeranim.GetInteger ("Animcount"));
		} else if (next) {
			// With a next point at z -6 the player turns back and stops between z -6 and -4.5.
			Assert.InRange (Player.Mee.transform.position.z, -6f, -4.5f);
		} else {
			// The finishing animation replaces the player's camera; its camera glides to its goal.
			Assert.False (Player.Mee.Maincam.activeSelf);
			Assert.True (cam.gameObject.activeInHierarchy);
			Assert.Equal (1, GameObject.Find ("Set1").transform.Find ("Player").GetComponent<Animator> ().GetInteger ("Animcount"));
			Assert.True (cam.transform.position.z > 40.5f);
			// Above 0.999 keeps the camera within about 2.6° of looking straight at Cd.
			Assert.True (Vector3.Dot (cam.transform.forward, (cam.Objecttolook.transform.position - cam.transform.position).normalized) > 0.999f);
		}
		Seconds (18);
		Levelended ("Levelcomplete");
		NoScriptErrors ();
	}

	[Fact]
	public void ABombLeftUndefusedBlastsWhenTheTimerRunsOutAndFailsTheLevel ()
	{
		Level ();
		Disablecollider point = Point ("Bombdiffuse", V (0, 0, 10));
		point.Bombobj = Obj ("Bomb", point.transform.position);
		point.Explosionobj = Hidden ("Explosion", point.transform.position);
		point.Cameraobj = Obj ("Blastcamera", V (0, 3, 0));
		Intro ();
		// Nothing is tapped: the bomb is still up after 172 s and gone within 4 more, with the
		// explosion and blast camera on, and the failed level loads 5 s after that.
		Seconds (172);
		Assert.True (point.Bombobj.activeSelf);
		Seconds (4);
		Assert.False (point.Bombobj.activeSelf);
		Assert.True (point.Explosionobj.activeSelf && point.Cameraobj.activeSelf);
		Assert.Empty (Loaded);
		Seconds (5);
		Levelended ("Levelfail");
		NoScriptErrors ();
	}

	// ---- 3. Hostages ----

	/// <summary>The hostage: her spot for an attacker in front of her, the point he aims at, her death camera.</summary>
	static Hostagehit Hostage (Vector3 pos)
	{
		return Add<Hostagehit> ("Hostage", pos, h => {
			h.tag = "Hostage";
			h.gameObject.AddComponent<Animator> ();
			h.gameObject.AddComponent<BoxCollider> ();
			// Her death camera sits 2 right, 2 up and 3 back from her.
			h.Cameraobj = Obj ("Hostagecamera", pos + V (2, 2, -3));
			// Hostagepos is 1.5 in front of her on -z, where the HostageAI2 enemy is expected to
			// end up within 2 units.
			Obj ("Hostagepos", pos + V (0, 0, -1.5f), h.transform);
			Obj ("Aimpos", pos, h.transform);
		});
	}

	/// <summary>
	/// Her death is read from the animator's state name, not from any health value.
	/// </summary>
	static bool Dead (Hostagehit h) { return h.GetComponent<Animator> ().CurrentState == "Hostage_Death"; }

	[Fact]
	public void WhenAGuardSpotsThePlayerTheAttackerRunsToTheHostageShootsHerAndTheLevelFails ()
	{
		Level ();
		Obj ("Cube2", V (5, 0, 30), Checkwaypoints.Mee.transform);
		// The 5.5 radius reaches from the guard at z 17 back to about z 11.5, toward where the
		// player walks to reach Point1.
		MoveAI guard = Enemy ("Guard", V (0, 0, 17), m => m.GetComponent<DisableplayerAI> ().Enemycheckerobj.GetComponent<SphereCollider> ().radius = 5.5f);
		// This enemy has HostageAI2 and starts with a stand point at z 40, which takes him past
		// the Aicheckpos trigger at z 30.
		MoveAI attacker = Enemy ("Attacker", V (-12, 0, 20), m => {
			m.gameObject.AddComponent<HostageAI2> ();
			m.Stayandshoot = true;
			m.Movepoint = Obj ("Standpoint", V (-12, 0, 40));
		});
		Add<Aicheckpos> ("Checkpoint", V (-12, 0, 30), c => Box<BoxCollider> (c.gameObject, true, 3));
		Hostagehit hostage = Hostage (V (8, 0, 24));
		Disablecollider point = Point ("Point1", V (0, 0, 12.5f));
		Intro ();

		// Walking into the guard's checker: he identifies the player, and 7 s later all attack.
		Tap (point.gameObject);
		Seconds (3);
		Assert.True (guard.Isseen);
		Assert.False (MoveAI.Isattacking);
		// Isattacking is a static on MoveAI, shared by every enemy, so one guard's alert is seen
		// by all.
		Seconds (7);
		Assert.True (MoveAI.Isattacking);
		// The attacker, sent to his stand point, gives it up at the checkpoint.
		Assert.False (attacker.Stayandshoot);
		Assert.False (Dead (hostage));
		// 13 s more brings him within 2 of Hostagepos, plays her death, turns on her camera and
		// turns off the player's.
		Seconds (13);
		Assert.True (Vector3.Distance (attacker.transform.position, hostage.transform.Find ("Hostagepos").position) < 2);
		Assert.True (Dead (hostage));
		Assert.True (hostage.Cameraobj.activeSelf);
		Assert.False (Player.Mee.Maincam.activeSelf);
		Seconds (5);
		Levelended ("Levelfail");
		NoScriptErrors ();
	}

	/// <summary>Alerted enemies that are free wait while more than three stand and shoot; a kill that
	/// leaves three sends them to stand points, a body still lying from the wait aside.</summary>
	[Fact]
	public void OnceThreeOrFewerStandAndShootAKillSendsTheFreeEnemiesToStandPoints ()
	{
		Level (true);
		// Speed 0 keeps these enemies where they were placed, so the scripted shots find them
		// there.
		Action<MoveAI> still = m => m.Speed = 0;
		MoveAI[] standing = new MoveAI[4];
		// Math.Sign is 0 for i = 0 and 1 otherwise, so Shooter0 stands at (8,0,12) and Shooter1 to
		// 3 at (-4,0,18), (-4,0,24) and (-4,0,30).
		for (int i = 0; i < 4; i++) standing[i] = Enemy ("Shooter" + i, V (8 - 12 * Math.Sign (i), 0, 12 + 6 * i), m => {
			m.Speed = 0; m.Stayandshoot = true; m.Movepoint = Obj ("Spot", m.transform.position);
		});
		MoveAI first = Enemy ("Guard1", V (-8, 0, 12), still);
		// Guard2's body is kept for 8 s, so it is still lying when Shooter0 is killed.
		MoveAI body = Enemy ("Guard2", V (0, 0, 12), m => { m.Speed = 0; m.GetComponent<DisableplayerAI> ().Timetodisable = 8; });
		MoveAI free = Enemy ("Guard3", V (20, 0, 30), still);
		Intro ();
		// The scope comes up looking ahead; the player then turns it onto the enemy and fires.
		Action<Vector3> shootAt = p => {
			if (!Player.Mee.Fpssetup.activeSelf) { Touch (GameObject.Find ("Fire")); Seconds (2); }
			// LookRotation treats p as a direction from the origin, where the scope sits, so the
			// aim passes through p.
			GameObject.FindWithTag ("Cameraweapon").transform.rotation = Quaternion.LookRotation (p);
			Shoot ();
			Seconds (1.5f);
		};
		// A shot up at (0,10,1) hits nobody but is expected to set Isattacking.
		shootAt (V (0, 10, 1));
		Assert.True (MoveAI.Isattacking);
		shootAt (first.transform.position);
		shootAt (body.transform.position);
		// Two kills while four still stand and shoot leave Guard3 free.
		Assert.True (first.Stopnow && body.Stopnow);
		Assert.False (free.Stayandshoot);
		// After 4 s, killing Shooter0 leaves three standing, so Guard3 is sent to a stand point;
		// Guard2's body, still inside its 8 s, is left out.
		Seconds (4);
		shootAt (standing[0].transform.position);
		Assert.True (standing[0].Stopnow);
		Assert.True (free.Stayandshoot);
		NoScriptErrors ();
	}

	/// <summary>
	/// One shot at the guard hurts him and 7 s later he shoots her; a second shot kills him first
	/// and she lives; raising her into the scope's line makes the first shot hit her.
	/// </summary>
	[Theory]
	[InlineData ("Guard", 1, true)]
	[InlineData ("Guard", 2, false)]
	[InlineData ("Hostage", 1, true)]
	public void AHurtGuardShootsTheHostageAfter7SecondsUnlessKilledAndHerDeathFailsTheLevel (string target, int shots, bool dies)
	{
		Level (true);
		MoveAI guard = Enemy ("Guard", V (0, 0, 20), m => {
			// Health 100 against the constructor's Powervalue 50 is the pairing under which one
			// shot is expected to leave him alive and two to kill him.
			m.Health = 100;
			m.Reachtarget = true;
			m.Movepoint = Obj ("Guardspot", m.transform.position);
			HostageAI h = m.gameObject.AddComponent<HostageAI> ();
			h.Playeranim = m.Playeranim;
		});
		// She kneels on a step between them, above the scope's line unless she stands in it.
		Hostagehit hostage = Hostage (V (0, target == "Hostage" ? 0 : 0.9f, 15));
		HostageAI ai = guard.GetComponent<HostageAI> ();
		ai.Targetobject = hostage.gameObject;
		Intro ();

		for (int i = 0; i < shots; i++) {
			Shoot ();
			Seconds (2);
		}
		Assert.Equal (target == "Hostage", Dead (hostage));
		// Her camera stays off after the player's own shot, even when that shot kills her.
		Assert.False (ai.Hostagecamera.activeSelf);
		if (target == "Guard") {
			Seconds (7);
			Assert.Equal (dies, Dead (hostage));
			Assert.Equal (dies, ai.Hostagecamera.activeSelf);
		}
		Seconds (5);
		if (dies) Levelended ("Levelfail");
		else Assert.Empty (Loaded);
		NoScriptErrors ();
	}

	[Fact]
	public void AGuardWalksToItsPointAtAQuarterOfItsSpeedEvenUnder4 ()
	{
		// No level is built: only a NavMeshAgent and HostageAI with Speed 2.
		HostageAI guard = Add<HostageAI> ("Guard", Vector3.zero, h => {
			h.gameObject.AddComponent<NavMeshAgent> ();
			h.Speed = 2;
			h.Movepoint = Obj ("Walkpoint", V (10, 0, 0));
		});
		// One step lets the component start before Walk is called directly.
		Simulation.Step ();
		guard.Walk ();
		NavMeshAgent agent = guard.GetComponent<NavMeshAgent> ();
		// Speed 2 becomes an agent speed of 2 / 4 = 0.5.
		Assert.Equal (0.5f, agent.speed);
		Assert.Equal (guard.Movepoint.transform.position, agent.destination);
		// Only the prefix is checked, so any AI_Walk state passes.
		Assert.StartsWith ("AI_Walk", guard.Playeranim.CurrentState);
		NoScriptErrors ();
	}

	// ---- 4. Helicopter enemy ----

	[Fact]
	public void TheFirstKillCallsInTheHelicopterWhichHoversWhenItsGunnerDiesAndFliesOffWhenHeIsGone ()
	{
		Level (true);
		// Guard1 stands on the scope's line at z 12, so the first Shoot kills him, and that first
		// kill brings in the hidden helicopter.
		MoveAI guard = Enemy ("Guard1", V (0, 0, 12));
		GameObject heli = Hidden ("Helicopter", V (40, 10, 60));
		Leveltarget.Mee.Helicopterenemy = heli;
		// The seat is 3 below the helicopter's origin, and the gunner is built as the helicopter's
		// child.
		Transform seat = Obj ("Seat", V (40, 7, 60), heli.transform).transform;
		MoveAI gunner = Enemy ("Gunner", seat.position, m => {
			m.Isonhelicopter = true;
			Helienemy h = m.gameObject.AddComponent<Helienemy> ();
			h.Enemypos = seat.gameObject; h.Helicopterobject = heli;
		}, heli.transform);
		Heliwing rotor = Add<Heliwing> ("Rotor", heli.transform.position, w => w.Timetofinish = 0.5f, heli.transform);
		Helimove move = heli.AddComponent<Helimove> ();
		move.Helienemyobj = gunner.gameObject;
		move.Helixtop = rotor.gameObject;
		// One hover point at (0,3,25) puts the seat at y 0, on the scope's line, so the gunner can
		// be shot straight ahead.
		move.Movepoints = new[] { Obj ("Hoverpoint", V (0, 3, 25)) };
		move.Finalpoint = Obj ("Leavepoint", V (-80, 30, 80));
		Intro ();
		Shoot ();
		Assert.True (guard.Stopnow);
		Assert.True (heli.activeSelf);
		Assert.Equal ("The boss is coming out.", UIcontrol.Mee.Initialtext.transform.Find ("Text").GetComponent<TextMesh> ().text);
		Seconds (5.5f);
		// Exact equality shows the helicopter has reached its hover point and stopped within 5.5
		// s.
		Assert.Equal (V (0, 3, 25), heli.transform.position);
		Assert.Equal (V (0, 0, 25), gunner.transform.position);

		Shoot ();
		Assert.True (gunner.Stopnow);
		Assert.Equal (2, Leveltarget.Mee.Enemieskilled);
		Quaternion spin = rotor.transform.rotation;
		// After the gunner's death it keeps hovering for 4 s with the rotor still turning.
		Seconds (4);
		Assert.Equal (V (0, 3, 25), heli.transform.position);
		Assert.NotEqual (spin, rotor.transform.rotation);
		Seconds (5);
		// Assert.False on a Unity object passes once it is destroyed, through UnityEngine.Object's
		// bool conversion.
		Assert.False (gunner);
		Assert.Equal (move.Finalpoint.transform.position, heli.transform.position);
		Seconds (1);
		Assert.False (heli);
		NoScriptErrors ();
	}

	// ---- 5. Road bombs and the vehicle ----

	/// <summary>
	/// A road level: the road along x at z 20, a bomb beside it in the scope's line, and a convoy of
	/// two vans driving along +x, one of them flagged as the mission's vehicle.
	/// </summary>
	static Bombexplosion Road (string bombname, bool stops)
	{
		// The road's box is 300 long along x, 10 wide and 1 thick, its top at y -2.5, under the
		// vans at z 20.
		Obj ("Road", V (0, -3, 20)).AddComponent<BoxCollider> ().size = V (300, 1, 10);
		// The bomb at z 10 lies on the scope's line, and Makevalue carries whether the test
		// expects its blast to stop the flagged van.
		GameObject bomb = Obj (bombname, V (0, 0, 10));
		bomb.AddComponent<BoxCollider> ();
		bomb.AddComponent<MeshRenderer> ();
		Bombexplosion b = bomb.AddComponent<Bombexplosion> ();
		b.Makevalue = stops;
		b.Explosionobj = Hidden ("Blast", bomb.transform.position);
		b.Stopingobj = Obj ("Barrier", V (30, 0, 20));
		var vans = new GameObject[2];
		var flags = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// Vans start at x -60 and -70; Euler (0,90,0) turns their forward to +x.
			vans[i] = Add<Vehicle> ("Van", V (-60 - 10 * i, 0, 20), v => v.transform.rotation = Quaternion.Euler (0, 90, 0)).gameObject;
			GameObject body = Obj ("Base", vans[i].transform.position, vans[i].transform, "Enemy");
			body.AddComponent<BoxCollider> ();
			body.AddComponent<Rigidbody> ().isKinematic = true;
			flags[i] = Obj ("Flag", vans[i].transform.position, vans[i].transform);
		}
		// Enemyvan gets both vans and their flags; the tests expect exactly one flag shown, on
		// Vehicle.Mee, which has Checkforthis set.
		Add<Enemyvan> ("Convoy", Vector3.zero, e => { e.Mainwheels = vans; e.Flags = flags; });
		return b;
	}

	[Theory]
	[InlineData (true, "Levelcomplete")]
	[InlineData (false, "Levelfail")]
	public void ShootingTheRoadBombBlastsItAndTheLevelEndsOnWhetherTheFlaggedVanStopped (bool stops, string group)
	{
		Level (true);
		Bombexplosion bomb = Road ("Explosionbomb", stops);
		Intro ();
		var marked = Vehicle.Mee;
		Assert.True (marked.Checkforthis);
		Assert.True (marked.transform.Find ("Flag").gameObject.activeSelf);
		Assert.Single (Array.FindAll (UnityEngine.Object.FindObjectsOfType<Vehicle> (), v => v.transform.Find ("Flag").gameObject.activeSelf));

		Shoot ();
		Assert.True (Player.Mee.Followbulletsetup.activeSelf);
		Seconds (5.5f);
		Assert.False (bomb.GetComponent<Renderer> ().enabled);
		Assert.True (bomb.Cameraobj.activeSelf);
		float x = marked.transform.position.x;
		Seconds (1);
		// Comparing x one second apart tells a stopped van, whose x is unchanged, from one still
		// driving.
		Assert.Equal (stops, marked.transform.position.x == x);
		Assert.Empty (Loaded);
		Seconds (9);
		Levelended (group);
		NoScriptErrors ();
	}

	[Fact]
	public void TheSafeBombBlastsWithoutEndingTheLevelAndTheVanReachingTheCameraFailsIt ()
	{
		Level (true);
		// For Explosionbomb_Save the shot blasts the bomb at once with no kill camera.
		Bombexplosion bomb = Road ("Explosionbomb_Save", false);
		// A van reaching this 4-unit trigger at x 60 on the road turns on Vancamera.
		Enablecam end = Add<Enablecam> ("Endcamera", V (60, 0, 20), c => Box<BoxCollider> (c.gameObject, true, 4));
		end.Frontwheel = null;
		end.Camerobj = Obj ("Vancamera", V (60, 3, 10));
		Intro ();

		Shoot ();
		Assert.False (Player.Mee.Followbulletsetup.activeSelf);
		Assert.True (bomb.Explosionobj.activeSelf);
		Assert.False (bomb.GetComponent<Renderer> ().enabled);
		Seconds (6);
		// The barrier has tipped to 30° about z, compared to one decimal place.
		Assert.Equal (30f, bomb.Stopingobj.transform.eulerAngles.z, 1);
		Assert.False (end.Camerobj.activeSelf);
		Seconds (3);
		Assert.True (end.Camerobj.activeSelf);
		Assert.Single (UnityEngine.Object.FindObjectsOfType<Vehicle> ());
		Assert.Empty (Loaded);
		Seconds (7);
		Levelended ("Levelfail");
		NoScriptErrors ();
	}

	// ---- 6. Barrels ----

	[Fact]
	public void ShootingAnExplosiveBarrelKillsTheEnemiesInReachHurtsThePlayerNearItAndAlertsTheRest ()
	{
		Level (true);
		// Explosionbarell marks the barrel as explosive; after the blast the test expects its tag
		// to be Normalbarell.
		GameObject barrel = Obj ("Barrel", V (0, 0, 8), null, "Explosionbarell");
		barrel.AddComponent<BoxCollider> ();
		barrel.AddComponent<MeshRenderer> ();
		GameObject blast = Hidden ("Explosionpar", barrel.transform.position);
		blast.AddComponent<Bombeffect> ();
		barrel.AddComponent<Barellblast> ().Explosionpar = blast;
		// Guard1 is 5 from the barrel (3 across, 4 ahead), Guard2 about 29.7 and Guard3 about 60:
		// the first two are expected to die and the third only to be alerted.
		MoveAI near = Enemy ("Guard1", V (3, 0, 12)), inreach = Enemy ("Guard2", V (-20, 0, 30)), far = Enemy ("Guard3", V (60, 0, 10));
		Intro ();

		Shoot ();
		// One more step lets the blast's effects apply before they are checked.
		Simulation.Step ();
		Assert.False (barrel.GetComponent<Renderer> ().enabled);
		Assert.True (barrel.GetComponent<Barellblast> ().Brokenobj.activeSelf);
		Assert.Equal ("Normalbarell", barrel.tag);
		Assert.True (near.Stopnow && inreach.Stopnow);
		Assert.Equal ("/ 2", UIcontrol.Mee.Noofenemieskilled.text);
		// The player at the origin is 8 from the barrel, close enough for the health bar to shrink
		// below full scale.
		Assert.True (UIcontrol.Mee.Playerhealth.transform.localScale.x < 1);
		Seconds (0.5f);
		Assert.True (MoveAI.Isattacking);
		Assert.False (far.Stopnow);
		Assert.NotEqual ("Stay", far.Playerstate);
		NoScriptErrors ();
	}

	// ---- 7. Kill camera ----

	[Fact]
	public void TheLastKillFollowsTheBulletInSlowMotionToTheTargetThenCompletesTheLevel ()
	{
		Level (true);
		MoveAI target = Enemy ("Target1", V (0, 0, 10));
		Intro ();

		Shoot ();
		GameObject rig = Player.Mee.Followbulletsetup;
		Transform cam = rig.transform.Find ("Bulletcam"), round = rig.transform.Find ("Round"), tip = round.Find ("Bullet/Bulletobj");
		Assert.True (rig.activeSelf);
		// A timeScale of 0.25 is the slow motion; it is expected back at 1 once the round reaches
		// the target.
		Assert.Equal (0.25f, Time.timeScale);
		Seconds (3.5f);
		// The camera trails the round, looking at it, in slow motion.
		Assert.True (round.position.z > 3 && cam.position.z > -0.5f);
		// Above 0.999 keeps the trailing camera within about 2.6° of looking at the round's tip.
		Assert.True (Vector3.Dot (cam.forward, (tip.position - cam.position).normalized) > 0.999f);
		Assert.Equal (0.25f, Time.timeScale);
		Assert.False (target.GetComponent<DisableplayerAI> ().Isdestroyed);
		Seconds (2);
		Assert.True (target.GetComponent<DisableplayerAI> ().Isdestroyed);
		Assert.False (target.Playeranim.enabled);
		Assert.False (round.gameObject.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("/ 1", UIcontrol.Mee.Noofenemieskilled.text);
		// 2.5 s after the hit the rig is off and the main camera back; 1.5 s later Levelcomplete
		// loads.
		Seconds (2.5f);
		Assert.False (rig.activeSelf);
		Assert.True (Player.Mee.Maincam.activeSelf);
		Assert.Empty (Loaded);
		Seconds (1.5f);
		Levelended ("Levelcomplete");
		NoScriptErrors ();
	}
}
