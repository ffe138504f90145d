/*
 * Holds a target position and object set from outside; Start does nothing.
 */
using UnityEngine;

public class Checktargetposition : MonoBehaviour
{
	public Vector3 Targetpos;
	public GameObject Targetobj;
	void Start()
	{
	}
}
