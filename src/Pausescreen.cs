/*
 * Shows a pause panel whenever this object is enabled. Time is frozen, children are snapped
 * transparent, and the panel pieces fade to full alpha over two seconds. The sound label and
 * stored preference are then set from the static Ismute flag. Because time scale is zero, every
 * tween passes ignoretimescale. Disabling hides the children again and restores time.
 */
using UnityEngine;
public class Pausescreen : MonoBehaviour {
	/// <summary>
	/// Static, so one value is shared by every instance; it is read on each enable.
	/// </summary>
	public static bool Ismute;
	public GameObject Blackbg;
	public GameObject Pausebg;
	public GameObject Resume;
	public GameObject Sound;
	public GameObject Home; 	
	public GameObject Rolloverobj1;
	public GameObject Rolloverobj2;
	void  OnEnable (){
		Pauseup ();
		// Stops scaled time, so only tweens that ignore time scale can still move.
		Time.timeScale = 0; 
		// True shows SOUND  ON and stores 0 under the Upgradepage.Issoundmute key; false shows
		// SOUND  OFF and stores 1.
		if(Ismute){
			Sound.GetComponent<TextMesh> ().text="SOUND  ON";
			PlayerPrefs.SetInt(Upgradepage.Issoundmute, 0); 
		}else{
			Sound.GetComponent<TextMesh> ().text="SOUND  OFF";
			PlayerPrefs.SetInt(Upgradepage.Issoundmute, 1);
			
		}
	}
	void  OnDisable (){
		foreach (Transform child in transform) {
			
			iTween.ColorTo(child.gameObject, iTween.Hash("a", 0, "time", .01f,"ignoretimescale",true));
			
		} 
		
		// Undoes the zero time scale set in OnEnable.
		Time.timeScale = 1;
	}
	void  Pauseup(){
		foreach (Transform child in transform) {
			
			iTween.FadeTo(child.gameObject,iTween.Hash("a", 0,"time", .01f,"ignoretimescale",true));
			
		} 
		iTween.MoveTo(Rolloverobj1.gameObject, iTween.Hash("y", 20 ,"time",0.01f,"islocal", true,"ignoretimescale",true)); 
		iTween.MoveTo(Rolloverobj2.gameObject, iTween.Hash("y", 20 ,"time",0.01f,"islocal", true,"ignoretimescale",true)); 
		iTween.MoveTo(gameObject, iTween.Hash("y",0 , "time",.01f,"ignoretimescale",true));
		iTween.ColorTo(Blackbg, iTween.Hash("a",1,"time", 2,"delay",0,"easetype", "Linear","ignoretimescale",true));
		iTween.ColorTo(Pausebg, iTween.Hash("a",1,"time", 2,"delay",0,"easetype", "Linear","ignoretimescale",true));
		iTween.ColorTo(  Resume, iTween.Hash("a",1,"time", 2,"delay",0,"easetype", "Linear","ignoretimescale",true));
		iTween.ColorTo(  Sound, iTween.Hash("a",1,"time", 2,"delay",0,"easetype", "Linear","ignoretimescale",true));
		iTween.ColorTo(  Home, iTween.Hash("a",1,"time", 2,"delay",0,"easetype", "Linear","ignoretimescale",true));
		iTween.ColorTo(  Rolloverobj1, iTween.Hash("a",1,"time", 2,"delay",0,"easetype", "Linear","ignoretimescale",true));
		iTween.ColorTo(  Rolloverobj2, iTween.Hash("a",1,"time", 2,"delay",0,"easetype", "Linear","ignoretimescale",true));
	}
}
