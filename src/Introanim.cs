/*
 * Plays Animator clips one after another in a loop, each followed by its own delay.
 */
using UnityEngine;

public class Introanim : MonoBehaviour {
	public GameObject Playanim;
	public AnimationClip[] Clipname;
	public float[] Delay;
	int i;
	void Start(){
	
		if (Playanim != null && Clipname.Length>0)
						Playnow ();
	
	}
	void Playnow ()
	{
		print("Clipname"+Clipname[i].name);
				Playanim.GetComponent<Animator>().CrossFade(Clipname[i].name,.05f);
		// A delay of 0 or less ends the chain. Otherwise i wraps to 0 after the last clip.
		if (Delay [i] > 0) {
						Invoke ("Playnow", Delay [i]);
			if(i<Clipname.Length-1)
			i+=1;
			else
			i=0;
				} 
	
	}


}
