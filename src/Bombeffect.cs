/*
 * When enabled, sends 1000 damage to every collider tagged Enemy within 50 units and pushes the
 * ragdoll body of MoveAI enemies upward.
 */
using UnityEngine;

public class Bombeffect : MonoBehaviour
{
	public float ExplosionRadius;
	public float Power;
	void OnEnable () 
	{
		Collider[] Colliderarray = Physics.OverlapSphere (transform.position, ExplosionRadius);
		foreach(Collider Col in Colliderarray)
		{
		}
		Collider[] Colliderarray2 = Physics.OverlapSphere (transform.position, 50);
		foreach(Collider Col in Colliderarray2)
		{
			// Only the Enemy tag counts, not Enemyhead. An enemy with several Enemy colliders gets
			// one message per collider.
			if(Col.transform.tag=="Enemy")
			{
				Col.transform.root.SendMessageUpwards("Checkhealth",1000,SendMessageOptions.DontRequireReceiver);
				if(Col.transform.root.gameObject.GetComponent<MoveAI>() && Col.transform.root.gameObject.GetComponent<MoveAI>().Playeranim)
				{
					Col.transform.root.gameObject.GetComponent<MoveAI>().Playeranim.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(600 *Col.transform.root.up,Col.transform.position);
				}
			}
		}
	}
}
