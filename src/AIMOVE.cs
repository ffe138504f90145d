/*
 * Moves the player to a chosen point with a NavMeshAgent and checks the remaining distance every
 * frame. Movetopos sets the goal, a stop radius and a rounded z gap; LateUpdate uses them to stop
 * the player and lock the UI, or to start a skid.
 */
using UnityEngine;

public class AIMOVE : MonoBehaviour 
{
	
	public Transform waypoint;
	int currentWaypoint;
	public Transform player;
	CharacterController character;
	string State="Walk";
	public float speed = 8.0f;
	public Animation anim;
	public static AIMOVE Mee;
	public UnityEngine.AI.NavMeshAgent Meshagent;
	float dist;
	float diff;
	float Difftocompare;
	bool Isleft,Isright;
	void Awake()
	{
		Mee=this;
		if(!GetComponent<CharacterController>())
		{
			character=gameObject.AddComponent<CharacterController>();
			Meshagent=GetComponent<UnityEngine.AI.NavMeshAgent>();

		}
	}
	bool loop=true;
	void LateUpdate () 
	{
		dist=Vector3.Distance(transform.position,waypoint.transform.position);
		// The stop radius comes from Movetopos: 1.5 when the player count is 1, else 1.25. Help
		// step 4 moves on to 5 here.
		if(dist<Difftocompare)
		{
			Player.Mee.Checkbombs(false);
			Player.Mee.Checkknifes(false);
			Player.Mee.Idle();
			UIcontrol.Mee.Isbombs=UIcontrol.Mee.Isknifes=false;
			UIcontrol.Mee.Iscontrol=false;
			if(Level2help.Mee && Level2help.Mee.Helpcount == 4)
			{
				Level2help.Mee.Checkhelp(5);
			}
		}
		// diff is fixed when the move starts. For z 0 to 3.4 it rounds to 3, so the 4–5 band gives
		// a full skid. Each band fires again on every frame spent inside it.
		if(dist<5f && dist>4f && diff>=2f)
		{
			Player.Mee.Skidnow();
			Playersounds.Mee.Slidesound();
		}
		if(dist<6f && dist>5f && diff<=2f)
		{
			Player.Mee.Skidtosmalldistance();
			Playersounds.Mee.Slidesound();
		}
	}
	public void Movetopos(Vector3 Pos)
	{
		if(Checkwaypoints.Mee)
		{
			if(Checkwaypoints.Mee.Playercount==1)
			{
				Difftocompare=1.5f;
			}
			else
			{
				Difftocompare=1.25f;
			}
		}
		// The camera's Destobj is reused as the goal marker and moved to Pos, so every move shares
		// one object.
		waypoint=Player.Mee.Maincam.GetComponent<Movetothis>().Destobj.transform;
		waypoint.transform.position=Pos;
		Meshagent.destination=waypoint.transform.position;
		Meshagent.speed=10;
		diff=Mathf.Abs(Mathf.RoundToInt(transform.position.z-Pos.z));
		Player.Mee.Run();
	}

	void Makesmallskid()
	{
		Player.Mee.Skidtosmalldistance();
	}
	public void Leftmove()
	{
		// Both flags clear 0.5s after the first call still pending. A second call 0.3s later is
		// therefore cleared after only 0.2s.
		Isleft=true;
		Invoke("Makefalse",0.5f);
	}
	public void Rightmove()
	{
		Isright=true;
		Invoke("Makefalse",0.5f);
	}
	void Makefalse()
	{
		Isleft=Isright=false;
	}
}
