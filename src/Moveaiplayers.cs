/*
 * Enemy soldier AI on a NavMeshAgent. It patrols between a random point near its spawn and random
 * scene waypoints until the static Isattack flag is set. From then on a looping coroutine picks a
 * random combat state every 4–6 seconds. Isattack and Isfire are static, so one enemy being hit
 * puts every enemy into attack mode. State strings keep Fire, Hide and Unhide from redoing their
 * one-time setup, and Die stops the coroutine loop and counts the kill.
 */
using UnityEngine;
using System.Collections;

public class Moveaiplayers : MonoBehaviour 
{
	
	public Transform[] waypoint;
	Transform[] Totalpoints;
	int currentWaypoint;
	public Transform player;
	CharacterController character;
	string State="Walk";
	public float speed = 15.0f;
	public Animation anim;
	GameObject Waypointcontainer;
	int count;
	int Totalcount;
	public static bool Isattack;
	public float Health;
	GameObject Playertarget;
	public static bool Isfire=false;
	bool Canseetarget;
	bool loop=true;
	bool Taketurn;
	int Restrictcount;
	public float Attackrange=20f;
	RaycastHit hit;
	UnityEngine.AI.NavMeshAgent Meshobject;
	int[] Tempcount=new int[2];
	public GameObject Gunobject;
	public UnityEngine.Animator Aianimator;
	GameObject Waypoint1;
	string[] Totalstates= new string[]{"Walk","Fire","Hide","Unhide","Die"};

	void Start () 
	{
		// Needs a scene object named Waypoints. Its children become the pool of patrol and hiding
		// points.
		Waypointcontainer=GameObject.Find("Waypoints");
		Totalcount=Waypointcontainer.transform.childCount;
		Totalpoints= new Transform[Totalcount];
		foreach (Transform child in Waypointcontainer.transform) 
		{
			Totalpoints[count]=child;
			count++;
		}
		if(!GetComponent<CharacterController>())
		{
			character=gameObject.AddComponent<CharacterController>();
		}
		waypoint= new Transform[2];

		Waypoint1= new GameObject();
		// The integer Random.Range excludes its maximum, so the home point sits −5 to 4 units from
		// the spawn on x and z.
		Waypoint1.transform.position=new Vector3(transform.position.x+Random.Range(-5,5),transform.position.y,transform.position.z+Random.Range(-5,5));
		waypoint[0]=Waypoint1.transform;

		waypoint[1]=Totalpoints[Random.Range(0,Totalpoints.Length)].transform;
		Playertarget=GameObject.FindWithTag("Player");
		Meshobject=GetComponent<UnityEngine.AI.NavMeshAgent>();
		// Patrol starts after 2s and repeats every 8s until an Actions or Checkhealth call cancels
		// it.
		InvokeRepeating("Dopatrol", 2.0f, 8.0f);
	}
	void Update () 
	{
		if(Isattack)
		{
			if(Leveltarget.Mee.Issnipermode)
			{
				// Restrictcount ensures the attack coroutine is started only once per enemy.
				if(Restrictcount != 1)
				{
					StartCoroutine(Startattck());
					Restrictcount=1;
				}
			}
			else
			{
				if(Restrictcount != 1)
				{
					StartCoroutine(Startattck());
					Restrictcount=1;
				}
				
			}
		}
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Isattack=true;
		} 
		Checkanimations();
	}
	void Actions(string Stringstate)
	{
		// Cancelling invokes stops patrol as soon as combat starts. "Die" and "Run" can reach
		// here, but only Run has a case; Die does nothing beyond the cancel.
		CancelInvoke();
		switch(Stringstate)
		{
		case "Walk":
			Walk();
			break;
		case "Run":
			Run();
			break;
		case "Fire":
			Firenow();
			break;
		case "Hide":
			Hide();
			break;
		case "Unhide":
			Unhide();
			break;
		}
	}
	public void Firenow()
	{
		// Broadcasting Shootnow and freezing the agent happen only on entry into Fire. Turning to
		// face the player repeats on every call.
		if(State!="Fire")
		{
			State="Fire";
			Isfire=true;
			BroadcastMessage("Shootnow");
			Meshobject.destination=transform.position;
		}

		Vector3 GunangE=Gunobject.transform.eulerAngles;
		Vector3 PlayerPOs=Playertarget.transform.position;
		float AngleGot=Mathf.Rad2Deg * Mathf.Asin( Mathf.Abs(PlayerPOs.y-transform.position.y) / Mathf.Abs(PlayerPOs.z-transform.position.z));
		AngleGot=Mathf.Clamp(AngleGot,0f,90f);
		GunangE.x=-(AngleGot/4f);
		Vector3 difference = Playertarget.transform.position - transform.position;
		Vector3 euler = Quaternion.LookRotation(difference).eulerAngles;
		// Only the yaw is taken from the look direction, so the body turns flat and the gun aims
		// fully with LookAt.
		transform.rotation=Quaternion.Euler(new Vector3(transform.eulerAngles.x,euler.y,transform.eulerAngles.z));
		Gunobject.transform.LookAt(Playertarget.transform);
	}
	void Walk()
	{
		State="Walk";

	}
	void Run()
	{
		State="Run";
	}
	void Hide()
	{

		Meshobject.speed=speed;
		// A hiding point is chosen once per entry into Hide. Later calls only reset the speed.
		if(State!="Hide")
		{
			Meshobject.destination=Totalpoints[Random.Range(0,Totalpoints.Length)].transform.position;
			State="Hide";
		}
	}
	void Unhide()
	{
		if(State!="Unhide")
		{
			State="Unhide";
			Tempnumber=Random.Range(0,2);
			Meshobject.destination=new Vector3(transform.position.x+5,transform.position.y,transform.position.z+5);
		}
		// Unhide moves at quarter speed and fires on every call.
		Meshobject.speed=speed/4f;
		Firenow();
	}

	void Dopatrol()
	{
		Meshobject.speed=speed/4f;
		// ChangeNumber is this enemy's own toggle between 0 and 1.
		Changedestination(ChangeNumber);

	}
	void Changedestination(int Number)
	{
		// Alternates between the two points: 0 picks a new random waypoint, then 1 returns to the
		// home point, and so on.
		if(Number==0)
		{
			waypoint[1]=Totalpoints[Random.Range(0,Totalpoints.Length)].transform;
			Meshobject.destination=waypoint[1].transform.position;
			ChangeNumber++;
		}
		else if(Number==1)
		{
			Meshobject.destination=waypoint[0].transform.position;
			ChangeNumber--;
		}
	}
	int ChangeNumber;
	int Tempnumber;
	float Xvaries;
	float Zvaries;
	void Findtarget()
	{
		if(State!="Find")
		{
			State="Find";
			// The integer ranges give an x offset of −5 to −1 and a z offset of 0 to 14 from the
			// player, fixed once per entry into Find.
			Xvaries=Random.Range(-5,0);
			Zvaries=Random.Range(0,15);
		}
		CancelInvoke();


		Vector4 TargetPos=(Vector4)Playertarget.transform.position;
		Meshobject.destination=new Vector3(TargetPos.x+Xvaries,TargetPos.y,TargetPos.z-Zvaries);
		Meshobject.speed=10f;
		transform.LookAt(Playertarget.transform);
	}
	IEnumerator Startattck()
	{
		// Indices 1 to 4 select Fire, Hide, Unhide or Die. Each cycle starts a new coroutine, and
		// the chain ends only through StopAllCoroutines in Die.
		Actions(Totalstates[Random.Range(1,Totalstates.Length)]);
		// The integer range gives a wait of 4, 5 or 6 seconds.
		yield return new WaitForSeconds(Random.Range(4,7));
		StartCoroutine(Startattck());
	}
	void Die()
	{
		StopAllCoroutines();
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;

		Leveltarget.Mee.Enemieskilled++;
	}
	void Checkhealth(float Damage)
	{
		// Damage only applies while health is positive. Die disables the agent, so it runs only
		// on the first hit at or below zero and the kill counts once.
		if(Health > 0)
		{
			Health -= Damage;
		}
		if(Health <= 0 && GetComponent<UnityEngine.AI.NavMeshAgent>().enabled)
		{
			Die();
		}
		Isattack=true;
		CancelInvoke();
	}
	void Dieanim()
	{
		gameObject.SetActive(false);
	}

	void Checkanimations()
	{
		print("State"+State);
	}
	void Shootanim()
	{


	}
	void Headshot()
	{
		// Subtracting the full current health brings it to 0, so the enemy dies on this hit.
		Checkhealth(Health);
	}
}
