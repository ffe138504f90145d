/*
 * Each frame moves the target transform to where the mouse ray first hits within 100 units, and on
 * a left click spawns a bomb whose Bomb component is aimed at that point.
 */
using UnityEngine;

public class AccurateLob : MonoBehaviour {

	public Transform target;
	public GameObject bomb;

	// Update is called once per frame
	void Update () 
	{
		RaycastHit hit = new RaycastHit();
		Ray mRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(mRay.origin, mRay.direction, out hit, 100))
		{
			target.position = hit.point;
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			GameObject obj = Instantiate(bomb) as GameObject;
			Bomb bombScript = obj.GetComponent<Bomb>();
			bombScript.targetPosition = target.position;
		}
	}
}
