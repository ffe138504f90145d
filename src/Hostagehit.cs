/*
 * Handles a hostage being killed. On the first Death call it plays the death clip and, if the UI
 * exists, switches to its own camera, shows blood, hides the player's view and controls, and fails
 * the level after three seconds.
 */
using UnityEngine;

public class Hostagehit : MonoBehaviour {
	private Animator Hostageanim;
	public GameObject Cameraobj;
	public GameObject Bloodparticleprefab;
	public GameObject Bloodpar;
	private float Health=20;

	void Start () {
		// Detaches this object from its parent.
		transform.parent=null;
		Hostageanim=GetComponent<Animator>();
		if(Cameraobj && Cameraobj.activeSelf)
  {
			Cameraobj.SetActive(false);
		}
		if(Bloodparticleprefab)
  {
			// One blood instance is made up front and is only moved and shown on death.
			Bloodpar=Instantiate(Bloodparticleprefab, Vector3.zero, Quaternion.identity) as GameObject;
			Bloodpar.SetActive(false);
		}
	}

	public void Death()
	{
		// Death sets Health to 0, so later calls do nothing.
		if(Health>0)
  {
			Health=0;
			Hostageanim.CrossFade("Hostage_Death", 0.15f);
			if(UIcontrol.Mee)
   {
				Cameraobj.SetActive(true);
				if(Bloodpar)
    {
					Vector3 Temppos=transform.position;
					Temppos.y=Temppos.y+0.5f;
					Bloodpar.transform.position=Temppos;
					Bloodpar.SetActive(true);
				}
				Player.Mee.Maincam.SetActive(false);
				UIcontrol.Mee.Disablecontrols();
				UIcontrol.Mee.Crosshairimage.SetActive(false);
				if(Player.Mee)
    {
					Player.Mee.Fpssetup.transform.FindChild("Weapon Camera").gameObject.SetActive(false);
					Player.Mee.Fpssetup.transform.FindChild("Weapon Camera").FindChild("Cameraweapon").gameObject.SetActive(false);
				}
				Invoke("Makelevelfail", 3);
			}
		}
	}

	private void Makelevelfail()
	{
		UIcontrol.Mee.Showlevelfail();
	}
}
