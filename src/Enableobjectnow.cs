/*
 * Switches on the assigned object as soon as this component wakes.
 */
using UnityEngine;

public class Enableobjectnow : MonoBehaviour {
	public GameObject Objecttobeenabled;
	
	void Awake () {
		Objecttobeenabled.SetActive(true);
	}
}
