/*
 * Shows an animated Loading text and, 3 s after Start, loads the scene named in the static
 * Levelname. Awake resets the time scale to 1 so that the scaled-time Invoke can fire.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	void Awake(){
		Time.timeScale = 1;
	}
	public static string Levelname;
	public TextMesh Loadingtext;
	void Start() {
		StartCoroutine(Texts());
		Invoke ("Navigatetolevel", 3f);
	}

	void Navigatetolevel(){
		Application.LoadLevel(Levelname);
	}


	private IEnumerator Texts() {
		Loadingtext.text = "Loading.";
		yield return new WaitForSeconds(0.15f);
		Loadingtext.text = "Loading..";
		yield return new WaitForSeconds(0.15f);
		Loadingtext.text = "Loading...";
		yield return new WaitForSeconds(0.15f);
		Loadingtext.text = "Loading.";
		yield return new WaitForSeconds(0.15f);
		Loadingtext.text = "Loading..";
		yield return new WaitForSeconds(0.15f);
		Loadingtext.text = "Loading...";
		yield return new WaitForSeconds(0.15f);
		// Each cycle lasts 0.9 s and then starts itself again.
		StartCoroutine(Texts());
	}
}
