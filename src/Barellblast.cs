/*
 * Turns an intact barrel into its broken version with an explosion effect and a push. It then
 * deals area damage and sets the shared enemy-attack flag. Start hides the broken model until
 * Blastnow runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Barellblast : MonoBehaviour 
{
	public GameObject Explosionpar;
	public GameObject Brokenobj;
	public float Helathtobededucted=1000;
	void Start () 
	{
		Brokenobj.SetActive(false);
	}
	void Update () 
	{
	
	}
	public void Blastnow()
	{
		GetComponent<Renderer>().enabled=false;
		Brokenobj.SetActive(true);
		transform.tag="Normalbarell";
		Explosionpar.SetActive(true);
		// Sound plays only when not muted. The effect object is destroyed 1.5s later in either
		// case.
		if(Explosionpar.GetComponent<AudioSource>() && Pausescreen.Ismute==false)
		{
			Explosionpar.GetComponent<AudioSource>().Play();
		}
		Destroy(Explosionpar.gameObject,1.5f);
		if(GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().isKinematic=false;
			GetComponent<Rigidbody>().AddForceAtPosition(500*transform.up,transform.position);
			GetComponent<Rigidbody>().AddForceAtPosition(200*transform.forward,transform.position);
		}
		// Everything within 10 units is hit; one enemy with several colliders is damaged once.
		Collider[] Colliderarray = Physics.OverlapSphere (transform.position,  10);
		List<Transform> Hitroots = new List<Transform> ();
		foreach (Collider Col in Colliderarray)
		{
			// Only enemies whose root has MoveAI with a Playeranim take the 1000 damage and the
			// push up and sideways on that body.
			if((Col.transform.tag=="Enemy" || Col.transform.tag=="Enemyhead") && !Hitroots.Contains(Col.transform.root))
			{
				Hitroots.Add(Col.transform.root);
				if(Col.transform.root.gameObject.GetComponent<MoveAI>() && Col.transform.root.gameObject.GetComponent<MoveAI>().Playeranim)
				{
					Col.transform.root.gameObject.SendMessageUpwards("Checkhealth",Helathtobededucted,SendMessageOptions.DontRequireReceiver);
					Col.transform.root.gameObject.GetComponent<MoveAI>().Playeranim.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(300 *Col.transform.root.up,Col.transform.position);
					Col.transform.root.gameObject.GetComponent<MoveAI>().Playeranim.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(300 *Col.transform.root.right,Col.transform.position);
				}
			}
			// Player colliders are not de-duplicated. Each one in range sends its own 1000/50 = 20
			// damage.
			if(Col.transform.tag=="Player")
			{
				Col.transform.root.gameObject.SendMessageUpwards("Checkhealth",Helathtobededucted/50,SendMessageOptions.DontRequireReceiver);
			}
		}
		// Any blast puts all enemies into attack mode through the static flag.
		if(!MoveAI.Isattacking)
		{
			MoveAI.Isattacking=true;
		}
	}

}
