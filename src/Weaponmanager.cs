using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the player's guns by number: assault guns 1 to 6 and sniper guns 7 to 12, the numbers
/// Upgradepage.Selectedassaultgun and Selectedsnipergun give them. Only the gun numbered
/// Changedweaponnumber is active, so the Gunfire and Zoom messages UIcontrol sends to it arrive.
/// </summary>
public class Weaponmanager : MonoBehaviour {

	public GameObject[] Weapons;
	public static int Changedweaponnumber;
	public static Weaponmanager Mee;
	int Activeweapon=-1;

	void Awake()
	{
		Mee=this;
	}

	void Update()
	{
		// UIcontrol sets Changedweaponnumber in its Start and on the arrow keys without calling
		// Changeweapon, so the active gun follows the number here from the first frame on.
		if(Activeweapon!=Changedweaponnumber)
		{
			Changeweapon(Changedweaponnumber);
		}
	}

	/// <summary>
	/// Activates gun Number and deactivates every other one.
	/// </summary>
	public void Changeweapon(int Number)
	{
		Activeweapon=Number;
		for(int i=0;i<Weapons.Length;i++)
		{
			if(i==Number)
			{
				Weapons[i].SetActive(true);
			}
			else
			{
				Weapons[i].SetActive(false);
			}
		}
	}
}
