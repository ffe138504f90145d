/*
 * A coroutine, started with StartCoroutine, waits timetochange seconds, then activates only
 * Holdingweapons[Number2] and Spareweapons[Number] and deactivates the rest. Spareweapons is read
 * at each holding index, so it must be at least as long as Holdingweapons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Changeweapon : MonoBehaviour
{
    public GameObject[] Holdingweapons;
	public GameObject[] Spareweapons;
	public static Changeweapon Mee;
	void Awake()
	{
		Mee=this;
	}
	public IEnumerator Changeweaponnow(int Number,int Number2,float timetochange)
	{
		yield return new WaitForSeconds(timetochange);
		for(int i=0;i<Holdingweapons.Length;i++)
		{
			if(i==Number2)
			{
				Holdingweapons[i].SetActive(true);
			}
			else
			{
				Holdingweapons[i].SetActive(false);
			}
			if(i==Number)
			{
				Spareweapons[i].SetActive(true);
			}
			else
			{
				Spareweapons[i].SetActive(false);
			}
		}
	}
}
