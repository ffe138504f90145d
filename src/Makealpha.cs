/*
 * Each enable fades the object in and then out, and disables it 1 s later; CancelInvoke restarts
 * that second on every enable.
 */
using UnityEngine;

public class Makealpha : MonoBehaviour {

	void OnEnable(){
		iTween.FadeTo(this.gameObject, iTween.Hash("a", 1,"time", 0.25, "easetype", "Linear"));
		iTween.FadeTo(this.gameObject, iTween.Hash("a", 0,"time", 0.2,"delay", .45, "easetype", "Linear"));
		CancelInvoke ();
		Invoke ("Makeitnow", 1f) ;
	}

	void Makeitnow(){
		this.gameObject.SetActive (false);
	}
}
