using UnityEngine;
using System.Collections;

/// <summary>
/// The enemy gun's muzzle flash, on the object above the gun's bulleteffect, which calls
/// Bulleteffect for each shot.
/// </summary>
public class PlayerShooting : MonoBehaviour {

	public GameObject Fireeffect;

	void Start()
	{
		Fireeffect.SetActive(false);
	}

	/// <summary>
	/// Shows the flash for 0.1 s; a shot while it shows keeps it up 0.1 s more.
	/// </summary>
	public void Bulleteffect()
	{
		Fireeffect.SetActive(true);
		CancelInvoke("Disableit");
		Invoke("Disableit",0.1f);
	}

	void Disableit()
	{
		Fireeffect.SetActive(false);
	}
}
