/*
 * Spins a rotor without end by adding Rot1value and then Rot2value degrees about Axisname over
 * Timetofinish each, by default 180 then 90, with each tween's completion starting the other.
 */
using UnityEngine;

public class Heliwing : MonoBehaviour {

	public float Timetofinish,Rot1value = 180.0f, Rot2value = 90.0f;
	public string Axisname = "X";
	// Use this for initialization
	void Start () {
	
		Rotate1();
	}
	
	public void Rotate1()
	{
		iTween.RotateAdd(gameObject,iTween.Hash(Axisname,Rot1value,"time",Timetofinish,"isloacal",true,"onComplete","Rotate2","oncompletetarget",gameObject,"easetype","Linear"));
	}
	
	public void Rotate2()
	{
		iTween.RotateAdd(gameObject,iTween.Hash(Axisname,Rot2value,"time",Timetofinish,"isloacal",true,"onComplete","Rotate1","oncompletetarget",gameObject,"easetype","Linear"));
	}
}
