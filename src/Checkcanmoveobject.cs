/*
 * While a collider named Canmovechecker stays in this trigger, tells the parent's Disablecollider
 * to disable moving and sets Istriggering; on exit it re-enables moving. Start puts the object on
 * layer 11.
 */
using UnityEngine;

public class Checkcanmoveobject : MonoBehaviour
{
	float dist;
	void Start()
	{
		gameObject.layer=11;
	}
	/// <summary>
	/// When the player is within 100 units, scans colliders within 500. Left- or right-tagged ones
	/// with a greater z than this object are disabled, and idle-tagged ones with a smaller z are
	/// enabled.
	/// </summary>
	void Checkcanmvoeobjects()
	{
		
			dist=Vector3.Distance(transform.position,Player.Mee.transform.position);

			if(dist<100)
			{
			Collider[] Checkarray = Physics.OverlapSphere(transform.position, 500);
			foreach (Collider col in Checkarray)
			{
				
				if(col.transform.tag=="CanmoveLeft"||col.tag=="CanmoveRight")
				{
		
		Vector3 Checkposition=col.transform.position;
		 if(transform.position.z<Checkposition.z)
			{
		  if(col.gameObject.GetComponent<Disablecollider>())
            {
				col.gameObject.GetComponent<Disablecollider>().Disablecanmove();
				col.gameObject.GetComponent<Disablecollider>().Disableinvoke();
            }

          }
				}
				

				if(col.transform.tag=="Canmoveidle")
				{
					Vector3 Checkposition=col.transform.position;
					 if(transform.position.z>Checkposition.z)
			{
					if(col.gameObject.GetComponent<Disablecollider>())
                {
						col.gameObject.GetComponent<Disablecollider>().Enablecanmove();
						col.gameObject.GetComponent<Disablecollider>().Enableinvoke();
                     }
          }
				}
				
			
				 
			}
			}
	}


	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.name=="Canmovechecker")
		{
			// Runs on every frame of overlap, so the disable is reapplied while the checker stays
			// inside.
			if(transform.parent.gameObject.GetComponent<Disablecollider>())
           {
				transform.parent.gameObject.GetComponent<Disablecollider>().Disablecanmove();
				transform.parent.gameObject.GetComponent<Disablecollider>().Disableinvoke();
				transform.parent.gameObject.GetComponent<Disablecollider>().Istriggering=true;
            }
		}
	}
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.name=="Canmovechecker")
		{
			if(transform.parent.gameObject.GetComponent<Disablecollider>())
            {
				transform.parent.gameObject.GetComponent<Disablecollider>().Enablecanmove();
				transform.parent.gameObject.GetComponent<Disablecollider>().Enableinvoke();
				transform.parent.gameObject.GetComponent<Disablecollider>().Istriggering=false;
            }
		}
		
	}
}
