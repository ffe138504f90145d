using UnityEngine;

public class Cardrifting : MonoBehaviour {


	public GameObject[] Movepoints;
	public float Timetodrift=5;

	void Start()
	{
	}

	// Update is called once per frame
	void Update () {

	}
	void Makecardrift()
	{
	}
}
