/*
 * Drives an armor shop page in a Unity menu. It shows one armor at a time, lets the player step
 * through the list, and buys or equips the shown armor. Taps come in through a raycast from this
 * object's camera. `Checkarmor` shows the current slot: its sprite, lock state, and buy label. The
 * label doubles as state: "Equip" means the armor is unlocked, and any other text is its price.
 * Unlock flags and cash are kept in `PlayerPrefs`, under keys taken from `Upgradepage`.
 */
using UnityEngine;
using System.Collections;

public class Armorpage : MonoBehaviour {

	public GameObject Armorset;
	public GameObject Armorbuy;
	public GameObject Armordetails;
	public GameObject Armorimage;
	public GameObject Armorselectedbyuser;
	public GameObject buyCashImg;
	public GameObject[] Totalarmors;
	public Sprite[] Availablearmors;
	public TextMesh Buytext;
	public TextMesh Nameofarmorobj;
	public TextMesh Assigndetail1;
	public TextMesh Assigndetail2;
	public TextMesh Assigndetail3;
	public float[] Costofarmors;
	/// <summary>
	/// Zero-based index of the shown armor. It is read by `Setdetails` and the name text, so set it
	/// before calling `Checkarmor`.
	/// </summary>
	int Armorcount;
	float Availablecash;
	public static Armorpage Mee;
	public string[] Nameofarmors;
	public string[] Armornamestext;
	public string[] Detail1;
	public string[] Detail2;
	public string[] Detail3;

	int layerMasknew;
	Ray ray;
	RaycastHit hit;
	string upgraded;
	Vector3 orgArmScale;
	/// <summary>
	/// One-based page number running from 1 to 6, so `Armorcount` is always `hitCount - 1`.
	/// </summary>
	int hitCount = 1;
	void Start ()
	{
		Mee = this;
		// Starts the armor set and the preview image fully transparent, so `Armorup` can fade them
		// in.
		foreach (Transform Child in Armorset.transform) {
			iTween.FadeTo (Child.gameObject, iTween.Hash ("a", 0, "time", 0.01));
				}
		iTween.FadeTo (Armorimage, iTween.Hash ("a", 0, "time", 0.01));

		// Runs once per slot, so each lock icon matches the saved unlock flags before the page is
		// first shown.
		for (int i = 0; i < Totalarmors.Length; i++) {
			Checkarmor (i);
				}
		Armorcount = 0;
		Setdetails ();
		layerMasknew = 1 << 14;
		// Bit shift the index of the layer (14) to get a bit mask
		layerMasknew = ~ layerMasknew;
		Player.Availablearmorhealth = 0;
	}
	void Awake () {
		// Keeps the preview's resting scale. `Checkarmor` restores it before each `ScaleFrom`, so
		// a restarted pop-in never begins from a half-animated size.
		orgArmScale = Armorimage.transform.localScale;
	}
	public void Armorup ()
	{
		foreach (Transform Child in Armorset.transform) {
			iTween.FadeTo (Child.gameObject, iTween.Hash ("a", 1, "time", 0.55,"delay",0.5));
				} 
		foreach(Transform Child in Armordetails.transform)
		{
			iTween.FadeTo(Child.gameObject,iTween.Hash("a",1,"time",0.55,"delay",0.5));
		}
		iTween.MoveTo (Armorset, iTween.Hash ("y", -3, "time", 0.01, "delay", 0.2, "easetype", "Linear"));
		iTween.MoveTo (Armordetails, iTween.Hash ("y", 0, "time", 0.01, "delay", 0.3, "easetype", "Linear"));

		// Opening the page always resets to the first armor. The Prev button is hidden and Next is
		// shown, to match `hitCount` 1.
		Armorcount = 0;
		Checkarmor (0);
		iTween.MoveTo (Upgradepage.Mee.Storebtn, iTween.Hash ("y", 3.67, "time", 0.01, "delay", 0.3, "easetype", "Linear"));
		iTween.FadeTo (Upgradepage.Mee.Divider, iTween.Hash ("a", 0, "time", 0.25));
		hitCount = 1;
		Upgradepage.Mee.PrevBArmBtn.SetActive(false);
		Upgradepage.Mee.NxtBArmBtn.SetActive(true);
	}
		
	public void Armordown ()
	{
		foreach (Transform Child in Armorset.transform) {
			iTween.FadeTo (Child.gameObject, iTween.Hash ("a", 0, "time", 0.15, "delay", 0.25));
				} 
		foreach(Transform Child in Armordetails.transform)
		{
			iTween.FadeTo(Child.gameObject,iTween.Hash("a",0,"time",0.15,"delay",0.2));
		}
		iTween.MoveTo (Armorset, iTween.Hash ("y", -10, "time", 0.01, "delay", 0.2, "easetype", "Linear"));
		iTween.MoveTo (Armordetails, iTween.Hash ("y", 10, "time", 0.01, "delay", 0.3, "easetype", "Linear"));
		iTween.MoveTo (Armorselectedbyuser, iTween.Hash ("y", -10, "time", 0.01));
	}

	void Update ()
	{
		if (Input.GetMouseButtonUp (0)) {

			// Taps that land on canvas UI are ignored, so they can't also hit the world buttons
			// behind them.
			if (Checkforcanvasobjects.CheckForCanvasObjectsfunc ())
				return;
						ray = GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
						if (Physics.Raycast (ray, out hit, 1000, layerMasknew)) {
								if (hit.transform.name.Contains ("ArmorNextBtn")) {
						// Next is capped at page 6. For example, from `hitCount` 5 a tap moves to
						// 6, shows armor index 5, and hides the Next button.
						if(hitCount >= 6) {
							return;
						}
						hitCount++;
						Upgradepage.Mee.PrevBArmBtn.SetActive(true);
						if(hitCount >= 6) {
							Upgradepage.Mee.NxtBArmBtn.SetActive(false);
						}
						Armorcount = hitCount-1;
						Checkarmor (Armorcount);
						Menusounds.Mee.Playbuttonsound (3);
						
					} else if (hit.transform.name.Contains ("ArmorPrevBtn")) {
						if(hitCount <= 1) {
							return;
						}
						hitCount--;
						Upgradepage.Mee.NxtBArmBtn.SetActive(true);
						if(hitCount <= 1) {
							Upgradepage.Mee.PrevBArmBtn.SetActive(false);
						}
						Armorcount = hitCount-1;
						Checkarmor (Armorcount);
						Menusounds.Mee.Playbuttonsound (3);
				} else if (hit.transform.name == "Armorbuy") {
					if(Buytext.text == "Equip") {
						// Equipping grants 10 armor health per index step, so index 2 gives 30.
						Player.Availablearmorhealth = (Armorcount+1)*10;
						Currentupgradespage.Mee.Isinupgrade = "Upgrade";
						Upgradepage.Mee.ShowEquipBArmourItem(Armorcount);
					} else {
						Purchasearmors (Armorcount);
					}
					Buttonanim (hit.transform.gameObject);
					Menusounds.Mee.Playbuttonsound (3);
				}
				// Runs after any raycast hit, not only Buy. The 0.1 s delay lets the label update
				// first.
				StartCoroutine(CheckToShowCashImage(0.1f));
		}
				}
		}

	/// <summary>
	/// Hides the cash icon when the label reads "Equip". Otherwise it shows the icon, stops any
	/// tween on it, and forces alpha to 1 so an earlier fade can't leave it invisible.
	/// </summary>
	public IEnumerator CheckToShowCashImage(float _delay = 0.3f)  {
		yield return new WaitForSeconds(_delay);
		if(Buytext.text == "Equip")  {
			if(buyCashImg) {
				buyCashImg.SetActive(false);
			}
		} else  {
			if(buyCashImg) {
				buyCashImg.SetActive(true);
				iTween.Stop(buyCashImg);
				Color _color = buyCashImg.GetComponent<SpriteRenderer>().color;
				_color.a = 1;
				buyCashImg.GetComponent<SpriteRenderer>().color = _color;
			}
		}
	}


	void Checkarmor (int Armornuber)
	{
		Vector3 tempos = Totalarmors [Armornuber].transform.position;
		// Puts the selection marker on the chosen slot, 0.1 to the right of it.
		iTween.MoveTo (Armorselectedbyuser, iTween.Hash ("x", tempos.x+(0.1f), "y", tempos.y, "time", 0.01));
		Armorimage.GetComponent<SpriteRenderer> ().sprite = Availablearmors [Armornuber];
		Armorimage.transform.localScale = orgArmScale;
		iTween.ScaleFrom(Armorimage,iTween.Hash("scale",Vector3.zero,"time",0.5f));
		// The saved string holds one character per armor, and '1' means unlocked. It must be at
		// least as long as the armor list.
		upgraded = PlayerPrefs.GetString (Upgradepage.Armorunlocked);
		char[] tempupgradesos = upgraded.ToCharArray ();
		if (tempupgradesos [Armornuber] == '1') {
						if (Totalarmors [Armornuber].transform.FindChild ("Lock")) {
								Totalarmors [Armornuber].transform.FindChild ("Lock").gameObject.SetActive (false);
						}
						Buytext.text = "Equip";
				} else {
						if (Totalarmors [Armornuber].transform.FindChild ("Lock")) {
								Totalarmors [Armornuber].transform.FindChild ("Lock").gameObject.SetActive (true);
						}
						Buytext.text = "" + Costofarmors [Armornuber];
				}
		Setdetails ();
		// Overrides the name that `Setdetails` just wrote, using `Armornamestext` instead of
		// `Nameofarmors`.
		Nameofarmorobj.text = Armornamestext [Armorcount];
		}



	void Purchasearmors (int Armornumber)
	{
		upgraded = PlayerPrefs.GetString (Upgradepage.Armorunlocked);
		char[] tempupgrades = upgraded.ToCharArray ();
		Availablecash = PlayerPrefs.GetInt (Upgradepage.Earnedcash);
		if (Availablecash >= Costofarmors [Armornumber]) {
						// The cost is turned into a string and parsed as an int, so every cost
						// must be a whole number.
						Availablecash -= int.Parse (Costofarmors [Armornumber] + "");
						tempupgrades [Armornumber] = '1';
						string tempupdat = new string (tempupgrades);
						PlayerPrefs.SetString (Upgradepage.Armorunlocked, tempupdat);
						// The new cash is rounded up and saved, and `Checkcash` refreshes the cash
						// shown on the upgrade page.
						PlayerPrefs.SetInt (Upgradepage.Earnedcash, Mathf.CeilToInt (Availablecash));
						Upgradepage.Mee.Checkcash ();
				} else {
						print ("No cash");
			Storepage.Mee.ShowHighestcoinpack();
				}
		// Refreshes the slot whether or not the purchase worked. After a purchase the label turns
		// to "Equip".
		Checkarmor (Armornumber);
		}



	void Setdetails ()
	{
		Nameofarmorobj.text = Nameofarmors [Armorcount];
		Assigndetail1.text = Detail1 [Armorcount];
		Assigndetail2.text = Detail2 [Armorcount];
		Assigndetail3.text = Detail3 [Armorcount];
		}

	void Buttonanim (GameObject obj)
	{
		
		// A negative punch makes the button shrink briefly, then spring back.
		iTween.PunchScale (obj, iTween.Hash ("x", -0.25, "y", -0.25, "time", 0.75, "easetype", "Linear"));
		}


}
