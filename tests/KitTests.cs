// The level scene's kit and overlays: knives, bombs, the buy panels, the medikit, the melee takedown,
// the pause screen with its sound switch, and the back key. Each test builds the level from the
// scripts its job touches, opens it as the player does (mission text, OK) and plays the job by taps.
using System.Linq;
using UnityEngine;
using Xunit;

public class KitTests : Play
{
	/// <summary>
	/// Level fills these three prefabs and Enemy hands them to each enemy's DisableplayerAI, so
	/// Level must run before Enemy.
	/// </summary>
	static GameObject knifeTarget, bombTarget, healthbar;

	public KitTests ()
	{
		// Static game state carries over between tests, so each one is reset to level 3, theme 0,
		// full health, no armour, sound on and takedown set 1.
		Leveltarget.xmlDoc = null;
		Levelselection.Selectedlevel = 3;
		Levelselection.Selectedthemenumber = 0;
		Player.Availableinitialhealth = 100;
		Player.Availablearmorhealth = 0;
		Pausescreen.Ismute = false;
		Meleepage.Meleecountselected = 1;
		Opponentmelee.Meleeopponent = null;
		UIcontrol.Targetobjecttotrace = null;
	}

	// ---- The level scene ------------------------------------------------------------------------

	static GameObject Obj (string name, Vector3 at, Transform parent = null, string tag = null, int layer = 0)
	{
		var go = new GameObject (name) { layer = layer };
		if (tag != null) go.tag = tag;
		// Parenting with worldPositionStays false and then setting the world position means at is
		// always a world position, whatever the parent.
		if (parent != null) go.transform.SetParent (parent, false);
		go.transform.position = at;
		return go;
	}

	static TextMesh Label (string name, Transform parent) { return Obj (name, parent.position, parent).AddComponent<TextMesh> (); }

	/// <summary>Mission data (level 3, no sniper mode), waypoints, the player with his camera, knife and
	/// bomb, the HUD on its orthographic camera, the buy panels and the coin store.</summary>
	static UIcontrol Level ()
	{
		GameObject level = Make ("Level", typeof (Leveltarget));
		level.GetComponent<Leveltarget> ().Helicopterenemy = null;
		GameObject waypoints = Obj ("Waypoints", Vector3.zero, level.transform);
		waypoints.AddComponent<Checkwaypoints> ();
		Obj ("Cube1", new Vector3 (2, 0, 12), waypoints.transform);
		Obj ("Cube2", new Vector3 (-2, 0, 12), waypoints.transform);

		GameObject body = Obj ("Player", Vector3.zero, null, "Player");
		// The player body is built while inactive, so Player wakes with its collider, controller
		// and agent in place.
		body.SetActive (false);
		body.AddComponent<CapsuleCollider> ();
		body.AddComponent<CharacterController> ();
		body.AddComponent<UnityEngine.AI.NavMeshAgent> ();
		Player player = body.AddComponent<Player> ();
		player.Knifeobj.SetActive (false);
		player.Bombobj.SetActive (false);
		player.Playersoundsobj = Make ("Playersounds", typeof (AudioSource), typeof (Playersounds));
		player.Meleesetup = Obj ("Meleerig", Vector3.zero, body.transform);
		player.Meleesetup.SetActive (false);
		GameObject knife = Obj ("Knife", new Vector3 (0.3f, 0, 0.5f), body.transform);
		knife.SetActive (false);
		BoxCollider edge = knife.AddComponent<BoxCollider> ();
		edge.isTrigger = true;
		edge.size = Vector3.one * 0.2f;
		// The knife's trigger collider is paired with a kinematic rigidbody, so it can register
		// hits while the script moves it.
		knife.AddComponent<Rigidbody> ().isKinematic = true;
		knife.AddComponent<Enableknifes> ();
		GameObject bomb = Obj ("Bomb", new Vector3 (0.3f, 0, 0.5f), body.transform);
		bomb.SetActive (false);
		bomb.AddComponent<Enablebomb> ();
		body.SetActive (true);
		Camera view = MainCamera (false);
		view.transform.position = new Vector3 (0.75f, 0.3f, -5);
		view.gameObject.AddComponent<Camfollow> ();
		player.Maincam = view.gameObject;
		Enablebombset throws = Make ("Throwset", typeof (Enablebombset)).GetComponent<Enablebombset> ();
		throws.Knifes = new[] { knife };
		throws.Bombs = new[] { bomb };
		Make ("Weapons", typeof (Changeweapon));

		Camera uicam = Obj ("UICamera", new Vector3 (0, 0, -150)).AddComponent<Camera> ();
		uicam.orthographic = true;
		GameObject root = new GameObject ("UIsetup");
		// The HUD root stays inactive until every UIcontrol field below is set, so UIcontrol wakes
		// fully wired.
		root.SetActive (false);
		root.AddComponent<AudioSource> ();
		UIcontrol ui = root.AddComponent<UIcontrol> ();
		Transform r = root.transform;
		ui.Cam = uicam;
		ui.UIcontrolsgrp = Obj ("Controls", new Vector3 (0, 0, -100), r);
		Transform c = ui.UIcontrolsgrp.transform;
		ui.Checkknife = Button ("Checkknifes", new Vector3 (1.1f, -4, -100), c);
		ui.Checkbomb = Button ("Checkbombs", new Vector3 (-1.9f, -4, -100), c);
		ui.Medikitset = Button ("Medikit", new Vector3 (-3.5f, 4, -100), c);
		ui.Pausebuttonobj = Button ("Pausebutton", new Vector3 (-8, 4, -100), c);
		ui.Dockbtn = Button ("Dock", new Vector3 (4, -4, -100), c);
		// The takedown prompt: a dial whose needle spins over yellow marks.
		ui.Meleesetup = Obj ("Meleesetup", Vector3.zero, r);
		ui.Meleesetup.SetActive (false);
		Button ("Melee", Vector3.zero, ui.Meleesetup.transform);
		ui.Rotateparent = Obj ("Rotateparent", Vector3.zero, ui.Meleesetup.transform);
		GameObject needle = Obj ("Needle", Vector3.up, ui.Rotateparent.transform);
		needle.transform.localScale = new Vector3 (0.2f, 0.6f, 1);
		needle.AddComponent<BoxCollider2D> ().isTrigger = true;
		needle.AddComponent<Meleecheck> ();
		// Four yellow marks sit right, below, left and up-right of the dial centre; Watch times
		// against the first of them, on the right.
		ui.Rotateparent.AddComponent<Meleeclick> ().Allyellows = new[] { Vector3.right, Vector3.down, Vector3.left, new Vector3 (0.7f, 0.7f, 0) }
			.Select (at => { GameObject y = Obj ("Yellow", at, ui.Meleesetup.transform); y.transform.localScale = new Vector3 (0.5f, 0.5f, 1); y.AddComponent<BoxCollider2D> (); return y; }).ToArray ();
		ui.Pausesetup = Obj ("Pausesetup", new Vector3 (0, 0, -120), r);
		ui.Pausesetup.SetActive (false);
		Pausescreen pause = ui.Pausesetup.AddComponent<Pausescreen> ();
		pause.Resume = Button ("Resume", new Vector3 (-3, 0, -120), ui.Pausesetup.transform);
		pause.Sound = Button ("Sound", new Vector3 (0, 0, -120), ui.Pausesetup.transform);
		pause.Sound.AddComponent<TextMesh> ();
		pause.Home = Button ("Home", new Vector3 (3, 0, -120), ui.Pausesetup.transform);
		ui.Initialtext = Obj ("Initialtext", new Vector3 (0, 1.5f, -110), r);
		Label ("Text", ui.Initialtext.transform);
		Button ("Okbtn", new Vector3 (6, 2, -110), ui.Initialtext.transform);
		// The quit panel waits at y 50, and the back-key test sees it come to y 0.
		ui.Quitset = Obj ("Quitset", new Vector3 (0, 50, -110), r);
		ui.Bgsoundobj = Make ("Bgsound", typeof (AudioSource));
		ui.Helipadobj = Make ("Helipad", typeof (AudioSource));
		ui.Levelcompletetext.gameObject.SetActive (false);
		root.SetActive (true);

		Buyclick buy = Make ("Buyset", typeof (Buyclick)).GetComponent<Buyclick> ();
		buy.Cam = uicam.gameObject;
		// Each buy panel waits off screen at y 10; the tests see it come down to y 0 when opened
		// and go back to 10 when closed.
		buy.Knifesset = Panel ("Knifesset", "Buyknife", "Knifeclose", out buy.Buyknife1, out buy.Buyknife2, out buy.Buyknife3);
		Button ("Cashbtn", new Vector3 (-5, 12, -120), buy.Knifesset.transform);
		buy.Bombset = Panel ("Bombset", "Buybomb", "Bombclose", out buy.Buybomb1, out buy.Buybomb2, out buy.Buybomb3);
		buy.Medikit = Panel ("Medikitset", "Buymedikit", "Medikitclose", out buy.Buymed1, out buy.Buymed2, out buy.Buymed3);
		// Pack prices are indexed by pack. For example, buying knife pack 2 from 500 cash leaves
		// 320.
		buy.Knifecosts = new float[] { 100, 180, 250 };
		buy.Bombcosts = new float[] { 150, 280, 400 };
		buy.Medikitcosts = new float[] { 120, 220, 300 };
		Storepage store = Make ("Storepage", typeof (Storepage)).GetComponent<Storepage> ();
		store.Cam = uicam.gameObject;
		store.Storeset = Obj ("Storeset", new Vector3 (0, 10, -130));

		knifeTarget = Icon ("Knifetarget", "Knifeicon");
		bombTarget = Icon ("Bombtarget", "Bombicon");
		healthbar = Obj ("Healthbar", Vector3.zero);
		Obj ("Headshottext", Vector3.zero, healthbar.transform);
		healthbar.SetActive (false);
		return ui;
	}

	/// <summary>A buy panel above the screen with its three packs (each with its price label) and its close button.</summary>
	static GameObject Panel (string name, string pack, string close, out GameObject pack1, out GameObject pack2, out GameObject pack3)
	{
		GameObject panel = Obj (name, new Vector3 (0, 10, -120));
		// Packs sit at x -3, 0 and 3 and are named pack1 to pack3. For example, "Buyknife" gives
		// Buyknife1, Buyknife2 and Buyknife3.
		GameObject[] packs = new[] { -3, 0, 3 }.Select ((x, i) => Button (pack + (i + 1), new Vector3 (x, 10, -120), panel.transform)).ToArray ();
		foreach (GameObject p in packs) Label ("Count", p.transform);
		Button (close, new Vector3 (5, 12, -120), panel.transform);
		pack1 = packs[0]; pack2 = packs[1]; pack3 = packs[2];
		return panel;
	}

	/// <summary>The target mark an enemy makes of its prefab: a tagged, tappable sprite.</summary>
	static GameObject Icon (string name, string tag)
	{
		GameObject icon = Obj (name, Vector3.zero, null, tag);
		// The icon is kept inactive as a prefab; what the tests tap is each enemy's own Knifeicon
		// or Bombicon.
		icon.SetActive (false);
		icon.AddComponent<BoxCollider> ();
		icon.AddComponent<SpriteRenderer> ();
		icon.AddComponent<Checktargetposition> ();
		return icon;
	}

	/// <summary>An unaware enemy on layer 9 facing away from the player: body capsule, walking agent,
	/// model (tagged AIcharacter) with neck and head, and his gun's bullet effect. A crouched shooter
	/// has the low capsule and head of the sitting pose.</summary>
	static GameObject Enemy (string name, Vector3 at, bool crouched = false)
	{
		// Layer 9 is used for the enemy, his model, neck and head. The whole object is built
		// inactive, so his scripts wake with all references set.
		GameObject e = Obj (name, at, null, "Enemy", 9);
		e.SetActive (false);
		CapsuleCollider capsule = e.AddComponent<CapsuleCollider> ();
		capsule.radius = 0.4f;
		// A crouched enemy gets a 1-unit capsule lowered by half, and his head sits 0.3 below his
		// position instead of 0.5 above it.
		if (crouched) { capsule.height = 1; capsule.center = new Vector3 (0, -0.5f, 0); }
		e.AddComponent<UnityEngine.AI.NavMeshAgent> ();
		GameObject model = Obj ("Soldier", at, e.transform, "AIcharacter", 9);
		model.AddComponent<BoxCollider> ();
		model.AddComponent<Rigidbody> ().isKinematic = true;
		GameObject neck = Obj ("Neck", at, model.transform, null, 9);
		GameObject head = Obj ("Head", at + new Vector3 (0, crouched ? -0.3f : 0.5f, 0), neck.transform, "Enemyhead", 9);
		head.AddComponent<SphereCollider> ().radius = 0.2f;
		GameObject bullet = Obj ("Bullet", at, e.transform);
		bullet.AddComponent<AIbulletdisable> ();
		MoveAI ai = e.AddComponent<MoveAI> ();
		ai.Playeranim = model.AddComponent<Animator> ();
		ai.Headobj = head;
		// Stayhere keeps the enemy in place, so distances to the player stay fixed for the test.
		ai.Stayhere = true;
		if (crouched) ai.Shootingstatus = "Sit";
		DisableplayerAI marks = e.AddComponent<DisableplayerAI> ();
		marks.Knifetargetprefab = knifeTarget;
		marks.Bombtargetprefab = bombTarget;
		marks.Healthbarprefab = healthbar;
		e.AddComponent<AIshoot> ().Bulletefftct = bullet;
		e.SetActive (true);
		return e;
	}

	/// <summary>Takedown set n on the player's melee rig: the enemy models it can show and its camera.</summary>
	static GameObject Takedown (int n)
	{
		// The set hangs under the player's melee rig, so Level must run first for Player.Mee to
		// exist.
		GameObject set = Obj ("Set" + n, Vector3.zero, Player.Mee.Meleesetup.transform);
		set.SetActive (false);
		Obj ("Soldier", Vector3.zero, set.transform, "AIcharacter");
		Obj ("Officer", Vector3.zero, set.transform, "AIcharacter");
		GameObject cam = Obj ("Meleecam", new Vector3 (0, 1, -2), set.transform);
		cam.AddComponent<Camera> ();
		Melecam shots = cam.AddComponent<Melecam> ();
		// The melee camera gets five points and seven waypoints laid out in a row.
		shots.Points = Enumerable.Range (0, 5).Select (i => Obj ("Point", new Vector3 (i, 1, -2), set.transform)).ToArray ();
		shots.Waypoints = Enumerable.Range (0, 7).Select (i => Obj ("Waypoint", new Vector3 (i, 1, 2), set.transform)).ToArray ();
		return set;
	}

	/// <summary>The level opens: the mission text comes up and holds the game until OK is tapped.</summary>
	static void Open ()
	{
		Seconds (6);
		// Six seconds in, time is still frozen by the mission text; the OK tap releases it.
		Assert.Equal (0, Time.timeScale);
		Press (UIcontrol.Mee.Initialtext.transform.Find ("Okbtn").gameObject);
		Seconds (0.5f);
	}

	/// <summary>A finger on the object as the HUD camera shows it: the touch and the mouse it simulates.</summary>
	static void Press (GameObject target)
	{
		Vector3 p = UIcontrol.Mee.Cam.WorldToScreenPoint (target.transform.position);
		Input.SetPointer (p);
		// Mouse and touch are both set, so scripts reading either input see the same press: a down
		// frame followed by an up frame.
		Input.SetMouseButton (0, true);
		Input.SetTouches (new Touch { position = p, phase = TouchPhase.Began });
		Simulation.Step ();
		Input.SetMouseButton (0, false);
		Input.SetTouches (new Touch { position = p, phase = TouchPhase.Ended });
		Simulation.Step ();
	}

	static float Y (GameObject go) { return go.transform.position.y; }

	/// <summary>Waits, as the player watches the dial, until the needle is over (or away from) the yellow mark.</summary>
	static void Watch (UIcontrol ui, bool over)
	{
		Transform needle = ui.Rotateparent.transform.Find ("Needle");
		Transform yellow = ui.Rotateparent.GetComponent<Meleeclick> ().Allyellows[0].transform;
		// The loop steps at most 120 frames until the needle's distance to the mark (under 0.3
		// means over it) matches over.
		for (int i = 0; i < 120 && (Vector3.Distance (needle.position, yellow.position) < 0.3f) != over; i++) Simulation.Step ();
		// When waiting for a miss, the needle must be clearly away from the mark, more than 1 unit
		// off.
		if (!over) Assert.True (Vector3.Distance (needle.position, yellow.position) > 1);
	}

	// ---- Jobs ---------------------------------------------------------------------------------

	[Fact]
	public void AKnifeTappedOnAMarkedEnemyKillsHimSilently ()
	{
		PlayerPrefs.SetInt (Upgradepage.Knifesavailable, 2);
		UIcontrol ui = Level ();
		// Only the guard at 7 units is marked for the knife; the one at 20 is left unmarked.
		DisableplayerAI near = Enemy ("Guard1", new Vector3 (0, 0, 7)).GetComponent<DisableplayerAI> ();
		DisableplayerAI far = Enemy ("Guard2", new Vector3 (0, 0, 20)).GetComponent<DisableplayerAI> ();
		Open ();
		Press (ui.Checkknife);
		Assert.True (near.Knifeicon.activeSelf);
		Assert.False (far.Knifeicon.activeSelf);
		Press (near.Knifeicon);
		// Two knives drop to one, both in storage and on the label.
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Knifesavailable));
		Assert.Equal ("1", ui.Availableknifes.text);
		Seconds (1.5f);
		Assert.Equal ("/ 1", ui.Noofenemieskilled.text);
		Assert.True (near.Isdestroyed);
		Assert.False (far.Isdestroyed);
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Totalsilentkills));
		NoScriptErrors ();
	}

	[Fact]
	public void ABombTappedOnAMarkedEnemyBlastsHimAndTheOneBesideHim ()
	{
		PlayerPrefs.SetInt (Upgradepage.Bombsavailable, 2);
		UIcontrol ui = Level ();
		GameObject target = Enemy ("Guard1", new Vector3 (0, 0, 7));
		// The second guard stands 0.5 away from the target, close enough for the blast to count
		// two bomb kills.
		Enemy ("Guard2", new Vector3 (0.5f, 0, 7));
		Open ();
		Press (ui.Checkbomb);
		Assert.True (target.GetComponent<DisableplayerAI> ().Bombicon.activeSelf);
		Press (target.GetComponent<DisableplayerAI> ().Bombicon);
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Bombsavailable));
		Assert.Equal ("1", ui.Availablebombs.text);
		Seconds (2.5f);
		Assert.Equal ("/ 2", ui.Noofenemieskilled.text);
		Assert.Equal (2, PlayerPrefs.GetInt (Upgradepage.Totalbombkills));
		Assert.Equal (2, PlayerPrefs.GetInt (Upgradepage.Totalkills));
		NoScriptErrors ();
	}

	[Fact]
	public void WithNoKnivesOrBombsTheTapOpensTheBuyPanelOverAPausedGame ()
	{
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 500);
		UIcontrol ui = Level ();
		Buyclick buy = Buyclick.Mee;
		Open ();
		// With no knives, the tap opens the knife buy panel, pausing the game and showing the
		// player's 500 cash.
		Press (ui.Checkknife);
		Seconds (0.5f);
		Assert.Equal (0, Y (buy.Knifesset), 2);
		Assert.Equal ("500", buy.Avalilableamount.text);
		Assert.Equal (0, Time.timeScale);
		Press (buy.Buyknife2);
		// Knife pack 2 costs 180, so 500 becomes 320. The pack gives two knives and its label
		// reads Equipped.
		Assert.Equal (320, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal (2, PlayerPrefs.GetInt (Upgradepage.Knifesavailable));
		Assert.Equal ("Equipped", buy.Buyknife2.transform.Find ("Count").GetComponent<TextMesh> ().text);
		Press (buy.Knifesset.transform.Find ("Knifeclose").gameObject);
		Seconds (1);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (10, Y (buy.Knifesset), 2);
		Assert.Equal ("2", ui.Availableknifes.text);

		Press (ui.Checkbomb);
		Seconds (0.5f);
		Assert.Equal (0, Y (buy.Bombset), 2);
		Assert.Equal ("320", buy.BAvailableamount.text);
		Assert.Equal (0, Time.timeScale);
		Press (buy.Buybomb1);
		Press (buy.Bombset.transform.Find ("Bombclose").gameObject);
		Seconds (1);
		// Bomb pack 1 costs 150, so 320 becomes 170 and one bomb is available.
		Assert.Equal (170, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal ("1", ui.Availablebombs.text);
		Assert.Equal (1, Time.timeScale);

		// Killed as a panel closes: the controls' restore finds him dead and stops there.
		Press (ui.Medikitset);
		Seconds (0.5f);
		Press (buy.Medikit.transform.Find ("Medikitclose").gameObject);
		// The player dies just after the medikit panel is closed, and no Showcontrols call is left
		// pending.
		Player.Mee.Dieanim ();
		Seconds (1);
		Assert.False (buy.IsInvoking ("Showcontrols"));
		NoScriptErrors ();
	}

	[Fact]
	public void TheMedikitRefillsHealthThenOpensItsBuyPanelWhenNoneAreLeft ()
	{
		Player.Availableinitialhealth = 30;
		PlayerPrefs.SetInt (Upgradepage.Medikitavailable, 1);
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 400);
		UIcontrol ui = Level ();
		Open ();
		// At 30 of 100 health the bar's x scale is 0.3.
		Assert.Equal (0.3f, ui.Playerhealth.transform.localScale.x, 3);
		Press (ui.Medikitset);
		// One medikit refills health to 100, and the bar's scale returns to 1.
		Assert.Equal (100, Player.Mee.Health);
		Assert.Equal (1, ui.Playerhealth.transform.localScale.x, 3);
		Assert.Equal (0, PlayerPrefs.GetInt (Upgradepage.Medikitavailable));
		Assert.Equal ("0", ui.Availablemedikit.text);
		// With none left, the same button opens the medikit buy panel over a paused game.
		Press (ui.Medikitset);
		Seconds (0.5f);
		Assert.Equal (0, Y (Buyclick.Mee.Medikit), 2);
		Assert.Equal ("400", Buyclick.Mee.MAvailableamount.text);
		Assert.Equal (0, Time.timeScale);
		NoScriptErrors ();
	}

	[Fact]
	public void ATakedownTimedOnTheYellowPlaysTheChosenSetAndKillsTheEnemy ()
	{
		// Choosing set 2 makes the takedown play Set2, built just below.
		Meleepage.Meleecountselected = 2;
		UIcontrol ui = Level ();
		GameObject set = Takedown (2);
		GameObject guard = Enemy ("Guard1", new Vector3 (0, 0, 4));
		Open ();
		Assert.True (ui.Meleesetup.activeSelf);
		// The guard 4 units ahead brings up the takedown dial as soon as the level opens, and the
		// tap is timed with the needle over the mark.
		Watch (ui, true);
		Press (ui.Meleesetup.transform.Find ("Melee").gameObject);
		Seconds (0.6f);
		Assert.True (set.activeInHierarchy);
		Assert.True (set.transform.Find ("Soldier").gameObject.activeSelf);
		Assert.False (set.transform.Find ("Officer").gameObject.activeSelf);
		// During the takedown the set shows its Soldier model while the guard's own model and the
		// main camera are hidden. After it ends, the kill counts and the camera returns.
		Assert.False (guard.transform.Find ("Soldier").gameObject.activeSelf);
		Assert.False (Player.Mee.Maincam.activeSelf);
		Seconds (6);
		Assert.Equal ("/ 1", ui.Noofenemieskilled.text);
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Totalsilentkills));
		Assert.True (Player.Mee.Maincam.activeSelf);
		Assert.False (set.activeInHierarchy);
		NoScriptErrors ();
	}

	[Fact]
	public void PauseStopsTimeSoundSwitchesAndMutesAndHomeGoesToTheMenu ()
	{
		UIcontrol ui = Level ();
		Pausescreen pause = ui.Pausesetup.GetComponent<Pausescreen> ();
		TextMesh sound = pause.Sound.GetComponent<TextMesh> ();
		Open ();
		Press (ui.Pausebuttonobj);
		// The clock text is read just after pausing and stays the same for 1.5 s.
		string clock = ui.Timertext.text;
		Seconds (1.5f);
		Assert.True (ui.Pausesetup.activeSelf);
		Assert.Equal (clock, ui.Timertext.text);
		Assert.Equal ("SOUND  OFF", sound.text);
		// The sound tap flips the label from OFF to ON and mutes both the background and the
		// player's sounds.
		Press (pause.Sound);
		Assert.Equal ("SOUND  ON", sound.text);
		Assert.Equal (0, PlayerPrefs.GetInt (Upgradepage.Issoundmute));
		Assert.True (ui.Bgsoundobj.GetComponent<AudioSource> ().mute);
		Assert.True (Player.Mee.Playersoundsobj.GetComponent<AudioSource> ().mute);
		Press (pause.Resume);
		Seconds (1.5f);
		Assert.False (ui.Pausesetup.activeSelf);
		Assert.NotEqual (clock, ui.Timertext.text);
		Press (ui.Pausebuttonobj);
		Assert.Equal ("SOUND  ON", sound.text);
		// Home loads the Loading scene with Menu as its target and restores time to 1.
		Press (pause.Home);
		Assert.Equal (new[] { "Loading" }, Loaded);
		Assert.Equal ("Menu", Loading.Levelname);
		Assert.Equal (1, Time.timeScale);
		NoScriptErrors ();
	}

	[Fact]
	public void TheBackKeyClosesTheTopmostOverlayThenAsksToQuit ()
	{
		UIcontrol ui = Level ();
		Buyclick buy = Buyclick.Mee;
		GameObject store = Storepage.Mee.Storeset;
		Open ();
		Press (ui.Checkknife);
		Press (buy.Knifesset.transform.Find ("Cashbtn").gameObject);
		Seconds (1);
		Assert.Equal (0, Y (store), 2);
		// The store opened from the knife panel sits on top, so the first Escape closes only the
		// store and leaves the panel down.
		Key (KeyCode.Escape);
		Seconds (0.6f);
		Assert.Equal (10, Y (store), 2);
		Assert.Equal (0, Y (buy.Knifesset), 2);
		Key (KeyCode.Escape);
		Seconds (1);
		Assert.Equal (10, Y (buy.Knifesset), 2);
		Assert.Equal (1, Time.timeScale);
		Press (ui.Pausebuttonobj);
		// Escape closes the pause screen at once, with no wait, and time runs again.
		Key (KeyCode.Escape);
		Assert.False (ui.Pausesetup.activeSelf);
		Assert.Equal (1, Time.timeScale);
		// With nothing open, Escape brings down the quit panel and pauses the game; a second
		// Escape sends it back up and resumes.
		Key (KeyCode.Escape);
		Seconds (0.5f);
		Assert.Equal (0, Y (ui.Quitset), 2);
		Assert.Equal (0, Time.timeScale);
		Key (KeyCode.Escape);
		Seconds (1);
		Assert.Equal (50, Y (ui.Quitset), 2);
		Assert.Equal (1, Time.timeScale);
		NoScriptErrors ();
	}

	// ---- Rules the jobs rest on ---------------------------------------------------------------

	[Fact]
	public void AMissedTakedownLeavesTheEnemyAliveAndAlertsTheEnemies ()
	{
		UIcontrol ui = Level ();
		GameObject set = Takedown (0);
		GameObject guard = Enemy ("Guard1", new Vector3 (0, 0, 4));
		Open ();
		// The tap is made with the needle more than 1 unit from the mark.
		Watch (ui, false);
		Press (ui.Meleesetup.transform.Find ("Melee").gameObject);
		Seconds (0.6f);
		Assert.True (set.activeInHierarchy);
		Seconds (5.8f);
		// After a miss, no kill is counted, the guard's model returns, and the background switches
		// to the fast-track clip.
		Assert.Equal ("/ 0", ui.Noofenemieskilled.text);
		Assert.True (guard.transform.Find ("Soldier").gameObject.activeSelf);
		Assert.Equal (ui.Playareafasttracksound, ui.Bgsoundobj.GetComponent<AudioSource> ().clip);
		NoScriptErrors ();
	}

	[Fact]
	public void AKnifeAtACrouchedShooterFliesLowAndHitsHim ()
	{
		PlayerPrefs.SetInt (Upgradepage.Knifesavailable, 1);
		UIcontrol ui = Level ();
		// The crouched guard's head is low, and the knife still lands and counts the kill.
		GameObject guard = Enemy ("Guard1", new Vector3 (0, 0, 7), true);
		Open ();
		Press (ui.Checkknife);
		Press (guard.GetComponent<DisableplayerAI> ().Knifeicon);
		Seconds (1.5f);
		Assert.Equal ("/ 1", ui.Noofenemieskilled.text);
		NoScriptErrors ();
	}

	[Fact]
	public void ScopingOnTheHelipadSwitchesToTheOutsideSound ()
	{
		// Theme 5 is the level with the helipad sound, which begins on the inside clip.
		Levelselection.Selectedthemenumber = 5;
		UIcontrol ui = Level ();
		AudioSource heli = ui.Helipadobj.GetComponent<AudioSource> ();
		Open ();
		Assert.Equal (ui.Heliinside, heli.clip);
		// The Dock tap switches the helipad to the outside clip within 1.2 s, and the clip is
		// playing.
		Press (ui.Dockbtn);
		Seconds (1.2f);
		Assert.Equal (ui.Helioutside, heli.clip);
		Assert.True (heli.isPlaying);
		NoScriptErrors ();
	}
}
