/*
 * Switches the child waypoints of this object on and off around the player so that only nearby
 * points on the allowed side stay visible. When the scene starts, every renderer one level below
 * each sibling is hidden, so the points show only by being active. Pressing Space, or any caller
 * of Checkwaypointsfunc, recomputes which points are active. The player position comes from
 * Player.Mee, and sniper mode comes from Leveltarget.Mee. Mee exposes the most recently awoken
 * instance.
 */
using UnityEngine;



public class Checkwaypoints : MonoBehaviour
{

	public static Checkwaypoints Mee;
	public int Playercount;
	Vector3 Playerpos;
	float distance;
		public float Rangetoactive = 25f;
		public string Positionvalue = "z";
	Vector3 Playerposition;
	Vector3 objectposition;
	Vector3 Dir;
	float Val;
	void Awake ()
	{
		Mee = this;	
	}

	// Use this for initialization
	void Start ()
	{

		Hideallrenders ();

	}

	/// <summary>
	/// Walks each child of the parent and then each of that child's children, so this object's own
	/// points are included. Only renderers two levels below the parent are disabled.
	/// </summary>
	void Hideallrenders ()
	{		
		foreach (Transform Child1 in transform.parent) {
			foreach (Transform Child in Child1.transform) {									
				
				if (Child.GetComponent<Renderer> ()) {	
					Child.GetComponent<Renderer> ().enabled = false;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( Input.GetKeyDown(KeyCode.Space) )
		{
			Checkwaypointsfunc();
		}
		
	}
	/// <summary>
	/// Does nothing in sniper mode, or when Positionvalue is neither "z" nor "x". Each child's
	/// distance uses its local position against the player's world position. Points named
	/// "Nearpoint" use a range 5 units shorter, which is 20 with the default of 25.
	/// </summary>
	public void Checkwaypointsfunc ()
	{	
		if (!Leveltarget.Mee.Issnipermode) 
		{

			if (Positionvalue == "z") {
				// With a nonzero Playercount, a point in range stays active only if it lies more
				// than 8 units behind the player on z. With the player at z 30, a point at z 21
				// gives 29 < 30 and is shown, while a point at z 22 is hidden.
				if (Playercount != 0) {
					
					Playerpos = Player.Mee.transform.position;
					foreach (Transform Child in transform) {
					
						distance = Vector3.Distance (Child.localPosition, Playerpos);
				
						if (Child.name != "Nearpoint") {
							if (distance > Rangetoactive) {
								Child.gameObject.SetActive (false);
							} else if (Child.localPosition.z + 8f < Playerpos.z) {
								Child.gameObject.SetActive (true);
							} else {
								Child.gameObject.SetActive (false);
							}
						}
						else 
						{
							if (distance > (Rangetoactive - 5f)) {
								Child.gameObject.SetActive (false);
							} else if (Child.localPosition.z + 8f < Playerpos.z) {
								Child.gameObject.SetActive (true);
							} else {
								Child.gameObject.SetActive (false);
							}
						}
						
					}
				
				} else {
				
					Playerpos = Player.Mee.transform.position;
				
					foreach (Transform Child in transform) {
					
						distance = Vector3.Distance (Child.localPosition, Playerpos);
				
						if (Child.name != "Nearpoint") {
							if (distance > Rangetoactive) {
								Child.gameObject.SetActive (false);
							} else if (Child.localPosition.z > (Playerpos.z + 8f)) {
								Child.gameObject.SetActive (true);
							} else {
								Child.gameObject.SetActive (false);
							}
						}
						else 
						{
							if (distance > (Rangetoactive - 5f)) {
								Child.gameObject.SetActive (false);
							} else if (Child.localPosition.z > (Playerpos.z + 8f)) {
								Child.gameObject.SetActive (true);
							} else {
								Child.gameObject.SetActive (false);
							}
						}						
												
					}
				}
			}else if (Positionvalue == "x") {
				if (Playercount != 0) {					
					
					Playerpos = Player.Mee.transform.position;
				
					foreach (Transform Child in transform) {
					
						distance = Vector3.Distance (Child.localPosition, Playerpos);
				
						if (Child.name != "Nearpoint") {
							if (distance > Rangetoactive) {
								Child.gameObject.SetActive (false);
							} else if (Child.localPosition.x + 8f < Playerpos.x) {
								Child.gameObject.SetActive (true);
							} else {
								Child.gameObject.SetActive (false);
							}
						}
						else 
						{
							if (distance > (Rangetoactive - 5f)) {
								Child.gameObject.SetActive (false);
							} else if (Child.localPosition.x + 8f < Playerpos.x) {
								Child.gameObject.SetActive (true);
							} else {
								Child.gameObject.SetActive (false);
							}
						}
						
					}
				
				} else {
				
					Playerpos = Player.Mee.transform.position;
				
					foreach (Transform Child in transform) {
					
						distance = Vector3.Distance (Child.localPosition, Playerpos);
				
						if (Child.name != "Nearpoint") {
							if (distance > Rangetoactive) {
								Child.gameObject.SetActive (false);
							} else if (Child.localPosition.x > (Playerpos.x + 8f)) {
								Child.gameObject.SetActive (true);
							} else {
								Child.gameObject.SetActive (false);
							}
						}
						else 
						{
							if (distance > (Rangetoactive - 5f)) {
								Child.gameObject.SetActive (false);
							} else if (Child.localPosition.x > (Playerpos.x + 8f)) {
								Child.gameObject.SetActive (true);
							} else {
								Child.gameObject.SetActive (false);
							}
						}						
					}
				}
			}			
		}		
	}
}
