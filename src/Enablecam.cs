/*
 * Ends the level when an "Enemy"-tagged object reaches this trigger. The enemy's root is hidden, a
 * cutscene camera and the weapon cameras are swapped, controls are disabled, and the fail screen
 * appears 4 s later. A vehicle set with Frontwheel is held stopped until that moment.
 */
using UnityEngine;

public class Enablecam : MonoBehaviour
{
    public GameObject Frontwheel;
    public GameObject Camerobj;
    void Start()
    {
		if(Frontwheel)
		{
			Vehicle.Isstop=true;
		}
		
			if (Camerobj) {
					if (Camerobj.activeSelf) {
							Camerobj.SetActive (false);
					}
			}
    }

    void OnTriggerEnter(Collider col)
    {
			if(col.gameObject.tag=="Enemy"&&Camerobj)
			{
				col.transform.root.gameObject.SetActive(false);
				Camerobj.SetActive(true);
				UIcontrol.Mee.Disablecontrols();
				UIcontrol.Mee.Crosshairimage.SetActive(false);
				Invoke("Makelevelfail",4f);
				if(Frontwheel)
				{
					Vehicle.Isstop=false;
				}
				// Disabling the collider makes the fail sequence run only once.
				GetComponent<Collider>().enabled=false;
				if(Player.Mee)
				{					
					Player.Mee.Fpssetup.transform.FindChild("Weapon Camera").gameObject.SetActive(false);
					Player.Mee.Fpssetup.transform.FindChild("Weapon Camera").FindChild("Cameraweapon").gameObject.SetActive(false);
				}
			}
    }
	void Makelevelfail()
	{
		if (UIcontrol.Mee) {
			UIcontrol.Mee.Showlevelfail ();
		}
	}
   
}
