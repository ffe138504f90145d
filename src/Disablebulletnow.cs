/*
 * Controls the lifetime of a projectile child. Its parent is deactivated after 1.5 s, on any
 * non-"Enemychecker" trigger, or when a short ray down from it hits something. The parent's
 * velocity is cleared whenever this component is disabled.
 */
using UnityEngine;
using System.Collections;

public class Disablebulletnow : MonoBehaviour {

	Vector3 Pos;
	Material lineMaterial;
	RaycastHit hit;

	void OnEnable()
	{
		Invoke ("Makedisable", 1.5f);
		// Runs the ground probe every 0.02 s. The 1.5 s timeout cancels it through OnDisable.
		InvokeRepeating ("Late", 0f, 0.02f);

		BoxCollider boxCollider = GetComponent<BoxCollider> ();
		// The collider is reset on every enable, so pooled reuse starts from a 10-unit-long box.
		boxCollider.size = new Vector3 (1f, 1f, 10f);
		boxCollider.center = new Vector3 (0f, 0f, 0f);

		if(GetComponent<TrailRenderer>())
		{
			GetComponent<TrailRenderer>().sortingOrder = 20;
		}
	}
	
	void CreateLineMaterial() {
		if (!lineMaterial) {
			lineMaterial = new Material("Shader \"line\" { Properties { _Color (\"Color Tint\", Color) = (1,1,1,1) _MainTex (\"SelfIllum Color (RGB) Alpha (A)\", 2D) = \"white\" } Category { Lighting On ZWrite Off Cull Back Blend SrcAlpha OneMinusSrcAlpha Tags {Queue=Transparent} SubShader { Material { Emission [_Color] } Pass { SetTexture [_MainTex] { Combine Texture * Primary, Texture * Primary } } } } }");
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	
	void Late(){
		
		// Casts 1.5 units along the local down axis, not along the flight direction.
		if(Physics.Raycast(transform.position,-transform.up,out hit,1.5f))
		{				
			// Passes "Enemychecker" triggers as OnTriggerEnter does.
			if (hit.transform != null && hit.transform.name!="Enemychecker") {
				this.transform.parent.gameObject.SetActive(false);
			}
		}
			
	}
	void OnTriggerEnter (Collider col)
	{
		if(col.transform.name!="Enemychecker")
		{
			this.transform.parent.gameObject.SetActive(false);
		}

	}
	
	void Makedisable ()
	{
		transform.parent.gameObject.SetActive (false);
	}

	void OnDisable(){
		// Clears both pending calls so a reused bullet does not inherit an old timeout.
		CancelInvoke ();		
		transform.parent.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		}
}	
