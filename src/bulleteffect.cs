/*
 * Fires bursts of pooled bullets from a shooter's muzzle while that muzzle object is enabled.
 * `Awake` finds the AI scripts on the root object. `OnEnable` picks a firing schedule, unless the
 * player is dead, the timer has stopped, or a hostage AI is active. Each burst queues six
 * `Shootnow` calls and six `Effect` calls between 0.15 s and 0.8 s, plus shot and bounce sounds.
 * `Shootnow` fans each shot out by an angle that changes from shot to shot. Disabling the object
 * cancels every pending invoke, which stops the loop.
 */
using UnityEngine;
using System.Collections;

public class bulleteffect : MonoBehaviour
{

		public GameObject[] Bulletobjs;
		public AudioClip[] Bulletbouncesouds;
		private HostageAI2 Roothostageai;
		private MoveAI Rootmoveai;
		/// <summary>
		/// Index of the next pool slot. It cycles 1, 2, 3, 4, 0, so `Bulletobjs` needs at least
		/// five entries.
		/// </summary>
		int i;
		/// <summary>
		/// Angle offset in degrees for the next shot. It climbs by 0.15 per shot and then wraps to
		/// a negative value.
		/// </summary>
		float Divertvalue;

		void Awake ()
		{
				if (transform.root.GetComponent<HostageAI2> ()) {
						Roothostageai = transform.root.GetComponent<HostageAI2> ();
				}
				if (transform.root.GetComponent<MoveAI> ()) {
						Rootmoveai = transform.root.GetComponent<MoveAI> ();
				}
		}

		void OnEnable ()
		{
				if ((Player.Mee && Player.Mee.Isplayerdead)||  (Leveltarget.Mee && Leveltarget.Mee.Stoptimer))
						return;
				if (Roothostageai && Roothostageai.Activenow) {
						return;
				}
				// When `Alwaysfire` is set, a burst starts now and schedules itself again 3 s
				// later. Otherwise `InvokeRepeating` fires `Shootbulletfour` now and every 3 s
				// after that. Either way, `OnDisable` stops the loop.
				if (Rootmoveai && Rootmoveai.Alwaysfire) {
						Shootbulletsthree ();
				} else {
						InvokeRepeating ("Shootbulletfour", 0, 3);
				}
				if (Pausescreen.Ismute && GetComponent<AudioSource> ())
						GetComponent<AudioSource> ().mute = true;
				if (GetComponent<AudioSource> ()) {
						// Sniper mode gives the gunfire a wider falloff range: 30–35 instead of
						// 25–30.
						if (Leveltarget.Mee.Issnipermode) {
								GetComponent<AudioSource> ().maxDistance = 35;
								GetComponent<AudioSource> ().minDistance = 30;
						} else {
								GetComponent<AudioSource> ().maxDistance = 30;
								GetComponent<AudioSource> ().minDistance = 25;
						}
				}
		}

		void Update ()
		{
	
		}

		void Shootbulletsthree ()
		{
				Invoke ("Shootnow", 0.15f);
				Invoke ("Shootnow", 0.25f);
				Invoke ("Shootnow", 0.35f);
				Invoke ("Shootnow", 0.50f);
				Invoke ("Shootnow", 0.65f);
				Invoke ("Shootnow", 0.8f);
				Invoke ("Effect", 0.15f);
				Invoke ("Effect", 0.25f);
				Invoke ("Effect", 0.35f);
				Invoke ("Effect", 0.50f);
				Invoke ("Effect", 0.65f);
				Invoke ("Effect", 0.8f);
				Invoke ("Shootbulletsthree", 3);
				if (transform.root.GetComponent<AudioSource> ()) {
						// This path only runs when `Rootmoveai` is set, so its shot sound can be
						// read directly.
						transform.root.GetComponent<AudioSource> ().clip = Rootmoveai.Shootsound;
						transform.root.GetComponent<AudioSource> ().Play ();
				}
				Invoke ("Playbouncesound", 0.25f);
				Invoke ("Playbouncesound", 0.65f);
		}

		void Shootbulletfour ()
		{
				if (Rootmoveai && transform.root.GetComponent<AudioSource> ()) {
						transform.root.GetComponent<AudioSource> ().clip = Rootmoveai.Shootsound;
						transform.root.GetComponent<AudioSource> ().Play ();
				}
				Invoke ("Shootnow", 0.15f);
				Invoke ("Shootnow", 0.25f);
				Invoke ("Shootnow", 0.35f);
				Invoke ("Shootnow", 0.50f);
				Invoke ("Shootnow", 0.65f);
				Invoke ("Shootnow", 0.8f);
				Invoke ("Effect", 0.15f);
				Invoke ("Effect", 0.25f);
				Invoke ("Effect", 0.35f);
				Invoke ("Effect", 0.50f);
				Invoke ("Effect", 0.65f);
				Invoke ("Effect", 0.8f);
				Invoke ("Playbouncesound", 0.25f);
				Invoke ("Playbouncesound", 0.50f);
		}

		void Playbouncesound ()
		{
				GetComponent<AudioSource> ().clip = Bulletbouncesouds [Random.Range (0, Bulletbouncesouds.Length)];
				if (!GetComponent<AudioSource> ().isPlaying) {
						GetComponent<AudioSource> ().Play ();
				}
		}

		void Effect ()
		{
				// The parent object must carry a `PlayerShooting` component.
				transform.parent.GetComponent<PlayerShooting> ().Bulleteffect ();
		}

		void Shootnow ()
		{
				if (i < 4) {
						i++;
				} else {
						i = 0;
				}
				// Outside FPS view the offset sweeps 0.15, 0.30, 0.45, 0.60, then wraps to -0.55.
				// In FPS view it sweeps 0.15, 0.30, 0.45, then wraps to -0.30.
				if (!Player.Mee.Fpssetup.activeSelf) {
						if (Divertvalue < 0.55f) {
								Divertvalue += 0.15f;
						} else {
								Divertvalue = -0.55f;
						}
				} else {
						if (Divertvalue < 0.35f) {
								Divertvalue += 0.15f;
						} else {
								Divertvalue = -0.30f;
						}
				}
				// A slot whose bullet is still active is skipped, so that shot is dropped rather
				// than reused.
				if (!Bulletobjs [i].activeSelf) {
						// The bullet is unparented so it moves on its own. Its velocity is
						// cleared, and it is placed at this muzzle's position and rotation.
						Bulletobjs [i].transform.parent = null;
						Bulletobjs [i].GetComponent<Rigidbody> ().velocity = Vector3.zero;
						Bulletobjs [i].transform.eulerAngles = Vector3.zero;
						Bulletobjs [i].transform.position = transform.position;	
						Bulletobjs [i].transform.eulerAngles = transform.eulerAngles;
						Bulletobjs [i].SetActive (true);
						Vector3 tempDir = transform.TransformDirection (Vector3.forward);
						tempDir.x += Divertvalue;
						Vector3 temp = Bulletobjs [i].transform.eulerAngles;
						// Yaw gets the offset added and pitch has it subtracted, which fans the
						// burst out diagonally.
						temp.y += Divertvalue;
						temp.x -= Divertvalue;
						Bulletobjs [i].transform.eulerAngles = temp;
				}
		}

		void OnDisable ()
		{
				CancelInvoke ();
		}

		IEnumerator Disableit (GameObject obj, float sec)
		{
				yield return new WaitForSeconds (sec);
				obj.SetActive (false);
		}
}
