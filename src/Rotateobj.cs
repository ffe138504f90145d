/*
 * Rocks the object back and forth on one axis by alternately adding Value1 and Value2 degrees with
 * linear iTween rotations, starting each time the object is enabled.
 */
using UnityEngine;

public class Rotateobj : MonoBehaviour {

	public float Value1;
	public float Value2;
	public float Timevalue;
	public float Delayvalue;
	public string Axisname="y";
	void OnEnable(){
		Rotate1 ();
	}

	void Rotate1(){
		CancelInvoke ();
		iTween.RotateAdd (this.gameObject, iTween.Hash(Axisname,Value1,"time",Timevalue,"delay",Delayvalue,"easetype",iTween.EaseType.linear));
		// The next swing begins once this one ends plus 0.5 s. For example, time 1 and delay 0.5
		// give 2 s.
		Invoke ("Rotate2", Timevalue+Delayvalue+0.5f);

	}
	void Rotate2(){
		CancelInvoke ();
		iTween.RotateAdd (this.gameObject, iTween.Hash(Axisname,Value2,"time",Timevalue,"delay",Delayvalue,"easetype",iTween.EaseType.linear));
		Invoke ("Rotate1", Timevalue+Delayvalue+0.5f);
		
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
