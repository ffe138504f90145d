/*
 * Plays the bundled Movie.mp4 full screen, with hidden controls and aspect fill, as soon as the
 * object starts.
 */
using UnityEngine;
using System.Collections;

public class Playmovieclip : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (Playmovieclipfunc ());

	}

	IEnumerator Playmovieclipfunc(){
		Handheld.PlayFullScreenMovie ("Movie.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
		yield return new WaitForEndOfFrame ();
	}
}
