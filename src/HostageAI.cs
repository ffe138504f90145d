/*
 * Drives a guard that patrols on a NavMeshAgent between its starting spot and Movepoint, and can
 * spot the player and end the level. LateUpdate idles the guard near its destination and schedules
 * Walk, which alternates between the two destinations. Checkfortarget cancels the patrol, and
 * seven seconds later Playeridentified turns the guard toward Targetobject, broadcasts
 * Shoothostagesnow, switches to Hostagecamera and shows level fail five seconds after that.
 */
using UnityEngine;

public class HostageAI : MonoBehaviour {
	public Animator Playeranim;
	public GameObject Movepoint;
	public GameObject Targetobject;
	public GameObject Hostagecamera;
	public GameObject[] Ragdollobjects;
	public int Speed=5;
	private UnityEngine.AI.NavMeshAgent Meshobj;
	private int Randomidlenumber;
	private int Randomwalknumber;
	private Vector3 Initialpos;
	private Vector3 Destpos;
	private bool Ischecking;
	private bool Islooktarget;
	private float Checkdistance;
	private int Walkcount;

	void Awake ()
	{
		// Hostagecamera stays off until Playeridentified turns it on.
		Hostagecamera.SetActive(false);
	}

	// Use this for initialization
	void Start () {
		Initialpos=transform.position;
		Meshobj=GetComponent<UnityEngine.AI.NavMeshAgent>();
	}

	void LateUpdate()
	{
		// Destpos is the zero vector until the first Walk sets it, so before then this measures
		// the distance to the world origin.
		Checkdistance=Vector3.Distance(transform.position, Destpos);
		if(Checkdistance<2 && Meshobj && !Ischecking)
  {
			if(Meshobj.velocity.magnitude<0.5f)
			{
				Playeranim.CrossFade("AI_Idle_Stand"+1, 0);
				// Only a velocity between 0.085 and 0.1 schedules the next Walk, one second before
				// the idle clip ends, and only once while it is pending; outside that band the guard
				// keeps idling.
				if(Meshobj.velocity.magnitude>0.085f)
    {
					if(Meshobj.velocity.magnitude<0.1f && !IsInvoking("Walk"))
					{
						AnimatorStateInfo Tempcurretclip=Playeranim.GetCurrentAnimatorStateInfo(0);
						Invoke("Walk", Tempcurretclip.length-1);
					}
				}
			}
		}
		// Playeridentified sets this once, and from then on the guard turns toward Targetobject
		// every frame.
		if(Islooktarget)
  {
			Looktarget();
		}
	}

	public void Walk()
	{
		if(Meshobj)
  {
			Meshobj.Stop();
			Randomidlenumber=Random.Range(1,5);
			// The integer Range excludes its maximum, so this picks 1 or 2, giving "AI_Walk1" or
			// "AI_Walk2".
			Randomwalknumber=Random.Range(1,3);
			Playeranim.CrossFade("AI_Walk"+Randomwalknumber, 0);
			// Divided as a float, as MoveAI does for its speed, so a Speed under 4 still walks.
			Meshobj.speed=Speed/4f;
			// Walkcount flips between 0 and 1: the first call heads to Movepoint, the next back to
			// Initialpos, and so on.
			if(Walkcount==0)
			{
				Walkcount++;
				Meshobj.destination=Destpos=Movepoint.transform.position;
			}
			else
			{
				Meshobj.destination=Destpos=Initialpos;
				Walkcount--;
			}
		}
	}

	private void Looktarget()
	{
		if(Meshobj)
  {
			// Zeroing the speed holds the guard in place while it turns.
			Meshobj.speed=0;
			Vector3 Targetobjectivedir=Targetobject.transform.position - transform.position;
			Vector3 Targetobjectiverotationeuler=Quaternion.LookRotation(Targetobjectivedir).eulerAngles;
			// Only the yaw follows the target; with t = 5 × deltaTime at 60 fps, about 8% of the
			// remaining angle closes each frame.
			transform.rotation=Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(transform.eulerAngles.x, Targetobjectiverotationeuler.y, transform.eulerAngles.z)), 5 * Time.deltaTime);
		}
	}

	public void Checkfortarget()
	{
		print("Exists");
		if(Ischecking!=true)
  {
			// Cancels a pending patrol step so the guard does not walk off during the seven-second
			// identification.
			CancelInvoke("Walk");
			Meshobj.speed=0;
			Ischecking=true;
			Playeranim.CrossFade("AI_Identification", 0);
			Invoke("Playeridentified", 7);
		}
		else
  {
			// A second call while the guard is already checking only plays the hurt clip.
			Playeranim.CrossFade("AI_Standhurt", 0);
		}
	}

	private void Playeridentified()
	{
		// Islooktarget makes this body run once, even if it is invoked again.
		if(Meshobj && !Islooktarget)
  {
			Islooktarget=true;
			Playeranim.Play("AI_Standshoot");
			BroadcastMessage("Shoothostagesnow"); 
			Hostagecamera.SetActive(true);
			if(Player.Mee)
   {
				Player.Mee.Maincam.SetActive(false);
			}
			if(UIcontrol.Mee)
			{
				UIcontrol.Mee.Disablecontrols();
				// Level fail is scheduled only when UIcontrol.Mee exists.
				Invoke("Makelevelfail", 5f);
			}
		}
	}

	private void Makelevelfail()
	{
		if(UIcontrol.Mee)
		{
			UIcontrol.Mee.Showlevelfail();
		}
	}
}
