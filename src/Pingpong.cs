/*
 * Spins the object without end about the named Axis, one full turn every timetofinish seconds.
 */
using UnityEngine;


public class Pingpong : MonoBehaviour {
	public string Axis ="Z";
	public float timetofinish = 1.5f;


	void  Start (){  

		iTween.RotateBy(gameObject, iTween.Hash(Axis,-1 ,
		                                        "time",timetofinish,"looptype", iTween.LoopType.loop,"easetype", "Linear"));
	} 
	/// <summary>
	/// Rotate and Rotate1 schedule each other after one second, swinging y between 180 and 0.
	/// </summary>
	void  Rotate (){

		iTween.RotateTo(gameObject, iTween.Hash("y",180 ,"time",1,"easetype", "easeoutexpo"));
		Invoke("Rotate1",1);

		} void  Rotate1 (){
		iTween.RotateTo(gameObject, iTween.Hash("y",0 ,"time",1,"easetype", "easeoutexpo"));
		Invoke("Rotate",1);
		
	
	}
} 
