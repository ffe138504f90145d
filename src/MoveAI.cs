/*
 * Runs one enemy soldier through its whole life. It patrols between waypoints with a NavMeshAgent
 * and spots the player with raycasts. After that it loops through hiding, coming out of cover and
 * firing, all scheduled by Invoke timers, and on death it becomes a ragdoll. LateUpdate reads the
 * state strings Playerstate and Shootingstatus every frame, while Hide, Unhide, Changeplace, Walk
 * and Idle set those strings and queue each other by name. The static flags Isattacking,
 * Isenemyseen and Islevelcomplete are shared by every instance, so one enemy's alert or the
 * level's end reaches all of them. Start expects Player.Mee, a scene object named "Waypoints", a
 * DisableplayerAI component and a NavMeshAgent to exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class MoveAI : MonoBehaviour
{

	public float Speed = 8f;

	/// <summary>
	/// A string state: "Stay", "Walk", "Hide", "Unhide", or empty after Stopall and during
	/// Checkfornewmovepoint; LateUpdate branches on exact matches.
	/// </summary>
	public string Playerstate = "Stay";
	//reach
	private UnityEngine.AI.NavMeshAgent Meshobj;
	/// <summary>
	/// Fixed destination for the first Walk and for Hide in Reachtarget or Stayandshoot mode;
	/// Checkfornewmovepoint replaces it.
	/// </summary>
	public GameObject Movepoint;
	/// <summary>
	/// Rebuilt in Start from the children of "Waypoints" in child order, so any inspector value is
	/// overwritten.
	/// </summary>
	public GameObject[] Waypoints;
	private GameObject Waypointcontainer;
	public GameObject Playertarget;
	public float Health = 10f;
	private float Healthbarfraction = 1.0f;
	private int count = 0;
	private int Initialpoint = 0;
	/// <summary>
	/// Alternates between 0 and 1 across Walk calls to pick between Movepoint and a random
	/// waypoint.
	/// </summary>
	private int Walkcount = 0;
	private int Unhidecount = 0;
	/// <summary>
	/// Holds the spawn point only until the first Changepoint or Hide; after that it is the current
	/// destination, and LateUpdate's 2-unit arrival check measures to it.
	/// </summary>
	private Vector3 Initialpos;
	private Vector3 Headpos;
	private Vector3 Headrot;
	//reach
	//Stand
	public static bool Isattacking;
	/// <summary>
	/// Static and shared by every enemy; set together with Isseen on spotting and cleared in
	/// Dieanim.
	/// </summary>
	public static bool Isenemyseen;
	public static bool Iskilledbyknife;
	/// <summary>
	/// Raised by Changepos; LateUpdate clears it and reacts with Walk, Hide or Changeplace
	/// depending on state.
	/// </summary>
	private bool Changepostionnow;
	private int Randomidlenumber = 1;
	private int Randomwalknumber = 1;
	/// <summary>
	/// Latches the one-time attack start in LateUpdate, so the opening hide-or-fire choice happens
	/// once per enemy.
	/// </summary>
	private bool Isenabled;
	private bool Islooknow;
	//Stand
	public float Initialhealth;
	public float Checkdistance;
	public GameObject Gunobject;
	public GameObject Headobj;
	public GameObject Headmanualobj;
	public GameObject Gunheightobj;
	public Animator Playeranim;
	public Animator Gunanim;
	public bool Stopnow;
	public GameObject[] Ragdollobjects;
	/// <summary>
	/// Static handle set in Start; with several enemies it holds whichever one started last.
	/// </summary>
	public static MoveAI Mee;
	/// <summary>
	/// Stance string "Stand", "Sit" or empty; empty means not firing, which LateUpdate shows as
	/// idle or run.
	/// </summary>
	public string Shootingstatus;

	//Particle/ /shoot
	public GameObject Guntobeassign;
	//Particle/shoot
	private int Canmoveornot;
	[HideInInspector]
	public bool Isseen;
	/// <summary>
	/// When set on a ground enemy, Start begins the Idle loop instead of patrolling.
	/// </summary>
	public
		bool Stayhere;
	/// <summary>
	/// Alwaysfire enemies never hide: Unhide fires at once and queues Changeplace instead of Hide,
	/// and Changepoint offers them only "Nearpoint" children.
	/// </summary>
	public bool Alwaysfire;
	public bool Reachtarget;
	public bool Isonhelicopter;
	public bool Stayandshoot;
	private bool Ishurt;
	[HideInInspector]
	public bool Isfinishedlevel;
	public static bool Islevelcomplete;
	private bool Thieenemy;
	/// <summary>
	/// Non-empty only from Changeplace until the next Hide; together with Isreached it makes
	/// LateUpdate call Unhide once on arrival.
	/// </summary>
	private string Ischangeplace = string.Empty;
	private float firetime = 2.0f;
	//Sound
	public AudioClip Shootsound;
	public AudioClip[] Alertsound;
	//Sound
	private List<GameObject> Changewaypoint = new List<GameObject>();
	/// <summary>
	/// Real name of the waypoint renamed "Newstandpoint" by Checkfornewmovepoint; Dieanim and
	/// Disablestayshoot write it back.
	/// </summary>
	private string Oldname = "Cube";
	private Transform Enemyobject;
	private Player _player;
	private UIcontrol _UIcontrol;
	private DisableplayerAI _DisableplayerAI;

	//NewRandomBodyskin
	public Material[] mymats;
	public Renderer myRenderer;
	private int val;
	//NewRandomBodyskin

	private Vector3 Diffpos;
	/// <summary>
	/// Set on the first arrival at the Stayandshoot point; after that Hide only queues the next
	/// Unhide.
	/// </summary>
	private bool Isstandpositionreached;

	/// <summary>
	/// Per-slot history of used material indices, shared by all enemies whose names contain the
	/// same Player_N tag, so one slot repeats no skin until every material has been drawn.
	/// </summary>
	private static List<int> _savedSkins1 = new List<int>();
	private static List<int> _savedSkins2 = new List<int>();
	private static List<int> _savedSkins3 = new List<int>();
	private static List<int> _savedSkins4 = new List<int>();
	private static List<int> _savedSkins5 = new List<int>();
	private static List<int> _savedSkins6 = new List<int>();
	/// <summary>
	/// Enemies whose names contain none of the Player_1 to Player_6 tags keep enm 0 and get the
	/// first material. When several tags match, the later check overrides the earlier one.
	/// </summary>
	void OnEnable()
	{
		int enm = 0;
		if (name.Contains("Player_1"))
		{
			enm = GetAnEnemyNumb(_savedSkins1);
		}
		if (name.Contains("Player_2"))
		{
			enm = GetAnEnemyNumb(_savedSkins2);
		}
		if (name.Contains("Player_3"))
		{
			enm = GetAnEnemyNumb(_savedSkins3);
		}
		if (name.Contains("Player_4"))
		{
			enm = GetAnEnemyNumb(_savedSkins4);
		}
		if (name.Contains("Player_5"))
		{
			enm = GetAnEnemyNumb(_savedSkins5);
		}
		if (name.Contains("Player_6"))
		{
			enm = GetAnEnemyNumb(_savedSkins6);
		}


		if (myRenderer != null && mymats.Length > 0)
		{
			myRenderer.material = mymats[enm];
		}
	}

	/// <summary>
	/// Draws until it gets an index not yet in savedSkins, then records and returns it. If the list
	/// already holds as many entries as there are materials, it is cleared before the check.
	/// Example with 3 materials and [0,2] saved: a draw of 2 loops again, a draw of 1 returns 1 and
	/// the list becomes [0,2,1]. With no materials, Range(0,0) gives 0, the list is cleared and 0
	/// is returned.
	/// </summary>
	int GetAnEnemyNumb(List<int> savedSkins)
	{
		while (true)
		{
			foreach (var a in savedSkins)
			{
				Debug.Log("Saved SKins.." + name + " : " + val);
			}
			val = UnityEngine.Random.Range(0, mymats.Length);

			if (savedSkins.Count >= mymats.Length)
			{
				savedSkins.Clear();
			}
			if (savedSkins.Contains(val))
			{
				Debug.Log("ContainsSkin" + name + " go back");
				continue;
			}
			savedSkins.Add(val);
			return val;
		}
	}

	void Awake()
	{
		// Caches the transform; LateUpdate, Looktarget and Changepoint read positions through
		// Enemyobject.
		Enemyobject = transform;
	}
	// Use this for initialization
	void Start()
	{
		// Player.Mee must exist by this point, because Playertarget below is taken from _player.
		Mee = this;
		if (Player.Mee)
		{
			_player = Player.Mee;
		}
		if (UIcontrol.Mee)
		{
			_UIcontrol = UIcontrol.Mee;
		}
		if (GetComponent<DisableplayerAI>())
		{
			_DisableplayerAI = GetComponent<DisableplayerAI>();
		}
		Playerstate = "Stay";
		// The health-bar fraction divides by this copy. A starting Health of 0 therefore drives
		// the bar to 0 on any hit.
		Initialhealth = Health;
		// Limb bodies stay kinematic while alive, so the Animator moves them; Dieanim releases
		// them.
		Disableragdoll();
		Playeranim.transform.GetComponent<Collider>().enabled = false;
		Playertarget = _player.transform.gameObject;
		//reach
		Waypointcontainer = GameObject.Find("Waypoints"); //Generating GameObject array
		Waypoints = new GameObject[Waypointcontainer.transform.childCount]; // creating memory assigning children cube to it
		foreach (Transform child in Waypointcontainer.transform)
		{
			Waypoints[count] = child.gameObject;
			count++;
		}
		if (GetComponent<UnityEngine.AI.NavMeshAgent>())
		{
			Meshobj = GetComponent<UnityEngine.AI.NavMeshAgent>();
		}
		Initialpoint = UnityEngine.Random.Range(0, Waypoints.Length);
		Initialpos = transform.position;
		//reach
		Canmoveornot = UnityEngine.Random.Range(0, 2);

		// A gravity-free Rigidbody goes on the head's parent; Die and Dieanim destroy it.
		Headobj.transform.parent.gameObject.AddComponent<Rigidbody>();
		Headobj.transform.parent.gameObject.GetComponent<Rigidbody>().useGravity = false;

		// A ground enemy either starts walking or idles with its first idle tick after 6 s. A
		// helicopter enemy only starts its fire loop, after 4 s, if an attack is already on.
		if (!Isonhelicopter)
		{
			if (!Stayhere)
			{
				Randomidlenumber = UnityEngine.Random.Range(1, 3);
				Playeranim.CrossFade("AI_Idle_Stand" + Randomidlenumber, 0f);
				Walk();
			}
			else
			{
				Randomidlenumber = UnityEngine.Random.Range(1, 3);
				Playeranim.CrossFade("AI_Idle_Stand" + Randomidlenumber, 0f);
				Invoke("Idle", 6.0f);
			}
		}
		else
		{
			if (Isattacking)
			{
				Invoke("Helicopterenemy", 4.0f);
			}



		}
		transform.parent = null;
		if (Pausescreen.Ismute && GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().mute = true;
		}
		// Sniper levels use minDistance 27 instead of 25 under the same 30 maxDistance, so the
		// sound stays at full volume farther out.
		if (GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().maxDistance = 30.0f;
			if (Leveltarget.Mee.Issnipermode)
			{
				GetComponent<AudioSource>().minDistance = 27.0f;
			}
			else
			{
				GetComponent<AudioSource>().minDistance = 25.0f;
			}
		}
	}
	/// <summary>
	/// Self-rescheduling fire loop for helicopter enemies. It turns off the agent and picks stand
	/// or sit fire by coin flip, setting the matching body height. It then queues itself again in 8
	/// or 9 s and a stop-shooting broadcast in 5 or 6 s, because the int Range excludes its top.
	/// </summary>
	void Helicopterenemy()
	{
		if (Meshobj)
		{
			Meshobj.enabled = false;
		}
		int val = UnityEngine.Random.Range(0, 2);
		if (val != 1)
		{


			Standfire();
			Vector3 p1 = Playeranim.transform.localPosition;
			p1.y = -0.88f;
			Playeranim.transform.localPosition = p1;
		}

		else
		{
			Sitfire();
			Vector3 p1 = Playeranim.transform.localPosition;
			p1.y = -1.4f;
			Playeranim.transform.localPosition = p1;
		}
		Invoke("Helicopterenemy", UnityEngine.Random.Range(8, 10));
		Invoke("Stopshootcall", UnityEngine.Random.Range(5, 7));

	}
	void Stopshootcall()
	{
		BroadcastMessage("Stopshooting");
	}
	// Update is called once per frame
	void LateUpdate()
	{
		// Order matters each frame: level completion is handled first, then Stopnow or Hostagenow
		// end the frame early. Otherwise the frame runs patrol animation, the one-time attack
		// start, facing, head-proxy sync, arrival near Initialpos, stand or run animation with
		// cover changes, and, while no attack is on, the sight raycasts.
		_DisableplayerAI.LateUpdateMe();
		if (Islevelcomplete)
		{
			CancelInvoke("Hide");
			CancelInvoke("Unhide");
			CancelInvoke("Changeplace");
			CancelInvoke("Walk");
			if (Meshobj)
			{
				if (Meshobj.enabled)
				{
					// The agent halts and the animator runs at 5% speed for the level-end moment;
					// Stopnow then blocks all later logic.
					Meshobj.Stop();
					Playeranim.speed = 0.05f;
				}
			}
			Stopnow = true;
		}

		if (Stopnow || Hostagenow)
		{
			return;
		}

		// During patrol a Changepos request starts a new Walk, a speed under 0.5 shows the idle
		// clip, and anything faster shows the walk clip. The next Walk is queued only while the
		// speed falls between 0.085 and 0.1 as the agent slows near its goal, timed one second
		// before the current clip ends.
		if (Playerstate == "Walk" && !Isseen)
		{
			Checkenemies();
			if (Changepostionnow)
			{
				Walk();
				Changepostionnow = false;
			}
			else if (Meshobj.velocity.magnitude < 0.5f && !Changepostionnow)
			{
				Playeranim.CrossFade("AI_Idle_Stand" + Randomidlenumber, 0f);
				if (Meshobj.velocity.magnitude > 0.085f)
				{
					if (Meshobj.velocity.magnitude < 0.1f)
					{
						AnimatorStateInfo clips = Playeranim.GetCurrentAnimatorStateInfo(0);
						Invoke("Walk", clips.length - 1f);
					}
				}
			}
			else
			{
				Playeranim.CrossFade("AI_Walk" + Randomwalknumber, 0f);
			}
		}



		if (Input.GetKeyDown(KeyCode.Space))
		{
			Isattacking = true;
		}
		if (Input.GetKeyDown(KeyCode.RightControl))
			Shootingstatus = "Sit";


		// Runs once per enemy after the static Isattacking turns true. Reachtarget and
		// Stayandshoot always hide; otherwise a coin flip hides unless Alwaysfire, and the other
		// outcome is Unhide with firing. A pending Walk survives only for Reachtarget.
		if (Isattacking && !Isenabled)
		{


			if (!Reachtarget)
			{
				CancelInvoke("Walk");
			}
			CancelInvoke("Idle");
			int calc = UnityEngine.Random.Range(0, 2);
			if (Reachtarget || Stayandshoot)
			{
				Hide();
			}
			else if (calc != 1 && !Alwaysfire)
			{
				Hide();
			}
			else
			{
				Unhide();
			}
			Isenabled = true;
			if (Isonhelicopter)
			{
				Helicopterenemy();
			}
			if (GetComponent<HostageAI2>())
			{
				GetComponent<HostageAI2>().Findhostage();
			}
			if (Leveltarget.Mee.Issilenmission)
			{
				Leveltarget.Mee.Silentkillmission();
			}
			if (_UIcontrol)
			{
				_UIcontrol.Fastracksound();
			}

		}
		if (Islooknow && !Reachtarget && !Stayandshoot)
		{
			Looktarget();
		}


		// Headmanualobj takes the head position 0.25 lower and only the head's yaw. This gives the
		// second sight ray a level origin that turns with the head.
		Headpos = Headobj.transform.position;
		Headrot = Headobj.transform.eulerAngles;

		Headmanualobj.transform.position = new Vector3(Headpos.x, Headpos.y - 0.25f, Headpos.z);
		Headmanualobj.transform.eulerAngles = new Vector3(Headmanualobj.transform.eulerAngles.x, Headrot.y, Headmanualobj.transform.eulerAngles.z);

		// Within 2 units of Initialpos the enemy has arrived. In Hide it crouches and faces the
		// player; in Unhide it stands and, after a Changeplace move, calls Unhide once.
		Checkdistance = Vector3.Distance(Enemyobject.position, Initialpos);
		if (Checkdistance < 2.0f && !Stopnow)
		{
			if (Playerstate == "Hide")
			{
				//Sit 
				if (Stayandshoot && !Isstandpositionreached)
				{
					// The first arrival at the Stayandshoot point sets standing fire and queues
					// Unhide in 3 to 5 s.
					Shootingstatus = "Stand";
					Invoke("Unhide", UnityEngine.Random.Range(3, 6));
					Isstandpositionreached = true;
				}
				if (Changepostionnow)
				{
					Changepostionnow = false;
					Hide();
				}
				else
				{
					// While a hurt reaction runs, the sit clip is not forced, so the reaction can
					// finish; Makesit clears the flag.
					if (!Ishurt)
					{
						Playeranim.CrossFade("AI_Sit", 0f);
					}
					Vector3 p1 = Playeranim.transform.localPosition;
					p1.y = -1.4f;
					// Each frame covers 5·deltaTime of the remaining gap to the sit height; at 60
					// fps that is about 8%.
					Playeranim.transform.localPosition = Vector3.Lerp(Playeranim.transform.localPosition, p1, 5.0f * Time.deltaTime);
					//Sit
					Vector3 diff = Playertarget.transform.position - Enemyobject.position;
					Vector3 newRot = Quaternion.LookRotation(diff).eulerAngles;
					// Only yaw changes, so the enemy turns flat toward the player.
					Enemyobject.rotation = Quaternion.Euler(new Vector3(Enemyobject.eulerAngles.x, newRot.y, Enemyobject.eulerAngles.z));
				}
			}

			if (Playerstate == "Unhide")
			{
				//Stand
				if (Shootingstatus == "Stand")
				{

					Vector3 p1 = Playeranim.transform.localPosition;
					{
						p1.y = -0.88f;
						Playeranim.transform.localPosition = Vector3.Lerp(Playeranim.transform.localPosition, p1, 7.5f * Time.deltaTime);
					}
				}
				// Isreached stays true until the next Changeplace, so Unhide runs once per move.
				if (Ischangeplace != string.Empty && !Isreached)
				{
					Isreached = true;
					Unhide();
				}
				//Stand
			}
		}
		else
		{

			if (Playerstate == "Unhide" && Shootingstatus == string.Empty && !Stopnow)
			{
				Vector3 p1 = Playeranim.transform.localPosition;
				p1.y = -0.88f;
				Playeranim.transform.localPosition = Vector3.Lerp(Playeranim.transform.localPosition, p1, 7.5f * Time.deltaTime);
			}
			if (Playerstate == "Unhide" && Shootingstatus == "Stand" && !Stopnow)
			{
				Vector3 p1 = Playeranim.transform.localPosition;

				p1.y = -0.88f;

				Playeranim.transform.localPosition = Vector3.Lerp(Playeranim.transform.localPosition, p1, 7.5f * Time.deltaTime);
			}

		}

		if (Playerstate == "Unhide" && !Stopnow)
		{
			if (Shootingstatus == string.Empty)
			{
				// With no stance the enemy idles when the agent is still and runs when it moves.
				if (Meshobj.velocity.magnitude <= 0)
				{
					Playeranim.CrossFade("AI_Standwalkidle", 0f);
				}
				else
				{
					Playeranim.CrossFade("AI_Run", 0f);
				}
			}
			else
			{
				Vector3 enm = Enemyobject.position;
				Vector3 play = _player.transform.position;


				// Playercount selects the test: with 0 the player must be at greater z than the
				// enemy, otherwise at smaller z. Only then is a pending Changepos used, through
				// Hide for normal enemies or an immediate Changeplace for Alwaysfire ones.
				if (Checkwaypoints.Mee.Playercount == 0)
				{
					if (play.z > enm.z)
					{

						if (!Alwaysfire)
						{

							if (Changepostionnow)
							{
								Changepostionnow = false;
								CancelInvoke("Standfire");
								CancelInvoke("Sitfire");
								Hide();
							}

						}
						else
						{
							if (Changepostionnow)
							{
								Changepostionnow = false;
								CancelInvoke("Changeplace");
								Changeplace();
							}
						}
					}
				}
				else
				{

					if (play.z < enm.z)
					{

						if (!Alwaysfire)
						{

							if (Changepostionnow)
							{
								Changepostionnow = false;
								CancelInvoke("Standfire");
								CancelInvoke("Sitfire");
								Hide();
							}

						}

						else
						{
							if (Changepostionnow)
							{
								Changepostionnow = false;
								CancelInvoke("Changeplace");
								Changeplace();
							}
						}
					}

				}

			}
		}

		// While no attack is on, two 20-unit rays look for the player. The first follows the
		// body's forward axis; the head proxy's right axis is cast only when the first ray hits
		// nothing.
		if (!Isattacking)
		{

			RaycastHit hit;
			if (Physics.Raycast(Enemyobject.position, Enemyobject.forward, out hit, 20.0f) && !Isseen)
			{
				// When Level2help reports Helpcount 5, the rest of the frame is skipped, so the
				// player cannot be spotted then.
				if (Level2help.Mee)
				{
					if (Level2help.Mee.Helpcount == 5)
					{
						return;
					}
				}

				if (hit.transform.tag == "Player" && !Isseen)
				{
					// Spotting stops the patrol timers and plays the identification clip.
					// Playeridentified raises Isattacking 7 s later.
					CancelInvoke("Idle");
					CancelInvoke("Walk");
					Playeranim.CrossFade("AI_Identification", 0f);
					Invoke("Playeridentified", 7.0f);
					Islooknow = true;
					Isenemyseen = Isseen = true;
					if (!Pausescreen.Ismute)
					{
						if (GetComponent<AudioSource>())
						{
							if (!GetComponent<AudioSource>().isPlaying)
							{
								// A random alert clip plays only when sound is on and this source
								// is not already playing.
								GetComponent<AudioSource>().clip = Alertsound[UnityEngine.Random.Range(0, Alertsound.Length)];
								GetComponent<AudioSource>().Play();
							}
						}
					}
				}

			}
			else if (Physics.Raycast(Headmanualobj.transform.position, Headmanualobj.transform.right, out hit, 20.0f) && !Isseen)
			{
				if (Level2help.Mee)
				{
					if (Level2help.Mee.Helpcount == 5)
					{
						return;
					}
				}

				if (hit.transform.tag == "Player" && !Isseen)
				{
					CancelInvoke("Idle");
					CancelInvoke("Walk");
					Playeranim.CrossFade("AI_Identification", 0f);
					Invoke("Playeridentified", 7.0f);
					Islooknow = true;
					Isenemyseen = Isseen = true;
					if (!Pausescreen.Ismute)
					{
						if (GetComponent<AudioSource>())
						{
							if (!GetComponent<AudioSource>().isPlaying)
							{
								GetComponent<AudioSource>().clip = Alertsound[UnityEngine.Random.Range(0, Alertsound.Length)];
								GetComponent<AudioSource>().Play();
							}

						}
					}
				}

			}
		}
	}

	public void Playeridentified()
	{
		Isattacking = true;
	}

	/// <summary>
	/// Runs the same alert sequence as the sight rays, for outside callers and for Checkhitanim
	/// after damage; once an attack is on it does nothing.
	/// </summary>
	public void Enemystatuscheck()
	{
		if (!Isattacking)
		{
			CancelInvoke("Idle");
			CancelInvoke("Walk");
			Playeranim.CrossFade("AI_Identification", 0f);
			Invoke("Playeridentified", 7.0f);
			Islooknow = true;
			Isenemyseen = Isseen = true;
			if (!Pausescreen.Ismute)
			{
				if (GetComponent<AudioSource>())
				{
					if (!GetComponent<AudioSource>().isPlaying)
					{
						GetComponent<AudioSource>().clip = Alertsound[UnityEngine.Random.Range(0, Alertsound.Length)];
						GetComponent<AudioSource>().Play();
					}

				}

			}
		}
	}


	/// <summary>
	/// Picks idle clip 1 or 2 and queues itself after the length of the state layer 0 reports at
	/// that moment. It loops until CancelInvoke("Idle") is called.
	/// </summary>
	private void Idle()
	{
		Playerstate = "Stay";
		Randomidlenumber = UnityEngine.Random.Range(1, 3);
		Playeranim.CrossFade("AI_Idle_Stand" + Randomidlenumber, 0.1f);
		AnimatorStateInfo clips = Playeranim.GetCurrentAnimatorStateInfo(0);
		Invoke("Idle", clips.length);
	}
	/// <summary>
	/// Restarts the agent at a quarter of Speed, so 2 with the default 8, and picks walk clip 1 or
	/// 2 and idle number 1 to 4.
	/// </summary>
	private void Walk()
	{
		if (!Stopnow)
		{
			Meshobj.Stop();
			Meshobj.Resume();
			Randomidlenumber = UnityEngine.Random.Range(1, 5);
			Randomwalknumber = UnityEngine.Random.Range(1, 3);
			Playerstate = "Walk";
			Playeranim.CrossFade("AI_Walk" + Randomwalknumber, 0f);
			Meshobj.speed = Speed / 4.0f;
			// With Walkcount 0 the enemy heads to Movepoint, or to a random waypoint if none is
			// set; with 1 it always takes a random waypoint. Each call flips the counter, so with
			// a Movepoint set the patrol alternates between it and the waypoints.
			if (Walkcount == 0)
			{
				Walkcount++;
				if (Movepoint == null)
				{
					Changepoint();
					Meshobj.destination = new Vector3(Initialpos.x, Initialpos.y, Initialpos.z);
				}
				else
				{
					Meshobj.destination = Movepoint.transform.position;
				}
			}
			else
			{
				Changepoint();
				Meshobj.destination = new Vector3(Initialpos.x, Initialpos.y, Initialpos.z);
				Walkcount--;
			}

		}

	}
	private void Makewalk()
	{
		Playeranim.SetInteger("Animcount", 1);
	}

	/// <summary>
	/// Runs to cover at full Speed and stops shooting. Movepoint is the goal for Reachtarget and
	/// Stayandshoot; otherwise Changepoint picks a waypoint and Unhide is queued in 6 to 14 s.
	/// Stopped and helicopter enemies are ignored.
	/// </summary>
	private void Hide()
	{
		if (!Stopnow && !Isonhelicopter)
		{
			if (GetComponent<AudioSource>())
			{
				GetComponent<AudioSource>().Stop();
			}
			Meshobj.Resume();
			Meshobj.speed = Speed;
			// Coming from any state other than patrol, the body is reset to standing height before
			// the run clip.
			if (Playerstate != "Walk")
			{
				Vector3 p1 = Playeranim.transform.localPosition;
				p1.y = -0.88f;
				Playeranim.transform.localPosition = p1;
				Playeranim.CrossFade("AI_Run", 0f);

				Invoke("Makewalk", 0.15f);
			}
			else
			{

				Playeranim.CrossFade("AI_Run", 0f);
			}
			if (Playerstate != "Hide")
			{
				Playerstate = "Hide";
			}
			if (Reachtarget)
			{
				// Initialpos is set as well, so the arrival check in LateUpdate measures to
				// Movepoint.
				Meshobj.destination = Initialpos = Movepoint.transform.position;
			}
			else if (Stayandshoot)
			{
				Meshobj.destination = Initialpos = Movepoint.transform.position;
				Shootingstatus = "Stand";
				// Once the stand point has been reached, Hide only queues the next Unhide in 3 to
				// 5 s and the enemy stays put.
				if (Isstandpositionreached)
				{
					CancelInvoke("Standfire");
					CancelInvoke("Sitfire");
					Invoke("Unhide", UnityEngine.Random.Range(3, 6));
				}


			}
			else
			{
				Changepoint();
				Meshobj.destination = Initialpos;
				Islooknow = false;
				CancelInvoke("Standfire");
				CancelInvoke("Sitfire");
				CancelInvoke("Unhide");
				Invoke("Unhide", UnityEngine.Random.Range(6, 15));
			}
			BroadcastMessage("Stopshooting");
			Shootingstatus = string.Empty;
			Ischangeplace = string.Empty;
		}

	}

	/// <summary>
	/// Leaves cover. Unhidecount 1 fires standing in place, with Standfire after 0.5 to 1 s; 2 runs
	/// to a new waypoint while a stand or sit fire is queued in 1 or 2 s. Stayandshoot forces 1,
	/// and Alwaysfire skips the run and fires at once. Afterwards Hide is queued in 4 or 5 s, or
	/// for Alwaysfire Changeplace in 4 to 9 s.
	/// </summary>
	private void Unhide()
	{
		if (!Stopnow && !Isonhelicopter)
		{
			Meshobj.Resume();
			Unhidecount = UnityEngine.Random.Range(1, 3);
			Playerstate = "Unhide";
			Shootingstatus = string.Empty;
			Playeranim.CrossFade("AI_Stand", 0f);
			Playeranim.SetInteger("Animcount", 11);
			if (Stayandshoot)
			{
				Unhidecount = 1;
				Shootingstatus = "Stand";
			}

			if (Unhidecount == 1 && !Alwaysfire)
			{
				// A new destination is set, but speed 0 holds the enemy in place.
				Meshobj.speed = 0f;
				if (!Stayandshoot)
				{
					Changepoint();
					Meshobj.destination = Initialpos;
				}
				Shootingstatus = "Stand";
				Invoke("Standfire", UnityEngine.Random.Range(0.5f, 1f));
				Islooknow = true;
			}
			else
			{
				if (!Alwaysfire)
				{
					Playeranim.CrossFade("AI_Run", 0f);
					Meshobj.speed = Speed;
					Changepoint();
					Diffpos = Initialpos;
					Meshobj.destination = Initialpos;
				}
				int val = UnityEngine.Random.Range(0, 2);
				if (val == 0)
				{

					if (!Alwaysfire)
					{
						Invoke("Standfire", UnityEngine.Random.Range(1, 3));
					}
					else
					{
						Standfire();
					}
				}
				else
				{
					if (!Alwaysfire)
					{
						Invoke("Sitfire", UnityEngine.Random.Range(1, 3));
					}
					else
					{
						Sitfire();
					}
				}
			}
			if (!Alwaysfire)
			{
				Invoke("Hide", UnityEngine.Random.Range(4, 6));
			}
			else
			{
				Invoke("Changeplace", UnityEngine.Random.Range(4, 10));
			}
		}

	}
	/// <summary>
	/// Stands the enemy up, stops shooting and runs it at full Speed to a waypoint from
	/// Changepoint. It also arms the Ischangeplace and Isreached pair, so arrival in LateUpdate
	/// triggers Unhide.
	/// </summary>
	void Changeplace()
	{
		if (!Stopnow)
		{
			Ischangeplace = "Changeplace";
			Isreached = false;
			Vector3 p1 = Playeranim.transform.localPosition;
			p1.y = -0.88f;
			Playeranim.transform.localPosition = p1;
			Playerstate = "Unhide";
			BroadcastMessage("Stopshooting");
			Islooknow = false;
			Playeranim.SetInteger("Animcount", 1);
			Playeranim.CrossFade("AI_Run", 0f);
			Meshobj.speed = Speed;
			Changepoint();
			Diffpos = Initialpos;
			Meshobj.destination = Diffpos;
		}

	}

	/// <summary>
	/// The stand and sit fire methods differ only in the stance and the order of the broadcasts;
	/// Shootanim and Checkhitanim read the stance.
	/// </summary>
	private void Standfire()
	{
		Shootingstatus = "Stand";
		BroadcastMessage("Shootnow");
		Islooknow = true;
		BroadcastMessage("Setpos");
	}
	private void Sitfire()
	{
		Shootingstatus = "Sit";
		Islooknow = true;
		BroadcastMessage("Shootnow");
		BroadcastMessage("Setpos");
	}
	/// <summary>
	/// Agent speed is set to 0 on every call, so the enemy turns in place, yawing 5·deltaTime of
	/// the way toward the player each frame.
	/// </summary>
	private void Looktarget()
	{
		Meshobj.speed = 0f;

		Vector3 diff = Playertarget.transform.position - Enemyobject.position;
		Vector3 newRot = Quaternion.LookRotation(diff).eulerAngles;
		Enemyobject.rotation = Quaternion.Lerp(Enemyobject.rotation, Quaternion.Euler(new Vector3(Enemyobject.eulerAngles.x, newRot.y, Enemyobject.eulerAngles.z)), 5.0f * Time.deltaTime);
	}
	/// <summary>
	/// Plays the stand or sit shooting clip unless it is already the current state, using the
	/// sniper variants only for ground enemies in sniper mode. A stop clip follows 1 s later.
	/// </summary>
	public void Shootanim()
	{
		if (Shootingstatus == "Stand")
		{
			if (!Playeranim.GetCurrentAnimatorStateInfo(0).IsName("AI_Standshoot"))
			{
				if (Isonhelicopter)
				{
					Playeranim.Play("AI_Standshoot");
				}
				else if (!Leveltarget.Mee.Issnipermode)
				{
					Playeranim.Play("AI_Standshoot");
				}
				else
				{
					Playeranim.Play("Standshoot_Sniper");
				}
				Invoke("Emptystate", 1.0f);
			}

		}
		if (Shootingstatus == "Sit")
		{
			Vector3 p1 = Playeranim.transform.localPosition;
			p1.y = -1.4f;
			Playeranim.transform.localPosition = p1;
			if (!Playeranim.GetCurrentAnimatorStateInfo(0).IsName("AI_Sitshoot"))
			{
				if (Isonhelicopter)
				{
					Playeranim.Play("AI_Sitshoot");
				}
				else if (!Leveltarget.Mee.Issnipermode)
				{
					Playeranim.Play("AI_Sitshoot");
				}
				else
				{
					Playeranim.Play("Sitshoot_Sniper");
				}
				Invoke("Emptystate1", 1.0f);
			}
		}
	}
	/// <summary>
	/// Checks the stance again, since it may have changed during the 1 s delay.
	/// </summary>
	void Emptystate()
	{
		if (Shootingstatus == "Stand")
		{
			Playeranim.Play("Shootstopstate");
		}
	}
	void Emptystate1()
	{
		Playeranim.Play("Stopshootsit");
	}
	/// <summary>
	/// Runs once, guarded by Stopnow. It stops timers and shooting, counts the kill, shuts off the
	/// Animator and the agent, enables ragdoll colliders and updates the named-target list. If this
	/// kill finishes the level while the UI reports gun fire with final hit "Enemy",
	/// Enablefollowbullet runs and Islevelcomplete freezes every enemy; otherwise Dieanim drops the
	/// body at once.
	/// </summary>
	public void Die()
	{
		if (!Stopnow)
		{
			Stopnow = true;
			Destroy(Headobj.transform.parent.gameObject.GetComponent<Rigidbody>());
			gameObject.SendMessageUpwards("Stopshooting", SendMessageOptions.DontRequireReceiver);
			GetComponent<AIshoot>().Bulletefftct.SetActive(false);
			CancelInvoke("Hide");
			CancelInvoke("Unhide");
			CancelInvoke("Changeplace");
			CancelInvoke("Helicopterenemy");

			Leveltarget.Mee.Enemieskilled++;

			Playeranim.SetInteger("Animcount", 20);
			Playeranim.enabled = false;
			Shootingstatus = "Stand";
			Meshobj.speed = 0f;
			Destroy(Meshobj);
			Destroy(GetComponent<CapsuleCollider>());
			Enableragdollcolliders();
			if (GetComponent<Helienemy>())
			{
				GetComponent<Helienemy>().Stophelicoptermove();
			}
			Checkfinaleffect();
			// Example: with Noofenemiestokill 5, the fifth kill makes Enemieskilled 5 and takes
			// this branch.
			if (Leveltarget.Mee.Enemieskilled == Leveltarget.Mee.Noofenemiestokill || Isclearedalltargets)
			{

				Isfinishedlevel = true;
				if (_UIcontrol.Isgunfire)
				{
					if (_UIcontrol.Finalhit == "Enemy")
					{
						_player.Enablefollowbullet();
						Thieenemy = true;
						Islevelcomplete = true;
					}
					else
					{
						Dieanim();
					}
				}
				else
				{
					Dieanim();
				}
			}
			else
			{

				Dieanim();

			}
		}
	}
	/// <summary>
	/// Health drops only while it is positive, and reaching 0 or below calls Die. Example: Health
	/// 10 hit by 4 three times gives 6, 2 and -2, and the third hit calls Die; later calls reach
	/// Die again, where Stopnow returns at once.
	/// </summary>
	private void Checkhealth(float Damage)
	{
		Healbarscaling(Health, Damage);
		if (Health > 0)
		{
			Health = Health - Damage;
			Checkhitanim();
		}
		if (Health <= 0)
		{
			Die();
		}

	}
	/// <summary>
	/// Stance hits cross-fade to a hurt clip. In cover or in the open with no stance, the Animator
	/// integer is set to 5 or 7 and replaced by 6 or 8 after 0.63 s, with Ishurt held in between.
	/// Every hit then alerts the enemy if no attack is on yet.
	/// </summary>
	private void Checkhitanim()
	{
		if (Shootingstatus == "Stand")
		{
			Playeranim.CrossFade("AI_Standhurt", 0f);
		}
		else if (Shootingstatus == "Sit")
		{
			Playeranim.CrossFade("AI_Sithurt", 0f);
		}
		else if (Playerstate == "Hide")
		{
			Playeranim.SetInteger("Animcount", 5);
			Invoke("Makesit", 0.63f);
			Ishurt = true;
		}
		else if (Playerstate == "Unhide")
		{
			Playeranim.SetInteger("Animcount", 7);
			Invoke("Makestand", 0.63f);
			Ishurt = true;
		}
		Enemystatuscheck();
		if (GetComponent<HostageAI>())
		{
			GetComponent<HostageAI>().Checkfortarget();
		}

	}
	private void Makesit()
	{
		Playeranim.SetInteger("Animcount", 6);
		Ishurt = false;
	}
	private void Makestand()
	{
		Playeranim.SetInteger("Animcount", 8);
		Ishurt = false;
	}
	/// <summary>
	/// Passes the whole remaining Health as damage, so Die is always reached.
	/// </summary>
	private void Headshot()
	{
		Checkhealth(Health);
		if (GetComponent<DisableplayerAI>())
		{

			if (!Islevelcomplete)
			{
				_UIcontrol.Showheadshottext();
			}
		}
	}
	/// <summary>
	/// Prefixes this enemy's entry in the level's target list with "Cleared", then counts the
	/// prefixed entries. The Length &gt; 7 test keeps Substring off short names. Example:
	/// ["ClearedA","B"] with this enemy named B gives counts 1 and 2, and 2 equals the length, so
	/// the flag becomes true.
	/// </summary>
	void Checkfinaleffect()
	{
		for (int i = 0; i < Leveltarget.Mee.Enemytarget_Name.Length; i++)
		{
			if (Leveltarget.Mee.Enemytarget_Name[i] == name)
			{
				Leveltarget.Mee.Enemytarget_Name[i] = "Cleared" + name;
			}
			if (Leveltarget.Mee.Enemytarget_Name[i].Length > 7 && Leveltarget.Mee.Enemytarget_Name[i].Substring(0, 7) == "Cleared")
			{
				Targetenemycount++;
				if (Targetenemycount == Leveltarget.Mee.Enemytarget_Name.Length)
				{
					Isclearedalltargets = true;
				}
			}
			else
			{
				Isclearedalltargets = false;
			}
		}

	}
	/// <summary>
	/// Hands the body to physics. It clears every timer on this component, turns off both
	/// Animators, drops the gun as a rigid body and releases the body and limb rigidbodies. The
	/// head's parent is tagged "Enemy", this component is removed after 5 s and AIshoot after 2 s,
	/// and any borrowed waypoint gets its name back.
	/// </summary>
	public void Dieanim()
	{
		Isenemyseen = Isseen = false;
		CancelInvoke("Playeridentified");
		CancelInvoke();



		if (Playeranim.enabled)
		{
			Playeranim.enabled = false;
		}
		Gunanim.enabled = false;
		Gunobject.GetComponent<Collider>().enabled = true;
		// The gun gets a Rigidbody only once, and its GunShootingStand child is hidden at the same
		// step.
		if (!Gunobject.GetComponent<Rigidbody>())
		{
			Gunobject.gameObject.AddComponent<Rigidbody>();
			Gunobject.transform.FindChild("GunShootingStand").gameObject.SetActive(false);
		}
		Playeranim.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		Playeranim.transform.GetComponent<Collider>().enabled = true;
		if (Headobj.transform.parent.GetComponent<Rigidbody>())
		{
			Destroy(Headobj.transform.parent.GetComponent<Rigidbody>());
		}
		Enableragdollrigids();
		Headobj.transform.parent.tag = "Enemy";
		Destroy(GetComponent<MoveAI>(), 5.0f);
		Destroy(GetComponent<AIshoot>(), 2.0f);

		BroadcastMessage("Disableplayer");
		if (Newmovepoint != null)
		{
			Newmovepoint.name = Oldname;
		}
	}
	/// <summary>
	/// Keeps limb colliders on and limb bodies kinematic while the enemy is alive.
	/// </summary>
	private void Disableragdoll()
	{
		for (int i = 0; i < Ragdollobjects.Length; i++)
		{
			if (Ragdollobjects[i].transform.GetComponent<Collider>())
			{
				Ragdollobjects[i].transform.GetComponent<Collider>().enabled = true;
			}
			if (Ragdollobjects[i].gameObject.GetComponent<Rigidbody>())
			{
				Ragdollobjects[i].GetComponent<Rigidbody>().isKinematic = true;
			}
		}
	}
	/// <summary>
	/// Colliders are enabled in Die and rigid bodies only in Dieanim, so a body held for the
	/// level-end shot keeps its colliders without falling.
	/// </summary>
	private void Enableragdollcolliders()
	{
		for (int i = 0; i < Ragdollobjects.Length; i++)
		{
			if (Ragdollobjects[i].transform.GetComponent<Collider>())
			{
				Ragdollobjects[i].transform.GetComponent<Collider>().enabled = true;
			}
		}
	}
	private void Enableragdollrigids()
	{
		for (int i = 0; i < Ragdollobjects.Length; i++)
		{
			if (Ragdollobjects[i].gameObject.GetComponent<Rigidbody>())
			{
				Ragdollobjects[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;
			}
		}
	}
	/// <summary>
	/// Shrinks the DisableplayerAI health bar along x and needs that component present.
	/// </summary>
	private void Healbarscaling(float Helath, float Damagevalue)
	{
		if (GetComponent<MoveAI>())
		{
			// Healthbarfraction is the health-bar fraction, starting at 1. Each hit removes Damage /
			// Initialhealth from it. With Initialhealth 10, a hit of 3 leaves 0.7. The bar's x
			// scale is clamped at 0.
			Healthbarfraction = Healthbarfraction - (Damagevalue / Initialhealth);
			Vector3 tempvector = GetComponent<DisableplayerAI>().Healthbar.transform.localScale;
			if (Healthbarfraction >= 0)
			{
				tempvector.x = Healthbarfraction;
			}
			else
			{
				tempvector.x = 0.0f;
			}
			GetComponent<DisableplayerAI>().Healthbar.transform.localScale = tempvector;
		}
	}
	/// <summary>
	/// Strips the joint, Rigidbody and collider from each limb that has a Rigidbody; limbs without
	/// one keep their collider.
	/// </summary>
	public void Removingragdoll()
	{
		for (int i = 0; i < Ragdollobjects.Length; i++)
		{
			if (Ragdollobjects[i].gameObject.GetComponent<Rigidbody>())
			{
				Destroy(Ragdollobjects[i].gameObject.GetComponent<CharacterJoint>());
				Destroy(Ragdollobjects[i].gameObject.GetComponent<Rigidbody>());
				Headobj.transform.parent.tag = "Enemy";
				Destroy(Ragdollobjects[i].gameObject.GetComponent<Collider>());
			}
		}
	}
	/// <summary>
	/// Picks a random active waypoint from 2 below to 3 above the enemy's height; an enemy at y 5
	/// accepts points from y 3 to 8. Normal enemies take names containing "Cube" other than
	/// "Nearpoint", and Alwaysfire enemies take only "Nearpoint". A point renamed "Newstandpoint"
	/// no longer matches, so other enemies skip it. With no candidate, the previous Newmovepoint is
	/// reused.
	/// </summary>
	private void Changepoint()
	{
		Vector3 enemypos = Enemyobject.transform.position;
		foreach (Transform child in Waypointcontainer.transform)
		{
			if (child.gameObject.activeSelf)
			{
				Vector3 Waypointpos = child.transform.position;
				if (Waypointpos.y >= (enemypos.y - 2.0f) && Waypointpos.y <= (enemypos.y + 3.0f))
				{
					if (!Alwaysfire)
					{
						if (child.name != "Nearpoint")
						{
							if (child.name.Contains("Cube"))
							{
								Changewaypoint.Add(child.gameObject);
							}
						}
					}
					else
					{
						if (child.name == "Nearpoint")
						{
							Changewaypoint.Add(child.gameObject);
						}
					}
				}
			}


		}
		if (Changewaypoint.Count > 0)
		{
			// The int Random.Range excludes its top, so Count covers every candidate, as the other
			// waypoint choices in this file do.
			Newmovepoint = Changewaypoint[UnityEngine.Random.Range(0, Changewaypoint.Count)];
		}
		Initialpos = Newmovepoint.transform.position;

		Changewaypoint.Clear();
	}
	/// <summary>
	/// Returns the position of the nearest active child with the given name, or Vector3.zero if
	/// there is none; it compares plain distances.
	/// </summary>
	private Vector3 GetClosestEnemy(Transform enemies, string Nametocompare)
	{
		Vector3 bestTarget = Vector3.zero;
		float closestDistanceSqr = Mathf.Infinity;
		Vector3 currentPosition = Enemyobject.position;
		foreach (Transform potentialTarget in enemies)
		{
			if (potentialTarget.gameObject.activeSelf)
			{
				if (potentialTarget.name == Nametocompare)
				{
					float dSqrToTarget = Vector3.Distance(potentialTarget.position, currentPosition);
					if (dSqrToTarget < closestDistanceSqr)
					{
						closestDistanceSqr = dSqrToTarget;
						bestTarget = potentialTarget.position;
					}
				}
			}
		}

		return bestTarget;
	}

	/// <summary>
	/// Ignored in Stayandshoot mode. LateUpdate acts on the flag only on patrol, at a reached cover
	/// spot, or when the player's z passes the Playercount test.
	/// </summary>
	public void Changepos()
	{
		if (!Stayandshoot)
		{
			Changepostionnow = true;
		}
	}

	private bool Isreached = false;
	private void Checkenemies()
	{
	}
	/// <summary>
	/// Counted up by Checkfinaleffect for prefixed entries.
	/// </summary>
	private int Targetenemycount = 0;
	private bool Isclearedalltargets;
	/// <summary>
	/// Set only by Stopall; once true, LateUpdate returns early every frame.
	/// </summary>
	private bool Hostagenow = false;
	/// <summary>
	/// Stands the enemy up if it is sitting or in cover, drops the behaviour timers, clears both
	/// state strings and tells parent objects to stop shooting. Hostagenow keeps LateUpdate from
	/// resuming.
	/// </summary>
	public void Stopall()
	{
		if (Shootingstatus == "Sit" || Playerstate == "Hide")
		{
			Playeranim.CrossFade("AI_Stand", 0f);
		}
		CancelInvoke("Changeplace");
		CancelInvoke("Idle");
		CancelInvoke("Walk");
		CancelInvoke("Hide");
		CancelInvoke("Unhide");
		CancelInvoke("Standfire");
		CancelInvoke("Sitfire");
		Hostagenow = true;
		Shootingstatus = string.Empty;
		Playerstate = string.Empty;
		gameObject.SendMessageUpwards("Stopshooting", SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// The last waypoint picked by Changepoint, and the one Checkfornewmovepoint renames.
	/// </summary>
	private GameObject Newmovepoint;

	/// <summary>
	/// Acts only when Alwaysfire, Reachtarget, Isonhelicopter, Stopnow and Stayandshoot are all
	/// false. It clears the timers, takes a random waypoint, renames it "Newstandpoint", makes it
	/// Movepoint and switches to Stayandshoot at Speed 5, then Hide runs the enemy there.
	/// </summary>
	public void Checkfornewmovepoint()
	{
		if (Alwaysfire == false)
		{
			if (Reachtarget == false)
			{
				if (Isonhelicopter == false)
				{
					if (Stopnow == false)
					{
						if (Stayandshoot == false)
						{
							CancelInvoke("Changeplace");
							CancelInvoke("Idle");
							CancelInvoke("Walk");
							CancelInvoke("Hide");
							CancelInvoke("Unhide");
							CancelInvoke("Standfire");
							CancelInvoke("Sitfire");
							Shootingstatus = string.Empty;
							Playerstate = string.Empty;
							Changepoint();
							Oldname = Newmovepoint.name;
							Newmovepoint.name = "Newstandpoint";
							Movepoint = Newmovepoint;
							Initialpos = Newmovepoint.transform.position;
							Stayandshoot = true;
							Playerstate = "Hide";
							Speed = 5;
							Meshobj.Resume();
							Meshobj.speed = Speed;
							Hide();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The reverse for a Stayandshoot enemy: it clears the timers, returns to normal mode, picks a
	/// fresh waypoint and hides there at Speed 5.
	/// </summary>
	public void Disablestayshoot()
	{
		if (Alwaysfire == false)
		{
			if (Reachtarget == false)
			{
				if (Isonhelicopter == false)
				{
					if (Stopnow == false)
					{
						if (Stayandshoot)
						{
							CancelInvoke("Changeplace");
							CancelInvoke("Idle");
							CancelInvoke("Walk");
							CancelInvoke("Hide");
							CancelInvoke("Unhide");
							CancelInvoke("Standfire");
							CancelInvoke("Sitfire");
							Shootingstatus = string.Empty;
							Playerstate = string.Empty;
							Stayandshoot = false;
							// The point reserved by Checkfornewmovepoint gets its name back, and
							// the new point's own name is what Dieanim restores.
							if (Newmovepoint != null)
							{
								Newmovepoint.name = Oldname;
							}
							Changepoint();
							Oldname = Newmovepoint.name;

							Speed = 5;
							Meshobj.Resume();
							Meshobj.speed = Speed;
							Hide();
						}
					}
				}
			}
		}
	}
}
