/*
 * Flies the camera along the iTween path "Path1" for Timetofinish seconds while LateUpdate keeps
 * it aimed at Targetlookobj, then hands over to Camfollow and Movetothis and starts help step 1.
 */
using UnityEngine;

public class Initialcam : MonoBehaviour {
	
	public GameObject[] Targetpos;
	public GameObject Targetlookobj;
	
	public float Speed=10;
	public float Timetofinish=5;
	
	bool Stopnow;
	int count;
	
	void Start ()
	{
		Invoke("Stopnewenable", Timetofinish);
		
		count=0;
		//Move nnow
		
		UIcontrol.Mee.Disablecontrols();
		
		iTween.MoveTo(gameObject, iTween.Hash("Path",iTweenPath.GetPath("Path1"),"time",Timetofinish,"easetype","Linear"));
		
	
		
	}
	
	void LateUpdate()
	{
		if(!Stopnow)
		{
			transform.LookAt(Targetlookobj.transform);
		}
	}
	
	float Dist;
	float Dist1;
	
	
	void Stopnewenable()
	{
		// Stopnow ends the LateUpdate look-at and lets this handoff run only once.
		if(!Stopnow)
		{
			Stopnow=true;
			
			gameObject.GetComponent<Camfollow>().enabled=true;
			gameObject.GetComponent<Movetothis>().enabled=true;
			Camfollow.Mee.Setposnow();
			
			if(Level1help.Mee)
			{
				Level1help.Mee.Checkhelp(1);
			}
			if(Level2help.Mee)
			{
				Level2help.Mee.Checkhelp(1);
			}
		}
		
	}
	
}
