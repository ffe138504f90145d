/*
 * Flies a helicopter between random Movepoints until Stopmove, which also changes the rotor
 * motion; Finalpointtoreach flies it to Finalpoint and removes it.
 */
using UnityEngine;

public class Helimove : MonoBehaviour {

	public GameObject Helienemyobj;
	private Vector3 Rotatinvalue;
	public GameObject Finalpoint,Helixback,Helixtop;
	public GameObject[] Movepoints;
	
	// Use this for initialization
	void Start () {
		Helienemyobj.SetActive(true);
		 Rotatinvalue = transform.localEulerAngles;
		Movenow();
		if(GetComponent<AudioSource>())
			GetComponent<AudioSource>().Play();
	}
	
	void Movenow()
	{
		// Each leg takes 4 s to a random point while the body yaws by -10 to 9 degrees and, after
		// a 4 s delay, back; the next leg starts 8 to 13 s later, since integer Random.Range
		// excludes its maximum.
		iTween.MoveTo(gameObject,iTween.Hash("position",Movepoints[Random.Range(0,Movepoints.Length)].transform.position,"time",4,"easetype",iTween.EaseType.easeInOutBack));
		iTween.RotateTo(gameObject,iTween.Hash("y",Rotatinvalue.y + Random.Range(-10,10),"time",2,"easetype",iTween.EaseType.easeInOutBack,"islocal",true));
		iTween.RotateTo(gameObject,iTween.Hash("y",Rotatinvalue.y,"time",2,"delay",4,"easetype",iTween.EaseType.easeInOutBack,"islocal",true));
		Invoke("Movenow",Random.Range(8,14));
	}
	
	public void Stopmove()
	{
		iTween.Stop(gameObject);
		CancelInvoke("Movenow");
		
		if(Helixtop.GetComponent<Heliwing>())
			Helixtop.GetComponent<Heliwing>().Rotate2();
		if(Helixback.GetComponent<Heliwing>())
			Helixback.GetComponent<Heliwing>().Rotate1();
	}
	
	public void Finalpointtoreach()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",Finalpoint.transform.position,"time",4,"easetype",iTween.EaseType.easeInOutBack));
		// Destroying at 5 s lets the 4 s move finish first.
		Destroy(gameObject,5.0f);
	}
}
