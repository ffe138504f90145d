/*
 * Sets the parent Meleeclick's Hitcount to 1 on entering a trigger whose name contains Yellow, and
 * back to 0 on any exit.
 */
using UnityEngine;

public class Meleecheck : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col){
		if(col.transform.name.Contains("Yellow")){
			transform.parent.GetComponent<Meleeclick>().Hitcount = 1;
		}
	}
	void OnTriggerExit2D(Collider2D col){
			transform.parent.GetComponent<Meleeclick>().Hitcount = 0;
	}
}
