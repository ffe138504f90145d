/*
 * On wake, picks one wheel set at random, marks its Vehicle for checking and shows its flag. Every
 * other set is cleared and its flag hidden. Flags must have at least as many entries as
 * Mainwheels.
 */
using UnityEngine;

public class Enemyvan : MonoBehaviour {
	public GameObject[] Mainwheels;
	public GameObject[] Flags;
	// Use this for initialization
	void Awake () {
		int Settoactivate;
		// Integer Random.Range excludes the upper bound.
		Settoactivate=Random.Range(0,Mainwheels.Length);
		print("Number "+Settoactivate);
		for(int I=0;I<Mainwheels.Length;I++)
		{
			if(I==Settoactivate)
			{
				if(Mainwheels[I].GetComponent<Vehicle>())
				{
					Mainwheels[I].GetComponent<Vehicle>().Checkforthis=true;
					Flags[I].SetActive(true);
				}
			}
			else
			{
				Mainwheels[I].GetComponent<Vehicle>().Checkforthis=false;
				Flags[I].SetActive(false);
			}
		}
	}
}
