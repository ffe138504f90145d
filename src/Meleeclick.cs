/*
 * Spins a melee timing dial 6 degrees per frame until a RightControl press comes while Hitcount is
 * 1. A hit stops the spin, adds a bonus and counts a silent kill in PlayerPrefs. LeftControl
 * restarts the spin.
 */
using UnityEngine;

public class Meleeclick : MonoBehaviour {
	float Rotationvalue = 30;
	public float Minvalue = 20;
	public float Maxvalue;
	public bool Ismeleenow;
	RaycastHit hit;
	Ray ray;
	public static bool Returnrotation = false;
	public int Hitcount;
	public GameObject[] Allyellows;
	/// <summary>
	/// Static, so the lit yellow zone carries over between enables; it caps at 3.
	/// </summary>
	public static int Clickcount;
	void Awake(){
	}
	void OnEnable(){
		Ismeleenow =false;
		transform.Rotate (0,0,0);
		Setyellows (Clickcount);
	}
	public void Checkstatus(){
		if(Hitcount == 1){
			// Below 3 the bonus is Meleecountselected * 100, for example 200 for type 2. At 3 the
			// melee type falls back to 1 and the bonus is 100.
			if(Clickcount < 3){
					Clickcount ++;
					Setyellows(Clickcount);
					UIcontrol.Extrabonus += Meleepage.Meleecountselected * 100; 
			}else{
				Meleepage.Meleecountselected = 1;
				if(UIcontrol.Mee){
					UIcontrol.Mee.Meleetypeattack = Meleepage.Meleecountselected;
				}
				UIcontrol.Mee.InitialMeleetypeattack = Meleepage.Meleecountselected;
				Clickcount = 3;
				Setyellows(Clickcount);
				UIcontrol.Extrabonus += 100; 
			}
			Ismeleenow = true;
			int silentkills = PlayerPrefs.GetInt(Upgradepage.Totalsilentkills);
			silentkills ++;
			PlayerPrefs.SetInt(Upgradepage.Totalsilentkills, silentkills);
		}
	}

	void LateUpdate(){
			if(!Ismeleenow){
				transform.Rotate (0,0,-6);
			}
		if(Input.GetKeyDown(KeyCode.RightControl)){
			Checkstatus();
		}
		if(Input.GetKeyDown(KeyCode.LeftControl)){
			Ismeleenow = false;
		}
	}

	void Setyellows(int Num){
		for (int i = 0; i<Allyellows.Length; i ++) {
			if(i == Num){
				Allyellows[i].SetActive(true);
			}else{
				Allyellows[i].SetActive(false);
			}
		}
	}
}
