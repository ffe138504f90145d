/*
 * Hides Canmoveobj while this component is enabled and shows it again when disabled.
 */
using UnityEngine;

public class Enablecanmove : MonoBehaviour {

	public GameObject Canmoveobj;
	void OnEnable () {
		if(Canmoveobj)
			Canmoveobj.SetActive(false);
	}
	
	void OnDisable()
	{
		if(Canmoveobj)
			Canmoveobj.SetActive(true);
	}
}
