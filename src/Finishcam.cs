/*
 * Drives the end-of-level camera and props for the set chosen in Finishinganim.Settoshow. Set 1
 * hides the look and destination targets for 2 s, while sets 2 and 3 start prop tweens. Any other
 * value does nothing. Each frame the camera eases toward Camtoreach while it is active and faces
 * Objecttolook.
 */
using UnityEngine;

public class Finishcam : MonoBehaviour {
	public GameObject Objecttolook;
	public GameObject Camtoreach;
	public GameObject Lapobj;
	public GameObject Bar;
	public GameObject Serverlap;
	public GameObject Serverlaptop;
	public float speed = 0.5f;
	public float Duration=5;
	
	void OnEnable () {
		if(Finishinganim.Mee)
		{
			switch(Finishinganim.Mee.Settoshow)
			{
			case 1:
				Lookcd();
				break;
			case 2:
				Looklap();
				break;
			case 3:
				Lookserver();
				break;
			}
		}
	}
	void LateUpdate () {
		if(Camtoreach && Camtoreach.activeSelf)
		{
			// Each frame closes a fraction of the remaining gap. At speed 0.5 and 60 fps that is
			// about 0.8%, so the camera slows as it nears.
			transform.position=Vector3.Lerp(transform.position,Camtoreach.transform.position,speed*Time.deltaTime);
		}
		if(Objecttolook)
		{
			transform.LookAt(Objecttolook.transform);
		}
	}
	void Lookcd()
	{
		Objecttolook.SetActive (false);
		// While Camtoreach is hidden, LateUpdate does not glide. Enablecd turns it back on 2 s
		// later.
		Camtoreach.SetActive (false);
		Invoke ("Enablecd",2);
	}
	void Enablecd()
	{
		Objecttolook.SetActive (true);
		Camtoreach.SetActive (true);
	}
	void Looklap()
	{
			iTween.RotateTo(Lapobj.gameObject,iTween.Hash("x",85,"time",0.75,"islocal",true,"easetype","Linear"));
			iTween.ScaleTo(Bar.gameObject,iTween.Hash("x",1,"time",2,"delay",3,"islocal",true,"easetype","Linear"));
	}
	void Lookserver()
	{
		iTween.MoveTo(Serverlap.gameObject,iTween.Hash("z",1.04,"time",0.3,"delay",0.8,"islocal",true,"easetype","Linear"));
		iTween.RotateTo(Serverlaptop.gameObject,iTween.Hash("x",-80,"time",0.5,"delay",1.25,"islocal",true,"easetype","Linear"));
		iTween.ScaleTo(Bar.gameObject,iTween.Hash("x",1,"time",2,"delay",4,"islocal",true,"easetype","Linear"));
	}
}
