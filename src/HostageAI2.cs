/*
 * Makes a MoveAI enemy drop its own behaviour and run to the hostage to shoot it. Start schedules
 * Findnow after Timetoshoothostage if MoveAI.Isattacking is set, and otherwise after half of
 * Leveltarget.Mee.Timeseconds. Findhostage schedules it again. Findnow takes over the agent and
 * sets Activenow, and then LateUpdate turns the enemy toward the hostage within two units and
 * triggers the shot once.
 */
using UnityEngine;

public class HostageAI2 : MonoBehaviour {
	public GameObject Hostage;
	public GameObject Hostagepos;
	public GameObject Aimpos;
	public float Timetoshoothostage=8;
	private UnityEngine.AI.NavMeshAgent Meshobject;
	private Animator Playeranim;
	[HideInInspector]
	public bool Activenow;
	[HideInInspector]
	public bool Islook;

	// Use this for initialization
	void Start () {
		if(MoveAI.Isattacking)
  {
			Invoke("Findnow", Timetoshoothostage);
		}
		else
  {
			// For example, Timeseconds of 60 gives a 30-second delay.
			Invoke("Findnow", Leveltarget.Mee.Timeseconds/2);
		}
	}

	public void Findhostage()
	{
		Invoke("Findnow", Timetoshoothostage);
	}

	void Findnow ()
	{
		// Activenow blocks a second takeover once one has started.
		if(!Activenow)
  {
			Hostage=GameObject.FindWithTag("Hostage");
			// Both points are looked up under the hostage's root object, not under the hostage
			// itself.
			Hostagepos=Hostage.transform.root.FindChild("Hostagepos").gameObject;
			Aimpos=Hostage.transform.root.FindChild("Aimpos").gameObject;
			if(GetComponent<UnityEngine.AI.NavMeshAgent>())
   {
				Meshobject=GetComponent<UnityEngine.AI.NavMeshAgent>();
			}
			// The takeover happens only while MoveAI.Stopnow is false; otherwise Activenow stays
			// false and LateUpdate does nothing.
			if(Hostage && GetComponent<MoveAI>() &&!GetComponent<MoveAI>().Stopnow)
   {
				Playeranim=GetComponent<MoveAI>().Playeranim;
				GetComponent<MoveAI>().Stopall();
				Meshobject.Stop();  
				Meshobject.Resume();
				Meshobject.destination=Hostagepos.transform.position;
				Meshobject.speed=GetComponent<MoveAI>().Speed;
				Vector3 Tempplayeranimtrans=Playeranim.transform.localPosition;
				Tempplayeranimtrans.y=-0.88f;
				Playeranim.transform.localPosition=Tempplayeranimtrans;
				// The run clip starts 0.15 seconds after the move is set up.
				Invoke("Makerun", 0.15f);
				Activenow=true;
			}
		}
	}

	void Makerun()
	{
		Playeranim.CrossFade("AI_Run", 0);
	}

	void LateUpdate ()
	{
		if(Hostage && Activenow && GetComponent<MoveAI>().Health>0)
  {
			float Tempdistance=Vector3.Distance(transform.position, Hostagepos.transform.position);
			if(Tempdistance < 2)
   {
				Looktarget();
				// Islook lets the Animcount change and the broadcast happen only once, while the
				// turn repeats every frame in range.
				if(!Islook)
				{
					Playeranim.SetInteger("Animcount", 20);
					BroadcastMessage("Shoothostagesnow");
					Islook=true;
				}
			}
		}
	}

	private void Looktarget()
	{
		if(Meshobject)
  {
			Meshobject.speed=0;
			Vector3 Targetobjectivedir=Hostage.transform.position - transform.position;
			Vector3 Targetobjectiverotationeuler=Quaternion.LookRotation(Targetobjectivedir).eulerAngles;
			transform.rotation=Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(transform.eulerAngles.x, Targetobjectiverotationeuler.y, transform.eulerAngles.z)), 5 * Time.deltaTime);
		}
	}

	/// <summary>
	/// Clears the Animcount value of 20 that LateUpdate set and crossfades to the first idle clip.
	/// </summary>
	public void Standpose()
	{
		Playeranim.SetInteger("Animcount", 0);
		Playeranim.CrossFade("AI_Idle_Stand1", 0);
	}
}
