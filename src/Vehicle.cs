using UnityEngine;
using System.Collections;

/// <summary>
/// The enemy vehicle of the road levels, on each of Enemyvan.Mainwheels. Enemyvan marks one of
/// them Checkforthis, the one the mission is about. It drives on along the road while Isstop is
/// false; Enablecam and Bombexplosion set Isstop.
/// </summary>
public class Vehicle : MonoBehaviour {

	public static bool Isstop;
	public static Vehicle Mee;
	public bool Checkforthis;
	public float Speed=8f;

	void Awake()
	{
		Mee=this;
		// Isstop is static and keeps the last level's value; each road level starts with its
		// vehicle running (Enablecam's Start may stop it again).
		Isstop=false;
	}

	void Start()
	{
		// Enemyvan marks the mission's vehicle in its Awake; Bombexplosion asks that one.
		if(Checkforthis)
		{
			Mee=this;
		}
	}

	void Update()
	{
		if(!Isstop)
		{
			transform.Translate(Vector3.forward*Speed*Time.deltaTime);
		}
	}

	/// <summary>
	/// Called 5.5 s after a road bomb's blast: the marked vehicle stopped completes the level,
	/// anything else fails it.
	/// </summary>
	public void Checkstatus()
	{
		if(Checkforthis && Isstop)
		{
			UIcontrol.Mee.Showlevelcompleted();
		}
		else
		{
			UIcontrol.Mee.Showlevelfail();
		}
	}
}
