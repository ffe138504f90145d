/*
 * Keeps this enemy at Enemypos every frame, forwards stop requests to the helicopter's Helimove,
 * and on disable sends the helicopter to its final point.
 */
using UnityEngine;

public class Helienemy : MonoBehaviour {

	
	public GameObject Enemypos,Helicopterobject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			transform.position = Enemypos.transform.position;
	}
	
	public void Stophelicoptermove()
	{
		if(Helicopterobject.GetComponent<Helimove>())
			Helicopterobject.GetComponent<Helimove>().Stopmove();
	}
	
	void OnDisable()
	{
		if(Helicopterobject)
		if(Helicopterobject.GetComponent<Helimove>())
			Helicopterobject.GetComponent<Helimove>().Finalpointtoreach();
	}
}
