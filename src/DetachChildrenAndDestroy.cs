using UnityEngine;
using System.Collections.Generic;

public class DetachChildrenAndDestroy : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {

		// apparently detach children method don't change  localScale to compensate the parent localScale, so decompose manually
		if(transform.parent == null)
		{
			transform.DetachChildren();
		}
		else
		{
			// Children are collected first because reparenting them while walking the transform
			// would change the collection being iterated.
			List<Transform> trList = new List<Transform>();
			foreach(Transform child in transform)
			{
				trList.Add(child);
			}
			
			foreach(Transform child in trList)
			{
				child.parent = transform.parent;
			}
		}
		
		Destroy(gameObject);	
	}
}
