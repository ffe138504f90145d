using UnityEngine;

/// <summary>
/// The upgrade screen's panel of what the player holds: the saved counts of knives, bombs and
/// medikits, and the two boxes and backgrounds the other pages switch with the screen.
/// </summary>
public class Currentupgradespage : MonoBehaviour {

	public GameObject Currentupgradesset;
	public GameObject Kitsset;
	public GameObject Box1;
	public GameObject Box2;
	public Sprite[] Bgs;
	public TextMesh Knifecount;
	public TextMesh Bombcount;
	public TextMesh Medikitcount;
	/// <summary>
	/// Where the player last acted, as the pages set it: "Menu" or "Upgrade".
	/// </summary>
	public string Isinupgrade = "Menu";
	public static Currentupgradespage Mee;

	void Awake ()
	{
		Mee = this;
	}

	void Start ()
	{
		// The upgrade screen starts hidden, and this panel with it.
		Hidecurrentupgrades ();
		Box1.SetActive (false);
		Box2.SetActive (false);
	}

	/// <summary>
	/// Opens the panel and closes the gun, melee, armor and equipment tabs.
	/// </summary>
	public void Showcurrentupgrades ()
	{
		Upgradepage.Mee.Sniperupgradedown ();
		Upgradepage.Mee.Assaultdown ();
		Upgradepage.Mee.Meleesetdown ();
		Armorpage.Mee.Armordown ();
		Equipmentpage.Mee.Equipdown ();
		// Comes in after the tabs' 0.3 s moves away.
		iTween.MoveTo (Currentupgradesset, iTween.Hash ("y", 0, "time", 0.01, "delay", 0.3));
		ShowKits ();
	}

	public void Hidecurrentupgrades ()
	{
		iTween.MoveTo (Currentupgradesset, iTween.Hash ("y", -10, "time", 0.01));
		Kitsset.SetActive (false);
	}

	public void ShowKits ()
	{
		Kitsset.SetActive (true);
		SetAvailKitValues ();
	}

	public void SetAvailKitValues ()
	{
		Knifecount.text = "" + PlayerPrefs.GetInt (Upgradepage.Knifesavailable);
		Bombcount.text = "" + PlayerPrefs.GetInt (Upgradepage.Bombsavailable);
		Medikitcount.text = "" + PlayerPrefs.GetInt (Upgradepage.Medikitavailable);
	}
}
