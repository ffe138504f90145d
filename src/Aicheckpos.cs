/*
 * Hides a trigger marker and, while enemies are attacking, makes a stay-and-shoot enemy that
 * enters it stop holding position. In sniper mode the marker is switched off.
 */
using UnityEngine;

public class Aicheckpos : MonoBehaviour
{
	void Start () 
	{
		if(Leveltarget.Mee.Issnipermode)
		{
			gameObject.SetActive(false);
		}
		if(GetComponent<Renderer>())
		{
			GetComponent<Renderer>().enabled=false;
		}
	}
	void OnTriggerEnter(Collider col)
	{
		// Both body and head colliders count, and the enemy is looked up from their root.
		if(col.transform.tag=="Enemy" || col.transform.tag=="Enemyhead")
		{
			if(col.transform.root.GetComponent<MoveAI>() && MoveAI.Isattacking)
			{
				if(col.transform.root.GetComponent<MoveAI>().Stayandshoot)
				{
					col.transform.root.GetComponent<MoveAI>().Disablestayshoot();
				}
			}
		}
	}
}
