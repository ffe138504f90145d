/*
 * Deactivates the object, without destroying it, a set delay after each time it is enabled.
 */
using UnityEngine;

public class DestroyAfter : MonoBehaviour {
	
	public float destroyAfter = 0.15f;
	
	void OnEnable()
	{

		Invoke("Setfalse",destroyAfter);
	}
	void Setfalse()
	{
		gameObject.SetActive(false);
	}
}
