/*
 * Drives a melee-kill camera. Each enable briefly slows time, plays its sound unless muted, and
 * shows one reused blood particle at a timed series of points. A static toggle makes enables
 * alternate between a jump between fixed points and a waypoint loop, while Update keeps the camera
 * aimed at Camtarget.
 */
using UnityEngine;
using System.Collections;

public class Melecam : MonoBehaviour {
	public GameObject Camtarget;
	public float Slowactinvaluemin = 0.75f;
	public float Slowactinvaluemax = 1.75f;
	public GameObject[] Points;
	public GameObject[] Waypoints;
	 Vector3 Velocity;
	int Count;
	/// <summary>
	/// Static, so the alternation carries across all instances; 0 means the next enable uses the
	/// fixed-point shot.
	/// </summary>
	static float randomnum = 0;
	bool Looknow = false;
	void OnEnable () {
		Time.timeScale = 1;
		this.GetComponent<Camera>().farClipPlane = 500;
		if (randomnum == 0) {
				// Integer Random.Range excludes its upper end, so this draws from all but the last
				// four Points, which Changepos uses; Waypoints index 5 or 6 starts the loop.
				transform.position = Points [UnityEngine.Random.Range (0, Points.Length - 4)].transform.position;
				Invoke ("Changepos", 1.75f);
				randomnum = 1;
				Looknow = false;

		} else {
			Looknow = true;
				transform.position = Waypoints[UnityEngine.Random.Range(5,7)].transform.position;
			randomnum = 0;
		}
		// Always 0, because the upper end is excluded, so the loop first heads to Waypoints[0].
		Count = UnityEngine.Random.Range (0, 1);
		StartCoroutine (Timechange ());
		if(Bloodparticleprefab && Bloodparticle == null){
			Bloodparticle = Instantiate(Bloodparticleprefab,Vector3.zero,Quaternion.identity) as GameObject;
			if(Bloodparticle.GetComponent<DestroyAfter>()){
				Bloodparticle.GetComponent<DestroyAfter>().destroyAfter = 0.3f;
			}
			Bloodparticle.SetActive(false);
		}
		if(timetoshow.Length > 0){
			i = 0;
			Invoke("Showbloodparticle",timetoshow[i]);
		}
		if(this.GetComponent<AudioSource>() && !Pausescreen.Ismute){
			this.GetComponent<AudioSource>().Play();
		}
	}
 void Update(){
	if (Looknow) {
			float distance = Vector3.Distance(transform.position, Waypoints[Count].transform.position);
			if (distance < 0.75f) {
				if (Count < Waypoints.Length - 1) {
					Count++;
				} else {
					Count = 0;
				}
			}
			transform.position = Vector3.MoveTowards (transform.position, Waypoints [Count].transform.position,  1.5f * Time.deltaTime); 
		}
		transform.LookAt (Camtarget.transform);
 }
	void Changepos(){
		transform.position = Points [UnityEngine.Random.Range (Points.Length - 4, Points.Length)].transform.position;
	}
	IEnumerator Timechange(){
		// WaitForSeconds runs on scaled time, so 0.5 s at scale 0.35 lasts about 1.4 real seconds.
		yield return new WaitForSeconds(UnityEngine.Random.Range (Slowactinvaluemin, Slowactinvaluemax));
		Time.timeScale = 0.35f;
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
	}
	IEnumerator Camshakes(){
		yield return new WaitForSeconds(0.25f);
		iTween.ShakeRotation(this.gameObject , iTween.Hash("y" ,2 , "time" , 0.25f));
		yield return new WaitForSeconds(1f);
		iTween.ShakeRotation(this.gameObject , iTween.Hash("y" ,5 , "time" , 0.25f));
		yield return new WaitForSeconds(1.25f);
		iTween.ShakeRotation(this.gameObject , iTween.Hash("y" ,4 , "time" , 0.25f));
	}
	void OnDisable(){
		// Restores normal speed if the camera is disabled during the slowdown.
		Time.timeScale = 1;
	}
	public GameObject[] Bloodpos;
	public float[] timetoshow;
	public GameObject Bloodparticleprefab;
	public  GameObject Bloodparticle;
	int i;
	void Showbloodparticle(){
		if(Bloodparticle){
			Bloodparticle.transform.localPosition = Bloodpos[i].transform.position;
			Bloodparticle.SetActive(true);
		}
		if(Bloodpos.Length > 1){
			if(i < Bloodpos.Length -1 ){
				i ++;
				// Each Bloodpos entry waits for its own timetoshow delay, so timetoshow needs at
				// least as many entries.
				Invoke("Showbloodparticle",timetoshow[i]);
			}
		}
	}
}
