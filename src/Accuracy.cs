/*
 * While enabled, every 0.125 seconds the camera's field of view is checked: below 40 the Animator
 * runs, otherwise it stops and the object returns to its local origin.
 */
using UnityEngine;

public class Accuracy : MonoBehaviour {
	
	private float View;
	Animator Camanim;
	
	
	void OnEnable()
	{
		InvokeRepeating("Checkaccuracyanim", 0, 0.125f);	
	}
	
	void OnDisable()
	{
		// OnEnable starts it again.
		CancelInvoke("Checkaccuracyanim");
	}
	
	
	void LateUpdate(){
	}
	
	void Checkaccuracyanim()
	{
		View = GetComponent<Camera>().fieldOfView;
		if(View < 40)
			{
				GetComponent<Animator>().enabled = true;
				// Narrower views animate slower: a view of 20 gives speed 0.5.
				GetComponent<Animator>().speed = View/40;
			}
			else
			{
				if(GetComponent<Animator>())
					GetComponent<Animator>().enabled = false;
				transform.localPosition = Vector3.zero;
			}	
	}
}
