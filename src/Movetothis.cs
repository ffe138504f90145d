/*
 * Moves the player on mouse release. A camera ray picks a move marker, and AIMOVE sends the player
 * to a point one unit off it along z. When the FPS setup is active, a dock move runs first and the
 * move waits 0.9 s.
 */
using UnityEngine;

public class Movetothis : MonoBehaviour {
	public GameObject Destobj;
	public Camera Cam;
	Vector3 Pos;
	Vector3 Temppos;
	public LayerMask Ignorelayer;
	float distance;
	Ray ray;
	RaycastHit hit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Movetopos();
	}
	void Movetopos(){
		// The click is ignored while the player runs, throws or is dead, while reloading, docking,
		// swapping or paused, and in the other listed UI and camera states.
		if(Input.GetMouseButtonUp(0) && !Player.Mee.Isrunning && !Player.Mee.Isplayerdead && !UIcontrol.Mee.Isreloading 
		   && Camfollow.Mee.Diff != 10 && Camrotate.Diff != 10 && !UIcontrol.Mee.Isclicked
		   			&& !Player.Mee.Isthrow && !UIcontrol.Mee.Isdocking && !UIcontrol.Mee.Iscontrol  && !UIcontrol.Mee.Isswaping && Time.timeScale !=0){
			Movemethod();
		}
	}
	void Movemethod(){
			int tempIgnore = 0;
			// Mask of every layer except 11.
			tempIgnore = 1 << 11;
			tempIgnore = ~tempIgnore;
			ray = Cam.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, tempIgnore)){
				if(hit.transform.tag == "CanmoveLeft" || hit.transform.tag == "CanmoveRight"){
					Pos = hit.transform.position;
					Player.Mee.Movestring = "" + hit.transform.tag;
					
					distance = Vector3.Distance(Player.Mee.transform.position,Pos);
					if(!Player.Mee.Fpssetup.activeSelf){// normal mode
						Moveit();
						UIcontrol.Mee.Iscontrol = true;
					}else{	//docked mode
						UIcontrol.Mee.Iscontrol = true;
						Player.Mee.Dockmove();
						Invoke("Moveit",0.9f);
					}
					Player.Mee.Checkbombs(false);
					Player.Mee.Checkknifes(false);
				}
			}
	}
	void Moveit(){
		// Playercount 1 aims one unit beyond the marker on z, and 0 aims one unit before it: a
		// marker at z 20 gives 21 or 19.
		if(Checkwaypoints.Mee && Checkwaypoints.Mee.Playercount == 1){
			AIMOVE.Mee.Movetopos(new Vector3(Pos.x,Pos.y,Pos.z + 1));
		}
		if(Checkwaypoints.Mee && Checkwaypoints.Mee.Playercount == 0){
			AIMOVE.Mee.Movetopos(new Vector3(Pos.x,Pos.y,Pos.z - 1));
		}
	}
}
