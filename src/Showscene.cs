/*
 * When the player enters the trigger, switches to a hostage camera from 1s to 4s with the controls
 * locked. It then restores the main camera and controls and deactivates itself, so the scene plays
 * only once.
 */
using UnityEngine;

public class Showscene : MonoBehaviour
{
	public GameObject Hostagecam;
	void Start ()
	{
	
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.transform.tag=="Player")
		{
			 	Invoke("Disablenow",4f);
				Invoke("Shownow",1f);
		}
	}
	void Shownow()
	{
		Hostagecam.SetActive(true);
		if(Player.Mee)
		{
			Player.Mee.Maincam.SetActive(false);
		}
		if(UIcontrol.Mee)
		{
			UIcontrol.Mee.Disablecontrols();
		}
	}
	void Disablenow()
	{
		Hostagecam.SetActive(false);
		if(Player.Mee)
		{
			Player.Mee.Maincam.SetActive(true);
		}
		if(UIcontrol.Mee)
		{
			UIcontrol.Mee.Enablecontrols();
		}
		gameObject.SetActive(false);
	}
}
