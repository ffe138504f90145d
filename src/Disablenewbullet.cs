/*
 * Shows a short-lived bullet tracer. On each enable, it resets the scale and places its "ingame
 * bullet" child with an FPS-dependent size. If a forward ray within 100 units hits a player
 * collider, the object's z scale is stretched to reach the hit. It then picks one of four loaded
 * textures and deactivates itself after 0.25 s.
 */
using UnityEngine;

public class Disablenewbullet : MonoBehaviour {
	Texture2D[] Tex=new Texture2D[4];
	Texture2D Alternate1;
	Texture2D Alternate2;
	int i;
	GameObject Ingamebullet;
	GameObject Redbullet;
	int layerMasknew;
	int layermaskbullets;
	float scalevalue;
	RaycastHit hit;
	Vector3 Pointhit;
	// Use this for initialization
	void Awake(){
		Ingamebullet=transform.FindChild("ingame bullet").gameObject;
		for (int i = 0; i < 4; i++) {
			// Loads "Bulletyellow1" through "Bulletyellow4" from Resources.
			Tex [i] = Resources.Load ("Bulletyellow" + (i + 1)) as Texture2D;
		}
		layermaskbullets = 32767;
		
		// Inverting 32767 leaves only layers 15 and above in the mask. Both this object and its
		// child are put on layer 14, which keeps the ray from hitting them.
		layermaskbullets=~layermaskbullets;
		layerMasknew=16384;
		
		layerMasknew=~layerMasknew;
		transform.gameObject.layer=14;
		Ingamebullet.layer=14;
	}
	void OnEnable ()
	{
		Vector3 local = transform.localScale;
		// The scale is reset first so that an earlier stretch does not carry over to the next
		// shot.
		local.z = 2.4f;
		transform.localScale = local;
		Vector3 imageScale;
		Ingamebullet.transform.localPosition = new Vector3 (-7f, 0.015f, 11.5f);
		if(Player.Mee.Fpssetup.activeSelf)
		imageScale = new Vector3 (20f, 10f, 2.4f);		
		else
			imageScale = new Vector3 (20f, 25f, 2.4f);
		Ingamebullet.transform.localScale = imageScale;	
		if(Physics.Raycast(transform.position,transform.forward,out hit,100f,layermaskbullets))
		{				
			
			if(hit.transform.name=="Player_backup"||hit.transform.name=="Playercollider")
			{
				
				
				Pointhit=hit.point;
			
				scalevalue=Vector3.Distance(transform.position,hit.point);
			

				Vector3 stretchedScale=transform.localScale;
				// A hit 41 units away gives a z scale of 1, and one at 82 units gives 2. Hits on
				// anything other than the two named player colliders keep the 2.4 default.
				stretchedScale.z=scalevalue/41f;
				transform.localScale=stretchedScale;


			
			}
		}
		// Any of the four tracer textures loaded above.
		Ingamebullet.transform.GetComponent<Renderer> ().material.mainTexture = Tex [Random.Range (0, 4)];
		// Tracers always vanish 0.25 s after enabling, whether or not they hit anything.
		Invoke ("Makedisable", .25f);
		BoxCollider boxCollider = GetComponent<BoxCollider> ();
		boxCollider.size = new Vector3 (62f,32f,.7f);
		boxCollider.center = new Vector3 (0f, 3.05f, .2f);
	}
	void LateUpdate()
	{

	}
	void OnTriggerEnter (Collider col)
	{

	}

	void Makedisable ()
	{
		transform.gameObject.SetActive (false);
	}

	void OnDisable(){
		CancelInvoke ();		
	}

}
