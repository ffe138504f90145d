/*
 * Singleton alert that shows one randomly chosen pack each time it opens and resets the static
 * visit counters.
 */
using UnityEngine;

public class InappAlert : MonoBehaviour
{
	public TextMesh[] Pricevalues;
	public static InappAlert Instance = null;
	public static int upgradeVisits = 0,levelFailVisits=0;
	public GameObject[] packs;
	void Awake ()
	{
				Instance = this;
				for (int i=0; i<Pricevalues.Length; i++) {
				}
			Hide();
		}
		public void Show ()
	{
				gameObject.SetActive (true);
		foreach(GameObject go in packs)
			go.SetActive(false);
		// The integer Random.Range leaves out its upper bound, so any pack can be picked; packs
		// must not be empty.
		packs[Random.Range(0,packs.Length)].SetActive(true);
		upgradeVisits = 0;
		levelFailVisits = 0;
		
	}

		public void Hide ()
	{
				gameObject.SetActive (false);
		}


		public void Close ()
		{

				Invoke ("Hide", .5f);
		}

	

}
