/*
 * Runs the equipment tab of the upgrade screen. Start hides the tab and sets each item's lock,
 * Equipup brings the tab in at the first item, and Equipdown sends it away. Update reads taps
 * through the Camera on this object and browses or buys. Checkequipment draws one item and
 * Purchaseequipment spends saved coins. The 0-based Equipmentcount, which Setdetails and the buy
 * tap read, is kept equal to hitCount - 1, and Buytext's label doubles as the owned flag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Equipment tab of the upgrade screen, the twin of Armorpage: browses the equipment with the
/// EquipmentNextBtn/EquipmentPrevBtn buttons and buys it with saved coins into the
/// Equipmentunlocked string (one character per item, '1' meaning owned).
/// </summary>
public class Equipmentpage : MonoBehaviour {

	public GameObject Equipmentset;
	public GameObject Equipmentdetails;
	public GameObject Equipmentimage;
	public GameObject Equipmentselectedbyuser;
	public GameObject buyCashImg;
	public GameObject[] Totalequipments;
	public Sprite[] Availableequipments;
	public TextMesh Buytext;
	public TextMesh Nameofequipmentobj;
	public TextMesh Assigndetail1;
	public TextMesh Assigndetail2;
	public TextMesh Assigndetail3;
	public float[] Costofequipments;
	public string[] Nameofequipments;
	public string[] Detail1;
	public string[] Detail2;
	public string[] Detail3;
	public static Equipmentpage Mee;

	/// <summary>
	/// Index of the item shown. Checkequipment calls Setdetails, which reads this, so it must be
	/// set before each Checkequipment call.
	/// </summary>
	int Equipmentcount;
	int layerMasknew;
	Ray ray;
	RaycastHit hit;
	Vector3 orgImageScale;
	// 1-based position while browsing: 1 to Totalequipments.Length.
	int hitCount = 1;

	void Awake ()
	{
		Mee = this;
		// Checkequipment resets to this scale before each ScaleFrom, so a tap during the grow-in
		// still ends at full size rather than a half-grown one.
		orgImageScale = Equipmentimage.transform.localScale;
	}

	void Start ()
	{
		foreach (Transform Child in Equipmentset.transform) {
			iTween.FadeTo (Child.gameObject, iTween.Hash ("a", 0, "time", 0.01));
		}
		iTween.FadeTo (Equipmentimage, iTween.Hash ("a", 0, "time", 0.01));
		// Each pass sets Equipmentcount first because Checkequipment's Setdetails reads it; the
		// loop's real work is setting every item's lock.
		for (int i = 0; i < Totalequipments.Length; i++) {
			Equipmentcount = i;
			Checkequipment (i);
		}
		// The loop left the last item's details and label shown, so the details go back to item 0.
		Equipmentcount = 0;
		Setdetails ();
		// Every layer except 14, as the other pages of the screen.
		layerMasknew = 1 << 14;
		layerMasknew = ~layerMasknew;
	}

	public void Equipup ()
	{
		foreach (Transform Child in Equipmentset.transform) {
			iTween.FadeTo (Child.gameObject, iTween.Hash ("a", 1, "time", 0.55, "delay", 0.5));
		}
		foreach (Transform Child in Equipmentdetails.transform) {
			iTween.FadeTo (Child.gameObject, iTween.Hash ("a", 1, "time", 0.55, "delay", 0.5));
		}
		iTween.MoveTo (Equipmentset, iTween.Hash ("y", -3, "time", 0.01, "delay", 0.2, "easetype", "Linear"));
		iTween.MoveTo (Equipmentdetails, iTween.Hash ("y", 0, "time", 0.01, "delay", 0.3, "easetype", "Linear"));
		Equipmentcount = 0;
		Checkequipment (0);
		iTween.MoveTo (Upgradepage.Mee.Storebtn, iTween.Hash ("y", 3.67, "time", 0.01, "delay", 0.3, "easetype", "Linear"));
		iTween.FadeTo (Upgradepage.Mee.Divider, iTween.Hash ("a", 0, "time", 0.25));
		hitCount = 1;
		Upgradepage.Mee.PrevSetBtn.SetActive (false);
		Upgradepage.Mee.NxtSetBtn.SetActive (true);
	}

	public void Equipdown ()
	{
		foreach (Transform Child in Equipmentset.transform) {
			iTween.FadeTo (Child.gameObject, iTween.Hash ("a", 0, "time", 0.15, "delay", 0.25));
		}
		foreach (Transform Child in Equipmentdetails.transform) {
			iTween.FadeTo (Child.gameObject, iTween.Hash ("a", 0, "time", 0.15, "delay", 0.2));
		}
		iTween.MoveTo (Equipmentset, iTween.Hash ("y", -10, "time", 0.01, "delay", 0.2, "easetype", "Linear"));
		iTween.MoveTo (Equipmentdetails, iTween.Hash ("y", 10, "time", 0.01, "delay", 0.3, "easetype", "Linear"));
		iTween.MoveTo (Equipmentselectedbyuser, iTween.Hash ("y", -10, "time", 0.01));
	}

	void Update ()
	{
		if (Input.GetMouseButtonUp (0)) {
			if (Checkforcanvasobjects.CheckForCanvasObjectsfunc ())
				return;
			ray = GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 1000, layerMasknew)) {
				if (hit.transform.name.Contains ("EquipmentNextBtn")) {
					// With 4 items, a Next tap at hitCount 3 makes it 4 and Equipmentcount 3, and
					// hides Next; a further Next tap returns here.
					if (hitCount >= Totalequipments.Length) {
						return;
					}
					hitCount++;
					Upgradepage.Mee.PrevSetBtn.SetActive (true);
					if (hitCount >= Totalequipments.Length) {
						Upgradepage.Mee.NxtSetBtn.SetActive (false);
					}
					Equipmentcount = hitCount - 1;
					Checkequipment (Equipmentcount);
					Menusounds.Mee.Playbuttonsound (3);
				} else if (hit.transform.name.Contains ("EquipmentPrevBtn")) {
					// At the first item a Prev tap returns here, leaving the item and buttons as
					// they are.
					if (hitCount <= 1) {
						return;
					}
					hitCount--;
					Upgradepage.Mee.NxtSetBtn.SetActive (true);
					if (hitCount <= 1) {
						Upgradepage.Mee.PrevSetBtn.SetActive (false);
					}
					Equipmentcount = hitCount - 1;
					Checkequipment (Equipmentcount);
					Menusounds.Mee.Playbuttonsound (3);
				} else if (hit.transform.name == "Equipmentbuy") {
					// An owned item shows "Equip"; only an unowned one is bought.
					if (Buytext.text != "Equip") {
						Purchaseequipment (Equipmentcount);
						Currentupgradespage.Mee.Isinupgrade = "Upgrade";
					}
					Buttonanim (hit.transform.gameObject);
					Menusounds.Mee.Playbuttonsound (3);
				}
				// The 0.1 s wait lets the label settle after a browse or buy; the check also runs
				// for hits on other objects.
				StartCoroutine (CheckToShowCashImage (0.1f));
			}
		}
	}

	/// <summary>
	/// The coin icon beside the price shows only for an item not yet owned.
	/// </summary>
	public IEnumerator CheckToShowCashImage (float _delay = 0.3f)
	{
		yield return new WaitForSeconds (_delay);
		if (Buytext.text == "Equip") {
			buyCashImg.SetActive (false);
		} else {
			buyCashImg.SetActive (true);
			// Stops any tween still running on the icon and forces full alpha, so a running fade
			// can't leave it see-through.
			iTween.Stop (buyCashImg);
			Color _color = buyCashImg.GetComponent<SpriteRenderer> ().color;
			_color.a = 1;
			buyCashImg.GetComponent<SpriteRenderer> ().color = _color;
		}
	}

	/// <summary>
	/// Shows item Equipmentnumber: selection ring, image, lock, the label (price or "Equip") and
	/// the details.
	/// </summary>
	void Checkequipment (int Equipmentnumber)
	{
		Vector3 tempos = Totalequipments [Equipmentnumber].transform.position;
		iTween.MoveTo (Equipmentselectedbyuser, iTween.Hash ("x", tempos.x + 0.1f, "y", tempos.y, "time", 0.01));
		Equipmentimage.GetComponent<SpriteRenderer> ().sprite = Availableequipments [Equipmentnumber];
		Equipmentimage.transform.localScale = orgImageScale;
		iTween.ScaleFrom (Equipmentimage, iTween.Hash ("scale", Vector3.zero, "time", 0.5f));
		// The saved string needs a character at every item index; for example "0100" marks only
		// item 1 as owned.
		char[] Unlocked = PlayerPrefs.GetString (Upgradepage.Equipmentunlocked).ToCharArray ();
		bool Isowned = Unlocked [Equipmentnumber] == '1';
		if (Totalequipments [Equipmentnumber].transform.FindChild ("Lock")) {
			Totalequipments [Equipmentnumber].transform.FindChild ("Lock").gameObject.SetActive (!Isowned);
		}
		if (Isowned) {
			Buytext.text = "Equip";
		} else {
			// The float price is printed as it is, so 1500 shows "1500" and 99.5 shows "99.5".
			Buytext.text = "" + Costofequipments [Equipmentnumber];
		}
		Setdetails ();
	}

	void Purchaseequipment (int Equipmentnumber)
	{
		char[] Unlocked = PlayerPrefs.GetString (Upgradepage.Equipmentunlocked).ToCharArray ();
		int Availablecash = PlayerPrefs.GetInt (Upgradepage.Earnedcash);
		// The check uses the float price but the charge rounds it up: at price 99.5, cash 100
		// passes and leaves 0, while cash 99 fails.
		if (Availablecash >= Costofequipments [Equipmentnumber]) {
			Availablecash -= Mathf.CeilToInt (Costofequipments [Equipmentnumber]);
			Unlocked [Equipmentnumber] = '1';
			PlayerPrefs.SetString (Upgradepage.Equipmentunlocked, new string (Unlocked));
			PlayerPrefs.SetInt (Upgradepage.Earnedcash, Availablecash);
			Upgradepage.Mee.Checkcash ();
		} else {
			// Short of coins, the item stays locked and the store offers its biggest pack instead.
			Storepage.Mee.ShowHighestcoinpack ();
		}
		// Redraws the item, so after a buy the label reads "Equip" and the lock is gone.
		Checkequipment (Equipmentnumber);
	}

	void Setdetails ()
	{
		Nameofequipmentobj.text = Nameofequipments [Equipmentcount];
		Assigndetail1.text = Detail1 [Equipmentcount];
		Assigndetail2.text = Detail2 [Equipmentcount];
		Assigndetail3.text = Detail3 [Equipmentcount];
	}

	void Buttonanim (GameObject obj)
	{
		// Negative amounts make the tapped button dip smaller and spring back.
		iTween.PunchScale (obj, iTween.Hash ("x", -0.25, "y", -0.25, "time", 0.75, "easetype", "Linear"));
	}
}
