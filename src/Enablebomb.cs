/*
 * Throws a grenade toward UIcontrol.Mee.Targetposition. The root object moves there in 0.5 s while
 * Bombobj rises 1 unit and falls back, giving an arc. The blast comes at 1.05 s, or earlier on
 * contact with a solid collider. The object then resets its position and disables itself 0.75 s
 * after the blast, ready to be re-enabled by Enablebombset. Player timeout aborts a throw at once.
 */
using UnityEngine;
public class Enablebomb : MonoBehaviour
{
		public float Damage = 1000f;
		float force;
		public GameObject Explosion;
		public GameObject Bombobj;
		Vector3 Initialpos;
		public GameObject core;
		public Vector3 targetPosition;
		float lobHeight = 1f;	
		float lobTime = .5f;
		Vector3 Bombpos;
		void OnEnable ()
		{
				if (!Player.Mee.Istimeout) {
					// The start position, which Disableit puts back for the next throw.
					Initialpos=transform.localPosition;
					// Restores the child position saved by Disableit from the previous throw.
					Bombobj.transform.localPosition=Bombpos;
					Enablenow ();
					Enablebombset.Mee.Isthorwn=true;
				}
				if (!Pausescreen.Ismute) {
					if (GetComponent<AudioSource> ()) {
						GetComponent<AudioSource> ().Play ();
					}
				}
		}
		void Enablenow ()
		{
				Vector3 loc = UIcontrol.Mee.Targetposition;
				// The target is lowered by half a unit before the move.
				loc.y -= .5f;
				Bombobj.SetActive (true);
				// The two vertical tweens each take 0.25 s, with the second delayed until the
				// first ends. The net offset is zero, while the horizontal move spans the full 0.5
				// s.
				iTween.MoveBy (Bombobj, iTween.Hash ("y", lobHeight, "time", lobTime / 2, "islocal", true, "easeType", iTween.EaseType.easeOutQuad));
				iTween.MoveBy (Bombobj, iTween.Hash ("y", -lobHeight, "time", lobTime / 2, "delay", lobTime / 2, "islocal", true, "easeType", iTween.EaseType.easeInCubic));
				iTween.MoveTo (gameObject, iTween.Hash ("position", loc, "time", lobTime, "easeType", iTween.EaseType.linear));
				Invoke ("Blastnow", 1.05f);
		}

		void LateUpdate()
		{
			if(Player.Mee.Istimeout)
			{
				CancelInvoke();
				gameObject.SetActive(false);
				return;
			}
			
		}

		void OnTriggerEnter (Collider col)
		{

			// Only non-trigger colliders set off the visual explosion. The damage check below runs
			// on every trigger entry.
			if(!col.gameObject.GetComponent<Collider> ().isTrigger)
			{
			Bombobj.SetActive (false);
	
			Explosion.SetActive(true);
				if (Explosion.GetComponent<AudioSource> ()) {
					if (!Explosion.GetComponent<AudioSource> ().isPlaying) {
						if (!Pausescreen.Ismute) {
								Explosion.GetComponent<AudioSource> ().Play ();
							}
					}
				}
			}
			
			// The contact blast uses a 2-unit radius and deals full Damage, 1000 by default, to
			// each enemy head collider found.
			Collider[] Hitcollider = Physics.OverlapSphere (transform.position, 2);		
			foreach (Collider hited in Hitcollider) {	
				
			
				if(hited.transform.tag == "Enemyhead")
				{				
					hited.transform.root.SendMessageUpwards("Checkhealth", Damage, SendMessageOptions.DontRequireReceiver); 						
					
					if(hited.transform && hited	.transform.parent.parent.parent.parent.GetComponent<Rigidbody>())
					{
						hited.transform.parent.parent.parent.parent.GetComponent<Rigidbody>().AddForceAtPosition(4000*	hited.transform.up, hited.transform.position);										
					}
					Enablebombset.Mee.Isthorwn=false;
				}
				
			}	
		}

		void Blastnow ()
		{
				Bombobj.SetActive (false);

			
			Explosion.SetActive(true);
				if (Explosion.GetComponent<AudioSource> ()) {
						if (!Explosion.GetComponent<AudioSource> ().isPlaying) {
				if (!Pausescreen.Ismute) {
								Explosion.GetComponent<AudioSource> ().Play ();
							}
				}
			}
		
				// Raises the shared attack flag on MoveAI.
				if (!MoveAI.Isattacking) {
						MoveAI.Isattacking = true;
				}
				// The timed blast uses a smaller 1-unit radius. Each enemy head collider found
				// adds one to the saved bomb kill total, and the player takes Damage/30, about 33
				// with the default.
				Collider[] Hitcollider = Physics.OverlapSphere (transform.position, 1f);		
				foreach (Collider hited in Hitcollider) {	
				
			
						if (hited.transform.tag == "Enemyhead") {	
								hited.transform.root.SendMessageUpwards ("Checkhealth", Damage, SendMessageOptions.DontRequireReceiver); 						
								int bombkills=PlayerPrefs.GetInt(Upgradepage.Totalbombkills);
								bombkills++;
								PlayerPrefs.SetInt(Upgradepage.Totalbombkills,bombkills);
						}
						if (hited.transform.tag == "Player") {
								hited.gameObject.SendMessageUpwards ("Checkhealth", (Damage/30), SendMessageOptions.DontRequireReceiver);
						}
				}

				Invoke ("Disableit", .75f);
		}

		void Disableit ()
		{
			Bombpos=Bombobj.transform.localPosition;
			transform.localPosition=Initialpos;
			Explosion.SetActive(false);
				gameObject.SetActive (false);
		}
}
