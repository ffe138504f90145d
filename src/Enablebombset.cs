/*
 * Hands out one inactive bomb or knife object after a delay. The shared count latch lets at most
 * one item be enabled across both lists until it resets 0.5 s later. Calls within that window do
 * nothing.
 */
using UnityEngine;
using System.Collections;

public class Enablebombset : MonoBehaviour
{
	public GameObject[] Bombs;
	public GameObject[] Knifes;
	public int count;
	public static Enablebombset Mee;
	public bool Isthorwn;
	public Vector3 Towardsposition;
	void Start ()
	{
			Mee = this;	
	}

	public IEnumerator Enablebombnow (float sec)
	{
			yield return new WaitForSeconds (sec);
			for (int i=0; i < Bombs.Length; i++) {
					// Without the latch, every inactive bomb would activate in a single pass.
					if (!Bombs [i].activeSelf && count == 0) {
							Bombs [i].SetActive (true);
							count = 1;
					}
			}
			Invoke("Makecountreset",.5f);
	}

	public IEnumerator Enableknifenow (float sec)
	{
			yield return new WaitForSeconds (sec);
			for (int i=0; i < Knifes.Length; i++) {
					if (!Knifes [i].activeSelf && count == 0) {
							Knifes [i].SetActive (true);
							count = 1;
					}
			}
			Invoke("Makecountreset",.5f);
	}

	void Makecountreset ()
	{
			count = 0;
	}

}
