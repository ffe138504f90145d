using UnityEngine;

public class rotateobject : MonoBehaviour {

	public float Xrot;
	public float Zrot;
	public float Yrot=5;
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	// Angles are degrees per frame, not per second, so spin speed follows frame rate.
	transform.Rotate(Xrot,Yrot,Zrot);
	}
}
