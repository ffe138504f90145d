/*
 * Runs each small scene script on an object built for it alone and checks what it does to its own
 * transform, material, text, animator or linked objects as frames pass. Placed builds the object
 * inactive, adds any required components, fills the script's fields and only then activates it.
 * This way the script wakes with its references already set. Level and Enemy give the AI scripts
 * the static Leveltarget.Mee they read. The constructor clears the static Moveaiplayers and
 * Weaponmanager values, because statics outlive a single test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The small scripts the scenes place on objects, each played through the frames on an
/// object built for it.</summary>
public class HelperScriptTests : Play
{
	public HelperScriptTests ()
	{
		Moveaiplayers.Isattack = false;
		Moveaiplayers.Isfire = false;
		Weaponmanager.Changedweaponnumber = 0;
	}

	/// <summary>An object placed in the scene with its script's fields set before it wakes.</summary>
	static T Placed<T> (string name, Action<T> fill = null, params Type[] before) where T : Component
	{
		// Components added to an inactive object do not get Awake or OnEnable until it is
		// activated, so fill runs before the script first sees its fields.
		var go = new GameObject (name);
		go.SetActive (false);
		// The extra components go on first so the script can find them when it wakes.
		foreach (Type t in before) go.AddComponent (t);
		T script = go.AddComponent<T> ();
		if (fill != null) fill (script);
		go.SetActive (true);
		return script;
	}

	/// <summary>The level's mission holder, as Leveltarget.Awake publishes it; its timer and texts
	/// belong to the level scene's tests.</summary>
	static Leveltarget Level (bool sniper)
	{
		var go = new GameObject ("Leveltarget");
		// The object stays inactive, so this Leveltarget's own Awake and Update never run; only
		// Mee and the sniper flag are set here.
		go.SetActive (false);
		Leveltarget.Mee = go.AddComponent<Leveltarget> ();
		Leveltarget.Mee.Issnipermode = sniper;
		return Leveltarget.Mee;
	}

	static void Near (float expected, float actual, float tolerance = 0.05f) { Assert.InRange (actual, expected - tolerance, expected + tolerance); }
	/// <summary>
	/// The difference is wrapped into -180..180 before the range check. For example, actual 270
	/// against expected -90 gives 360 % 360 = 0, then 540 % 360 - 180 = 0, which is a match.
	/// </summary>
	static void NearAngle (float expected, float actual, float tolerance = 6f) { Assert.InRange (((actual - expected) % 360 + 540) % 360 - 180, -tolerance, tolerance); }

	[Fact]
	public void AdjustToScreenMovesXAndScalesForTheScreenShape ()
	{
		Screen.SetResolution (1920, 1200, true);
		Func<bool, bool, Transform> place = (scale, scalexy) => Placed<adjustToScreen> ("Ui", s => {
			s.ShouldScale = scale; s.scalexy = scalexy;
			s.transform.position = new Vector3 (5, 2, 1); s.transform.localScale = new Vector3 (2, 2, 2);
		}).transform;
		// Three cases. No flags moves x only. ShouldScale with scalexy scales x alone. scalexy
		// without ShouldScale scales both x and y.
		Transform none = place (false, false), x = place (true, true), xy = place (false, true);
		Simulation.Step ();
		// 16:10 is 0.9 of 16:9.
		Assert.Equal (new Vector3 (4.5f, 2, 1), none.position);
		Assert.Equal (new Vector3 (2, 2, 2), none.localScale);
		Assert.Equal (new Vector3 (1.8f, 2, 2), x.localScale);
		Assert.Equal (new Vector3 (1.8f, 1.8f, 2), xy.localScale);
		NoScriptErrors ();
	}

	[Fact]
	public void ArrowPanelScrollsItsTextureAlongTheAxisAndDirectionItsFlagsPick ()
	{
		Func<bool, bool, bool, Material> arrow = (front, back, left) => Placed<ArrowPanelAnimation> ("Arrow", a => {
			a.AnimationSpeed = 0.5f; a.front = front; a.backward = back; a.ToLeft = left;
		}, typeof (MeshRenderer)).GetComponent<Renderer> ().material;
		Material right = arrow (false, false, false), toLeft = arrow (false, false, true), down = arrow (true, true, false);
		// At speed 0.5 for 2 s, each offset has moved by 1. The plain arrow moves +x, ToLeft moves
		// -x, and front with backward moves -y and leaves x at 0.
		Seconds (2);
		Near (1f, right.mainTextureOffset.x);
		Near (-1f, toLeft.mainTextureOffset.x);
		Near (-1f, down.mainTextureOffset.y);
		Assert.Equal (0f, down.mainTextureOffset.x);
		NoScriptErrors ();
	}

	[Fact]
	public void DestroyAfterAndMakealphaTurnTheirObjectOffAfterEachEnabling ()
	{
		GameObject spark = Make ("Spark", typeof (DestroyAfter));
		var flash = new GameObject ("Flash");
		SpriteRenderer sprite = flash.AddComponent<SpriteRenderer> ();
		sprite.color = new Color (1, 1, 1, 0);
		flash.AddComponent<Makealpha> ();
		// Two rounds show that re-enabling restarts both timers. The spark is off between 0.1 s
		// and 0.2 s. The flash is opaque at 0.3 s, clear at 0.8 s and off by 1.1 s.
		for (int round = 0; round < 2; round++) {
			Seconds (0.1f);
			Assert.True (spark.activeSelf);
			Seconds (0.1f);
			Assert.False (spark.activeSelf);
			Seconds (0.1f);
			Near (1f, sprite.color.a);
			Seconds (0.5f);
			Near (0f, sprite.color.a);
			Assert.True (flash.activeSelf);
			Seconds (0.3f);
			Assert.False (flash.activeSelf);
			spark.SetActive (true);
			flash.SetActive (true);
		}
		NoScriptErrors ();
	}

	[Fact]
	public void DetachChildrenAndDestroyHandsTheChildrenUpAndGoes ()
	{
		var parent = new GameObject ("Parent");
		Func<Transform, DetachChildrenAndDestroy> holder = under => Placed<DetachChildrenAndDestroy> ("Holder", h => {
			h.transform.parent = under;
			new GameObject ("A").transform.parent = h.transform;
			new GameObject ("B").transform.parent = h.transform;
		});
		// One holder sits under Parent and one at the root, so A and B should end up under Parent
		// in the first case and at the root in the second.
		DetachChildrenAndDestroy inner = holder (parent.transform), top = holder (null);
		Simulation.Step ();
		// Unity's bool conversion of a destroyed object is false, so this checks that both holders
		// are gone.
		Assert.False (inner);
		Assert.False (top);
		Assert.Equal (new[] { "A", "B" }, parent.transform.Cast<Transform> ().Select (t => t.name));
		// Only the top holder's A and B are roots with one-letter names; the inner pair went to
		// Parent.
		Assert.Equal (2, GameObject.FindObjectsOfType<Transform> ().Count (t => t.parent == null && t.name.Length == 1));
		NoScriptErrors ();
	}

	[Fact]
	public void OnStartTextTypesItsTextLetterByLetterAfterItsDelay ()
	{
		TextMesh text = Placed<OnStartText> ("Intro", s => { s.mytext = "GO!"; s.Startdelay = 1; s.letterspeed = 0.2f; s.GetComponent<TextMesh> ().text = "placeholder"; },
			typeof (TextMesh)).GetComponent<TextMesh> ();
		// On its first frame the script clears the placeholder text, before its delay begins.
		Simulation.Step ();
		Assert.Equal ("", text.text);
		Seconds (1.05f);
		Assert.Equal ("", text.text);
		string[] shown = new string[3];
		// With a 1 s delay and 0.2 s per letter, letters appear at about 1.3 s, 1.5 s and 1.7 s,
		// and the full text then stays.
		for (int i = 0; i < 3; i++) { Seconds (i == 0 ? 0.25f : 0.2f); shown[i] = text.text; }
		Assert.Equal (new[] { "G", "GO", "GO!" }, shown);
		Seconds (1);
		Assert.Equal ("GO!", text.text);
		NoScriptErrors ();
	}

	[Fact]
	public void SpinnersTurnAsTheirScriptsLoopThem ()
	{
		Transform pingpong = Make ("Dial", typeof (Pingpong)).transform;
		Transform turner = Placed<Rotateobj> ("Turner", r => { r.Value1 = 90; r.Value2 = -90; r.Timevalue = 1; }).transform;
		Transform spinner = Make ("Fan", typeof (rotateobject)).transform;
		Simulation.Step (10);
		// The fan has turned 50 degrees about y after ten steps.
		Near (50, spinner.eulerAngles.y, 0.01f);
		Seconds (0.18f);
		// The dial's z is at -90 at 0.18 s and again 1.5 s later, at 1.68 s.
		NearAngle (-90, pingpong.eulerAngles.z);
		Seconds (0.8f);
		// The turner, set to swing between 90 and -90 with Timevalue 1, reads 90 at about 0.98 s,
		// 0 at 2.48 s and 90 again at 3.98 s.
		NearAngle (90, turner.eulerAngles.y);
		// One turn takes 1.5 s and the loop goes on.
		Seconds (0.7f);
		NearAngle (-90, pingpong.eulerAngles.z);
		Seconds (0.8f);
		NearAngle (0, turner.eulerAngles.y);
		Seconds (1.5f);
		NearAngle (90, turner.eulerAngles.y);
		NoScriptErrors ();
	}

	static AnimationClip Clip (string name) { return new AnimationClip { name = name }; }

	[Fact]
	public void IntroPlaysTheMovieAndCyclesItsClipsUntilADelayOfZero ()
	{
		Make ("Movie", typeof (Playmovieclip));
		Func<float[], Animator> intro = delays => Placed<Introanim> ("Intro", a => {
			a.Playanim = Make ("Model", typeof (Animator));
			a.Clipname = new[] { Clip ("Walk"), Clip ("Wave") };
			a.Delay = delays;
		}).Playanim.GetComponent<Animator> ();
		// Delays are read per clip. With {1, 2}, Walk holds 1 s and Wave 2 s, then the cycle
		// repeats. With {1, 0}, the zero delay leaves Wave playing for good.
		Animator cycling = intro (new[] { 1f, 2f }), once = intro (new[] { 1f, 0f });
		Simulation.Step ();
		Assert.Contains ("Movie: Movie.mp4", Debug.Messages);
		var seen = new System.Collections.Generic.List<string> ();
		// Samples are taken at 0.5, 1.5, 3.5 and 4.5 s. The cycling model reads Walk, Wave, Walk,
		// Wave; the other reads Walk, then Wave from then on.
		foreach (float wait in new[] { 0.5f, 1f, 2f, 1f }) {
			Seconds (wait);
			seen.Add (cycling.CurrentState + "/" + once.CurrentState);
		}
		Assert.Equal (new[] { "Walk/Walk", "Wave/Wave", "Walk/Wave", "Wave/Wave" }, seen);
		NoScriptErrors ();
	}

	[Fact]
	public void ClickButtonEffectShrinksAndGreysWhilePressedAndComesBackOnRelease ()
	{
		MainCamera ();
		GameObject button = Button ("Play", new Vector3 (0, 0, 5));
		SpriteRenderer sprite = button.AddComponent<SpriteRenderer> ();
		button.AddComponent<ClickButtonEffect> ();
		// The pointer is placed on the button's screen point, so the press lands on it.
		Input.SetPointer (Camera.main.WorldToScreenPoint (button.transform.position));
		Input.SetMouseButton (0, true);
		Seconds (1);
		Assert.Equal (0.9f, button.transform.localScale.x, 3);
		Assert.Equal (Color.grey, sprite.color);
		Input.SetMouseButton (0, false);
		Seconds (0.4f);
		Assert.Equal (Vector3.one, button.transform.localScale);
		Assert.Equal (Color.white, sprite.color);
		NoScriptErrors ();
	}

	[Fact]
	public void SwitchersTurnTheirObjectsOnAndOffWhenEnabled ()
	{
		var hidden = new GameObject ("Shown");
		hidden.SetActive (false);
		Placed<Enableobjectnow> ("Enabler", e => e.Objecttobeenabled = hidden);
		// The target is switched on as the enabler activates, with no frame stepped.
		Assert.True (hidden.activeSelf);

		var canmove = new GameObject ("Canmove");
		GameObject blocker = Placed<Enablecanmove> ("Popup", e => e.Canmoveobj = canmove).gameObject;
		Canvashandler canvas = Placed<Canvashandler> ("Canvas");
		// Canmove stays off while the popup is active and comes back when the popup is disabled.
		Assert.False (canmove.activeSelf);
		blocker.SetActive (false);
		canvas.gameObject.SetActive (false);
		Assert.True (canmove.activeSelf);
		// Disabling the canvas object turns off all three UI components, and enabling it turns all
		// three back on.
		Assert.False (canvas._Thiscanvas.enabled || canvas._Thiscanvasscaler.enabled || canvas._Thisgraphicraycaster.enabled);
		canvas.gameObject.SetActive (true);
		Assert.True (canvas._Thiscanvas.enabled && canvas._Thiscanvasscaler.enabled && canvas._Thisgraphicraycaster.enabled);

		GameObject[] scopes = { new GameObject ("S0"), new GameObject ("S1"), new GameObject ("S2") };
		Weaponmanager.Changedweaponnumber = 1;
		// Only the scope at index Changedweaponnumber is left active, and the check runs again
		// each time the checker is enabled.
		GameObject checker = Placed<Checkscopes> ("Scopes", c => c.Scopes = scopes).gameObject;
		Assert.Equal (new[] { false, true, false }, scopes.Select (s => s.activeSelf));
		checker.SetActive (false);
		Weaponmanager.Changedweaponnumber = 2;
		checker.SetActive (true);
		Assert.Equal (new[] { false, false, true }, scopes.Select (s => s.activeSelf));
		NoScriptErrors ();
	}

	[Fact]
	public void ShowsceneShowsTheHostageCameraForThreeSecondsOnceThePlayerEnters ()
	{
		var cam = new GameObject ("Hostagecam");
		cam.SetActive (false);
		GameObject trigger = Placed<Showscene> ("Showscene", s => {
			s.Hostagecam = cam;
			s.GetComponent<BoxCollider> ().isTrigger = true;
			s.transform.position = new Vector3 (0, 0, 10);
		}, typeof (BoxCollider)).gameObject;
		var player = new GameObject ("Player") { tag = "Player" };
		// The CharacterController gives the tagged player a collider that the trigger can
		// register.
		player.AddComponent<CharacterController> ();
		Seconds (1);
		Assert.False (cam.activeSelf);
		player.transform.position = new Vector3 (0, 0, 10);
		// The camera comes on between 0.9 s and 1.1 s after entry, stays on for 3 s, and then the
		// trigger object turns itself off.
		Seconds (0.9f);
		Assert.False (cam.activeSelf);
		Seconds (0.2f);
		Assert.True (cam.activeSelf);
		Seconds (3);
		Assert.False (cam.activeSelf);
		Assert.False (trigger.activeSelf);
		player.transform.position = Vector3.zero;
		Seconds (0.5f);
		// Entering again has no effect, because the trigger object is no longer active.
		player.transform.position = new Vector3 (0, 0, 10);
		Seconds (2);
		Assert.False (cam.activeSelf);
		NoScriptErrors ();
	}

	[Fact]
	public void AccuracySwaysTheZoomedScopeSlowerAndSnapsItBackUnzoomed ()
	{
		var weaponcam = new GameObject ("Weaponcam");
		Camera scope = Placed<Accuracy> ("Scopecam", a => a.transform.parent = weaponcam.transform, typeof (Camera), typeof (Animator)).GetComponent<Camera> ();
		Animator sway = scope.GetComponent<Animator> ();
		scope.transform.localPosition = new Vector3 (0.2f, 0, 0);
		// At the default field of view, the sway animator is off and the scope's local position is
		// snapped back to zero.
		Seconds (0.15f);
		Assert.False (sway.enabled);
		Assert.Equal (Vector3.zero, scope.transform.localPosition);
		// Zooming to 20 degrees turns the sway on, at half speed.
		scope.fieldOfView = 20;
		Seconds (0.15f);
		Assert.True (sway.enabled);
		Assert.Equal (0.5f, sway.speed);
		NoScriptErrors ();
	}

	[Fact]
	public void AicheckposPointsAreOffInSniperModeAndUnseenOtherwise ()
	{
		Leveltarget level = Level (true);
		GameObject sniperPoint = Make ("Aicheckpos", typeof (MeshRenderer), typeof (Aicheckpos));
		Simulation.Step ();
		// In sniper mode the point deactivates itself. Otherwise it stays active, but its renderer
		// is hidden.
		Assert.False (sniperPoint.activeSelf);
		level.Issnipermode = false;
		GameObject point = Make ("Aicheckpos", typeof (MeshRenderer), typeof (Aicheckpos));
		Simulation.Step ();
		Assert.True (point.activeSelf);
		Assert.False (point.GetComponent<Renderer> ().enabled);
		NoScriptErrors ();
	}

	/// <summary>The older enemy between two shared waypoints, the player ahead of it.</summary>
	static Moveaiplayers Enemy (out Vector3[] waypoints, out Transform player)
	{
		// Sniper mode is on for this enemy.
		Level (true);
		waypoints = new[] { new Vector3 (10, 0, 20), new Vector3 (-10, 0, 20) };
		var container = new GameObject ("Waypoints");
		// Both points are children of one container named Waypoints, at (10, 0, 20) and (-10, 0,
		// 20).
		foreach (Vector3 p in waypoints) { var w = new GameObject ("Point").transform; w.parent = container.transform; w.position = p; }
		player = new GameObject ("Player") { tag = "Player" }.transform;
		player.position = new Vector3 (0, 1.5f, 40);
		Moveaiplayers enemy = Placed<Moveaiplayers> ("Enemy", null, typeof (NavMeshAgent));
		// The gun is parented to the enemy, so it turns with him when he faces the player.
		enemy.Gunobject.transform.parent = enemy.transform;
		return enemy;
	}

	[Fact]
	public void MoveaiplayersPatrolsBetweenItsHomeAndAWaypoint ()
	{
		Moveaiplayers enemy = Enemy (out Vector3[] waypoints, out Transform player);
		NavMeshAgent agent = enemy.GetComponent<NavMeshAgent> ();
		// The enemy stands at the origin for at least 1.9 s, and has set off by 2.1 s.
		Seconds (1.9f);
		Assert.Equal (Vector3.zero, enemy.transform.position);
		Seconds (0.2f);
		Assert.Equal (3.75f, agent.speed);
		bool first = waypoints.Contains (agent.destination);
		Vector3 home = first ? Vector3.zero : agent.destination;
		// The first target is either a waypoint or a home spot within 5 units of the origin on the
		// ground plane.
		Assert.True (first || (Mathf.Abs (home.x) <= 5 && Mathf.Abs (home.z) <= 5 && home.y == 0), "goes to a waypoint or its home spot");
		// It walks there at a quarter of its speed.
		Vector3 from = enemy.transform.position;
		Seconds (1);
		// Over one second he covers 3.75 units, which is 15 / 4 (the cover speed), or less if the
		// target is closer.
		Near (Math.Min (3.75f, Vector3.Distance (from, agent.destination)), Vector3.Distance (from, enemy.transform.position), 0.01f);
		Seconds (7);
		// Seven seconds later the target has switched between a waypoint and home.
		Assert.NotEqual (first, waypoints.Contains (agent.destination));
		NoScriptErrors ();
	}

	[Fact]
	public void MoveaiplayersAlertedByAHitTakesCoverShootsAtThePlayerAndDies ()
	{
		// A fixed seed makes the random choices in the enemy's behaviour repeat from run to run.
		UnityEngine.Random.InitState (7);
		Moveaiplayers enemy = Enemy (out Vector3[] waypoints, out Transform player);
		NavMeshAgent agent = enemy.GetComponent<NavMeshAgent> ();
		enemy.Health = 10;
		Simulation.Step ();
		// A body hit of 4 takes health from 10 to 6 and alerts him.
		enemy.SendMessage ("Checkhealth", 4f);
		Assert.Equal (6, enemy.Health);
		bool cover = false, fired = false;
		// The loop allows up to 2000 frames to see both cover (speed 15 toward a waypoint) and the
		// first shot.
		for (int frame = 0; frame < 2000 && !(cover && fired); frame++) {
			Simulation.Step ();
			cover |= agent.speed == 15 && waypoints.Contains (agent.destination);
			if (!fired && Moveaiplayers.Isfire) {
				fired = true;
				Vector3 toPlayer = player.position - enemy.transform.position;
				// At the first shot he faces the player within 1 degree of yaw, his gun points at
				// the player, and his agent is stopped at his own position.
				NearAngle (Quaternion.LookRotation (toPlayer).eulerAngles.y, enemy.transform.eulerAngles.y, 1);
				Assert.True ((enemy.Gunobject.transform.forward - (player.position - enemy.Gunobject.transform.position).normalized).magnitude < 0.01f, "gun aimed at the player");
				Assert.Equal (enemy.transform.position, agent.destination);
			}
		}
		Assert.True (cover, "took cover at a waypoint");
		Assert.True (fired, "shot at the player");

		// A headshot brings health to 0, stops the agent and counts one kill.
		enemy.SendMessage ("Headshot");
		Assert.Equal (0, enemy.Health);
		Assert.False (agent.enabled);
		Assert.Equal (1, Leveltarget.Mee.Enemieskilled);
		// A further hit on the body counts no second kill.
		enemy.SendMessage ("Checkhealth", 4f);
		Assert.Equal (1, Leveltarget.Mee.Enemieskilled);
		Vector3 at = enemy.transform.position, to = agent.destination;
		// The dead enemy neither moves nor gets a new target over 10 s.
		Seconds (10);
		Assert.Equal (at, enemy.transform.position);
		Assert.Equal (to, agent.destination);
		NoScriptErrors ();
	}
}
