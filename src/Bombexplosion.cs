/*
 * Runs a road bomb while the vehicle is not stopped, and shows a blast camera with the controls
 * disabled. Blastnow breaks nearby road pieces and throws the van, and Safeblast only plays the
 * effect and tilts a stopping object.
 */
using UnityEngine;

public class Bombexplosion : MonoBehaviour {
	public GameObject Explosionobj;
	public GameObject Cameraobj;
	public GameObject Stopingobj;
	public bool Makevalue;
	void Start () 
	{
		Cameraobj.SetActive(false);
	}
	void Blastnow()
	{
		if(!Vehicle.Isstop)
		{
			GetComponent<Collider>().enabled=false;
			GetComponent<Renderer>().enabled=false;
			Explosionobj.SetActive(true);
			Collider[] Colliderarray = Physics.OverlapSphere (transform.position, 15);
			foreach(Collider Col in Colliderarray)
			{
				// A Road piece within 15 gets a new Rigidbody so it can be thrown. Vehicle.Isstop
				// takes Makevalue only when a road piece is hit.
				if(Col.name=="Road")
				{
					Col.gameObject.AddComponent<Rigidbody>();
					Col.GetComponent<Rigidbody>().AddExplosionForce(1000,transform.position,15,100);
					Vehicle.Isstop=Makevalue;
				}
				if(Col.transform.root.name=="Van")
				{
					// The van's Base child gets the force, with a 50-unit falloff radius.
					Col.transform.root.FindChild("Base").gameObject.GetComponent<Rigidbody>().AddExplosionForce(5000,transform.position,50,100);
				}
			}
			// The effect hides after 1.5s, and the vehicle's status is checked after 5.5s, once
			// the debris has moved.
			Invoke("Disablebombeffect",1.5f);
			Invoke("Checknow",5.5f);
			if(UIcontrol.Mee)
			{
				UIcontrol.Mee.Disablecontrols();
			}
			Cameraobj.SetActive(true);
		}
	}
	void Disablebombeffect()
	{
		Explosionobj.SetActive(false);
	}
	void Checknow()
	{
		if(Vehicle.Mee)
		{
			Vehicle.Mee.Checkstatus();
		}
	}
	void Safeblast()
	{
		if(!Vehicle.Isstop)
		{
			GetComponent<Collider>().enabled=false;
			GetComponent<Renderer>().enabled=false;
			Explosionobj.SetActive(true);

			Invoke("Disablebombeffect",1.5f);
			// Tilts Stopingobj to 30 degrees on z over 5s after a 0.5s delay, with no physics
			// forces.
			iTween.RotateTo(Stopingobj,iTween.Hash("z",30,"time",5,"delay",0.5,"easetype",iTween.EaseType.linear));
			Cameraobj.SetActive(true);
			if(UIcontrol.Mee)
			{
				UIcontrol.Mee.Disablecontrols();
			}
		}
	}

}
