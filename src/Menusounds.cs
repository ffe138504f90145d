/*
 * Plays the menu and level selection music and the button sounds by fading AudioSource objects
 * with iTween volume tweens. Start plays the level selection cue when Upgradepage.Isfromlevel is
 * set and the menu intro otherwise. Mee is set in Awake and exposes this instance statically for
 * calls such as Playbuttonsound and Stopall.
 */
using UnityEngine;

public class Menusounds : MonoBehaviour {

	public GameObject Menubg;
	public GameObject Menuintro;
	public GameObject Menuintro2;
	public GameObject Flagsound;


	public GameObject Levelselbg;
	public GameObject Levelpopupopen;

	public GameObject Buttonsound;


	public AudioClip[] Clips;
	public static Menusounds Mee;

	void Awake () {
		Mee = this; 
	}

	// Use this for initialization
	void Start () {
		if (Upgradepage.Isfromlevel) {
			Levelselectionsound ();
		} else {
			Menu1 ();
		}
	}
	public void Menu1(){
		// A near-instant drop to volume 0 and then a 1 s rise to 1 fades the background in from
		// silence.
		iTween.AudioTo(Menubg, iTween.Hash("volume", 0,"time",0.01));
		iTween.AudioTo(Menubg, iTween.Hash("volume",1,"time",1));

		iTween.AudioTo(Menuintro, iTween.Hash("volume",0,"time",0.01));
		iTween.AudioTo(Menuintro, iTween.Hash("volume",1,"time",0.1));

		// The intro fades in over 0.1 s and fades out from 2 s to 2.1 s. Menuintro2 starts at 2.25
		// s, once the intro is silent.
		iTween.AudioTo(Menuintro, iTween.Hash("volume",0,"time",0.1,"delay",2));

		iTween.AudioTo(Flagsound, iTween.Hash("volume",0,"time",0.1,"delay",0));
		iTween.AudioTo(Flagsound, iTween.Hash("volume",1,"time",0.1,"delay",2));


		Menubg.GetComponent<AudioSource>().Play();
		Menuintro.GetComponent<AudioSource>().Play();
		Flagsound.GetComponent<AudioSource>().Play();
		Menuintro2.GetComponent<AudioSource>().PlayDelayed(2.25f);
	}
	public void Menu2(){
		iTween.AudioTo(Menubg, iTween.Hash("volume", 0,"time",0.01));
		// Every source starts playing at once but stays silent until its delayed fade: the
		// background from 2 s, the second intro and the flag from 2.75 s.
		iTween.AudioTo(Menubg, iTween.Hash("volume", 1,"time",1,"delay",2));

		iTween.AudioTo(Menuintro2, iTween.Hash("volume",0,"time",0.01));
		iTween.AudioTo(Menuintro2, iTween.Hash("volume",1,"time",1,"delay",2.75));

		iTween.AudioTo(Flagsound, iTween.Hash("volume",0,"time",0.01));
		iTween.AudioTo(Flagsound, iTween.Hash("volume",1,"time",1,"delay",2.75));

		Menubg.GetComponent<AudioSource>().Play();
		Flagsound.GetComponent<AudioSource>().Play();
		Menuintro2.GetComponent<AudioSource>().Play();
	}

	public void Levelselectionsound(){
		iTween.AudioTo(Levelselbg, iTween.Hash("volume", 0,"time",0.01,"delay",2));
		iTween.AudioTo(Levelselbg, iTween.Hash("volume", 1,"time",0.15,"delay",2));

		iTween.AudioTo(Levelpopupopen, iTween.Hash("volume", 0,"time",0.01,"delay",2.5));
		iTween.AudioTo(Levelpopupopen, iTween.Hash("volume", 1,"time",0.15,"delay",2.5));

		// Only the background is started here. Levelpopupopen gets fades but is not played.
		Levelselbg.GetComponent<AudioSource> ().PlayDelayed (2.5f);
	}
	public void Stopall(float delay){

		// Fades four sources to 0 over 0.15 s after the delay, without stopping playback.
		iTween.AudioTo(Menubg, iTween.Hash("volume",0,"time",0.15,"delay",delay));
		iTween.AudioTo(Menuintro2, iTween.Hash("volume",0,"time",0.15,"delay",delay));
		iTween.AudioTo(Flagsound, iTween.Hash("volume",0,"time",0.15,"delay",delay));
		iTween.AudioTo(Levelselbg, iTween.Hash("volume",0,"time",0.15,"delay",delay));

	}

	public void Playbuttonsound(int Clipnumber){

		// Clipnumber must be a valid index into Clips.
		Buttonsound.GetComponent<AudioSource> ().clip = Clips [Clipnumber];
		Buttonsound.GetComponent<AudioSource> ().Play ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
