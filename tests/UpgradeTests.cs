/*
 * Builds the Menu scene's upgrade screen from scratch and drives its tabs, gun browsing, buying,
 * equipping, gun upgrades, armor, equipment, kit panels and the unlock-all offer with taps,
 * checking PlayerPrefs saves and on-screen texts. Seed writes the save keys and must run before
 * BuildMenu, which activates the pages and then waits three seconds. Open then calls Upgradeup
 * followed by Sniperupgradeup. Stat, Cost and Upgradebutton find texts by the child names that
 * BuildMenu and Gun create, so a name changed in one place must change in the other. Askedstore
 * detects a store request by its logged message.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Menu scene's upgrade screen: guns, gun upgrades, armor, equipment, current upgrades,
/// the knife, bomb and medikit panels and the unlock-all-guns offer.</summary>
public class UpgradeTests : Play
{
	/// <summary>
	/// Static Upgradepage flags are reset before each test, since xUnit makes a new instance for
	/// every test.
	/// </summary>
	public UpgradeTests ()
	{
		Upgradepage.Upgradecount = 0;
		Upgradepage.Isvisited = false;
		Upgradepage.Isnativepopupshown = false;
		Upgradepage.Isfromlevel = false;
	}

	/// <summary>
	/// Shown in Gunnameobj by gun index; for example, the second sniper shows "Viper".
	/// </summary>
	static readonly string[] Snipernames = { "Hawk", "Viper", "Falcon", "Ghost", "Titan", "Reaper" };
	static readonly string[] Assaultnames = { "Storm", "Blaze", "Raptor", "Fury", "Havoc", "Rage" };

	/// <summary>What Premenu seeds, with the cash and owned guns the test needs.</summary>
	static void Seed (int cash, string snipers = "100000", string assaults = "100000")
	{
		// The seeded state owns the first gun of each kind, has no upgrades, armor or equipment,
		// and has not bought the unlock-all offer; the tests pass other unlock strings where they
		// need more guns.
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, cash);
		PlayerPrefs.SetString (Upgradepage.Snippergunsunlocked, snipers);
		PlayerPrefs.SetString (Upgradepage.Assaultgunsunlocked, assaults);
		foreach (string key in new[] { Upgradepage.Snippergunammo, Upgradepage.Snippergunscope, Upgradepage.Snippergunsilent,
			Upgradepage.Assalutgunammo, Upgradepage.Assalutgunscope, Upgradepage.Assalutgunsilent,
			Upgradepage.Armorunlocked, Upgradepage.Equipmentunlocked })
			PlayerPrefs.SetString (key, "000000");
		PlayerPrefs.SetString (Upgradepage.Puchaseallguns, "false");
	}

	static GameObject Node (string name, Vector3 position, Transform parent)
	{
		// Unlike TutorialTests.Go, the position is set in world space after parenting, so every
		// position passed here is a world position.
		var go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static TextMesh Text (string name, Transform parent)
	{
		TextMesh text = new GameObject (name).AddComponent<TextMesh> ();
		// Parented with its local values kept, so the text sits at its parent's origin.
		if (parent != null) text.transform.SetParent (parent, false);
		return text;
	}

	/// <summary>Gun n (1-based) of a kind: 3 magazine and scope levels, two silencer levels; its
	/// stats differ by n. The stat and cost texts are the screen's shared ones.</summary>
	static void Gun (Gunupgradesetup gun, int n, bool sniper, Upgradepage page)
	{
		gun.Gunnumber = n;
		gun.Issnipergun = sniper;
		gun.Gunammocost = new float[] { 100, 200, 300 };
		// Gun 1's magazines run 7, 9 and 11 across its three levels; with Initialmagazines 4 + n
		// it starts at "5" and ends at "11" after three ammo upgrades.
		gun.Gunammovalues = new float[] { 6 + n, 8 + n, 10 + n };
		gun.Reloadtime = new float[] { 3, 2.5f, 2 };
		gun.Gunscopecost = new float[] { 150, 250, 350 };
		gun.Gunscopevalues = new float[] { 30, 25, 20 };
		gun.Stability = new float[] { 50, 60, 70 };
		gun.Power = new float[] { 0.25f, 0.3f, 0.45f };
		// Two silencer levels: with 350 coins left, the 700 second level sends the player to the
		// store.
		gun.Gunsielncercost = new float[] { 500, 700 };
		gun.Initialmagazines = "" + (4 + n);
		// Gun 2 shows power "20".
		gun.Initailpower = "" + (10 * n);
		gun.Initialscope = "35";
		gun.Initialstability = "40%";
		// The cost and stat texts are found under Gunupgradeset and Gundetailset, so BuildMenu
		// must build both before it calls Gunset.
		Transform panel = page.Gunupgradeset.transform;
		gun.Ammoscosttext = panel.Find ("Ammoupgrade/Cost").GetComponent<TextMesh> ();
		gun.Scopecosttext = panel.Find ("Scopeupgrade/Cost").GetComponent<TextMesh> ();
		gun.Silencercosttext = panel.Find ("Silenceupgrade/Cost").GetComponent<TextMesh> ();
		Transform stats = page.Gundetailset.transform;
		gun.AssignMagazinetext = stats.Find ("Magazines").GetComponent<TextMesh> ();
		gun.AssignPowertext = stats.Find ("Power").GetComponent<TextMesh> ();
		gun.AssignScopetext = stats.Find ("Scope").GetComponent<TextMesh> ();
		gun.AssignStabilitytext = stats.Find ("Stability").GetComponent<TextMesh> ();
		gun.AssignReloadtimetext = stats.Find ("Reload").GetComponent<TextMesh> ();
	}

	/// <summary>A gun set: six guns (sprite as child 0, a Lock child) and the NextBtn/PrevBtn
	/// buttons, which carry Gunupgradesetup as the scene has them.</summary>
	static GameObject[] Gunset (GameObject set, bool sniper, Upgradepage page)
	{
		var guns = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			// Guns are spread at x offsets -2.5 to 2.5 from the set's world position.
			guns[i] = Node ((sniper ? "Sniper" : "Assault") + (i + 1), set.transform.position + new Vector3 (i - 2.5f, 0, 0), set.transform);
			// The sprite is named after its gun, so the equip test can identify the equipped gun
			// as "Sniper2" or "Assault2".
			Node ("Image", guns[i].transform.position, guns[i].transform).AddComponent<SpriteRenderer> ().sprite = new Sprite { name = guns[i].name };
			// The buy test checks that this Lock child is hidden once the gun is bought.
			Node ("Lock", guns[i].transform.position, guns[i].transform);
			Gun (guns[i].AddComponent<Gunupgradesetup> (), i + 1, sniper, page);
		}
		Gun (Button ("NextBtn", set.transform.position + new Vector3 (3, -1, 0), set.transform).AddComponent<Gunupgradesetup> (), 1, sniper, page);
		Gun (Button ("PrevBtn", set.transform.position + new Vector3 (-3, -1, 0), set.transform).AddComponent<Gunupgradesetup> (), 1, sniper, page);
		return guns;
	}

	/// <summary>A browse set as Armorpage and Equipmentpage read it: child 0 holds the Next/Prev buttons.</summary>
	static GameObject Browseset (string name, string prefix, Transform parent, float x)
	{
		// The set starts at y -10, and the armor and equipment tests find it moved to y -3 once
		// its tab is tapped.
		GameObject set = Node (name, new Vector3 (0, -10, 10), parent);
		GameObject buttons = Node (name + "btns", set.transform.position, set.transform);
		Button (prefix + "NextBtn", set.transform.position + new Vector3 (x, 1, 0), buttons.transform);
		Button (prefix + "PrevBtn", set.transform.position + new Vector3 (-x, 1, 0), buttons.transform);
		return set;
	}

	/// <summary>
	/// Six items built from the indices 0 to 5.
	/// </summary>
	static T[] Six<T> (System.Func<int, T> item) { return Enumerable.Range (0, 6).Select (item).ToArray (); }

	/// <summary>A kit panel of Buyclick: three pack buttons with their Count labels and a close button.</summary>
	static GameObject Kitpanel (string name, string buy, string close, Transform root)
	{
		// Panels start at y 10; the kit test sees an open panel at y 0 and a closed one back at y
		// 10.
		GameObject set = Node (name, new Vector3 (0, 10, 5), root);
		for (int n = 1; n <= 3; n++)
			Text ("Count", Button (buy + n, set.transform.position + new Vector3 (3 * n - 6, 0, 0), set.transform).transform);
		Button (close, set.transform.position + new Vector3 (5, 3, 0), set.transform);
		return set;
	}

	/// <summary>The Menu scene's upgrade screen: Upgradepage, Armorpage and Equipmentpage on the main
	/// camera (their taps ray from it), Currentupgradespage, Buyclick, Storepage, Menusounds and the
	/// ad manager the store offers go through.</summary>
	static Upgradepage BuildMenu ()
	{
		Make ("AdManager", typeof (AdManager));
		Menusounds sounds = Make ("Menusounds", typeof (Menusounds)).GetComponent<Menusounds> ();
		sounds.Clips = Enumerable.Range (0, 5).Select (i => new AudioClip { name = "Clip" + i }).ToArray ();

		Camera cam = MainCamera ();
		// The camera is deactivated while the three pages are added and filled in, and reactivated
		// at the end, followed by three seconds for start-up.
		cam.gameObject.SetActive (false);
		Upgradepage page = cam.gameObject.AddComponent<Upgradepage> ();
		Armorpage armor = cam.gameObject.AddComponent<Armorpage> ();
		Equipmentpage equipment = cam.gameObject.AddComponent<Equipmentpage> ();

		Make ("Storepage", typeof (Storepage)).GetComponent<Storepage> ().Cam = cam.gameObject;

		Transform upgrade = Node ("Upgrade", new Vector3 (0, 0, 10), null).transform;
		page.Sniperbtn = Button ("Sniperbtn", new Vector3 (-6, 3, 10), upgrade);
		page.Assaultbtn = Button ("Assaultbtn", new Vector3 (-6, 2, 10), upgrade);
		page.Equipbtn = Button ("Equipmentbtn", new Vector3 (-6, 0, 10), upgrade);
		page.Bodyarmorbtn = Button ("Bodyarmor", new Vector3 (-6, -1, 10), upgrade);
		page.Currentupgrades = Button ("Currentupgrades", new Vector3 (7, 3, 10), upgrade);
		// The kit panel buttons sit under Currentupgrades, and the kit test finds them there by
		// these names.
		Button ("Knifeupgrade", new Vector3 (4.5f, 1.8f, 10), page.Currentupgrades.transform);
		Button ("Granadeupgrade", new Vector3 (5.7f, 1.8f, 10), page.Currentupgrades.transform);
		Button ("Medikitupgrade", new Vector3 (6.9f, 1.8f, 10), page.Currentupgrades.transform);
		page.Buybtn = Button ("Buy", new Vector3 (6.5f, -1, 10), upgrade);
		page.Buytext = Text ("Buytext", page.Buybtn.transform);
		// The unlock-all offer and its store button; the offer tests check whether the offer is
		// active.
		page.Unlockallguns = Node ("Unlockallguns", new Vector3 (0, 4, 10), upgrade);
		Button ("Storeunlockallguns", new Vector3 (0, 4, 10), page.Unlockallguns.transform);

		// Gunupgrades and Gundetailset must exist before Gunset runs, because Gun looks up their
		// children by name.
		page.Gunupgradeset = Node ("Gunupgrades", new Vector3 (0, -3, 10), upgrade);
		Text ("Cost", Button ("Ammoupgrade", new Vector3 (-3, -3, 10), page.Gunupgradeset.transform).transform);
		Text ("Cost", Button ("Scopeupgrade", new Vector3 (0, -3, 10), page.Gunupgradeset.transform).transform);
		Text ("Cost", Button ("Silenceupgrade", new Vector3 (3, -3, 10), page.Gunupgradeset.transform).transform);
		page.Gundetailset = Node ("Gundetailset", new Vector3 (0, -10, 10), upgrade);
		foreach (string stat in new[] { "Magazines", "Power", "Scope", "Stability", "Reload" })
			Text (stat, page.Gundetailset.transform);
		// Both gun sets share one position; the equipment test expects the sniper set to stay at y
		// -5.
		page.Snipergunset = Node ("Snipergunset", new Vector3 (0, -5, 10), upgrade);
		page.Assaultgunset = Node ("Assaultgunset", new Vector3 (0, -5, 10), upgrade);
		page.Sniperguns = Gunset (page.Snipergunset, true, page);
		page.Assaultguns = Gunset (page.Assaultgunset, false, page);
		page.Snipergunnames = Snipernames;
		page.Assaultgunnames = Assaultnames;

		armor.Armorset = Browseset ("Armorset", "Armor", upgrade, 4);
		armor.Armordetails = Node ("Armordetails", new Vector3 (0, 10, 10), upgrade);
		Button ("Armorbuy", new Vector3 (3.5f, 9, 10), armor.Armordetails.transform);
		armor.Totalarmors = Six (i => new GameObject ("Armor" + i));
		armor.Availablearmors = Six (i => new Sprite ());
		// Vest 2 costs 500, so 1000 seeded coins leave 500 after buying it.
		armor.Costofarmors = new float[] { 300, 500, 800, 1200, 1600, 2000 };
		armor.Nameofarmors = armor.Armornamestext = Six (i => "Vest " + (i + 1));
		armor.Detail1 = armor.Detail2 = armor.Detail3 = Six (i => "+" + (i + 1) * 10);

		equipment.Equipmentset = Browseset ("Equipmentset", "Equipment", upgrade, 4.5f);
		equipment.Equipmentdetails = Node ("Equipmentdetails", new Vector3 (0, 10, 10), upgrade);
		Button ("Equipmentbuy", new Vector3 (-4, 6, 10), equipment.Equipmentdetails.transform);
		equipment.Totalequipments = Six (i => new GameObject ("Equipment" + i));
		equipment.Availableequipments = Six (i => new Sprite ());
		// Gear 2 costs 400, leaving 600 of the 1000 seeded coins.
		equipment.Costofequipments = new float[] { 200, 400, 600, 800, 1000, 1200 };
		equipment.Nameofequipments = Six (i => "Gear " + (i + 1));
		equipment.Detail1 = equipment.Detail2 = equipment.Detail3 = Six (i => "");

		Currentupgradespage current = Make ("Currentupgradespage", typeof (Currentupgradespage)).GetComponent<Currentupgradespage> ();
		// The current-upgrades set starts at y -10, and its tab brings it to y 0.
		current.Currentupgradesset = Node ("Currentupgradesset", new Vector3 (0, -10, 10), null);

		Buyclick kits = Make ("Buyclick", typeof (Buyclick)).GetComponent<Buyclick> ();
		Transform panels = Node ("Buypanels", new Vector3 (0, 0, 5), null).transform;
		kits.Cam = cam.gameObject;
		kits.Knifesset = Kitpanel ("Knifesset", "Buyknife", "Knifeclose", panels);
		kits.Bombset = Kitpanel ("Bombset", "Buybomb", "Bombclose", panels);
		kits.Medikit = Kitpanel ("Medikit", "Buymedikit", "Medikitclose", panels);
		// Pack buttons are found by the names Kitpanel gave them.
		kits.Buyknife1 = kits.Knifesset.transform.Find ("Buyknife1").gameObject;
		kits.Buyknife2 = kits.Knifesset.transform.Find ("Buyknife2").gameObject;
		kits.Buyknife3 = kits.Knifesset.transform.Find ("Buyknife3").gameObject;
		kits.Buybomb1 = kits.Bombset.transform.Find ("Buybomb1").gameObject;
		kits.Buybomb2 = kits.Bombset.transform.Find ("Buybomb2").gameObject;
		kits.Buybomb3 = kits.Bombset.transform.Find ("Buybomb3").gameObject;
		kits.Buymed1 = kits.Medikit.transform.Find ("Buymedikit1").gameObject;
		kits.Buymed2 = kits.Medikit.transform.Find ("Buymedikit2").gameObject;
		kits.Buymed3 = kits.Medikit.transform.Find ("Buymedikit3").gameObject;
		// The kit test buys knife pack 2, bomb pack 3 and medikit pack 1: 1000 - 180 = 820, 820 -
		// 400 = 420, 420 - 120 = 300.
		kits.Knifecosts = new float[] { 100, 180, 250 };
		kits.Bombcosts = new float[] { 150, 280, 400 };
		kits.Medikitcosts = new float[] { 120, 220, 300 };

		cam.gameObject.SetActive (true);
		Seconds (3);
		return page;
	}

	/// <summary>Opens the screen on the sniper tab, as the level selection's upgrade button does.</summary>
	static void Open (Upgradepage page)
	{
		page.Upgradeup ();
		page.Sniperupgradeup ();
		Seconds (2.5f);
	}

	/// <summary>
	/// Waits 0.6 s by default after the tap; tab changes use longer waits.
	/// </summary>
	static void TapAndWait (GameObject button, float seconds = 0.6f)
	{
		Tap (button);
		Seconds (seconds);
	}

	static string Stat (Upgradepage page, string name) { return page.Gundetailset.transform.Find (name).GetComponent<TextMesh> ().text; }
	static Transform Upgradebutton (Upgradepage page, string name) { return page.Gunupgradeset.transform.Find (name); }
	static string Cost (Upgradepage page, string name) { return Upgradebutton (page, name).Find ("Cost").GetComponent<TextMesh> ().text; }
	/// <summary>
	/// A store request made without approval leaves a log line of the form
	/// "GoogleIAB.purchaseProduct &lt;product&gt;: unpaid".
	/// </summary>
	static bool Askedstore (string product) { return Debug.Messages.Contains ("GoogleIAB.purchaseProduct " + product + ": unpaid"); }

	[Fact]
	public void NextAndPrevBrowseTheSniperGunsWithTheirNameStatsAndBuyLabel ()
	{
		// With 100 coins the first sniper shows EQUIP because it is owned, and Prev is hidden on
		// the first gun.
		Seed (100);
		Upgradepage page = BuildMenu ();
		Open (page);
		Assert.Equal ("Hawk", page.Gunnameobj.text);
		Assert.Equal ("EQUIP", page.Buytext.text);
		Assert.Equal ("5", Stat (page, "Magazines"));
		Assert.False (page.PrevSniperBtn.activeSelf);

		// Gun 2 shows its 9000 price, magazines 4 + 2 = 6 and power 10 × 2 = 20.
		TapAndWait (page.NxtSniperBtn);
		Assert.Equal ("Viper", page.Gunnameobj.text);
		Assert.Equal ("9000", page.Buytext.text);
		Assert.Equal ("6", Stat (page, "Magazines"));
		Assert.Equal ("20", Stat (page, "Power"));
		Assert.True (page.PrevSniperBtn.activeSelf);

		TapAndWait (page.PrevSniperBtn);
		Assert.Equal ("Hawk", page.Gunnameobj.text);
		Assert.Equal ("EQUIP", page.Buytext.text);
		Assert.Equal ("10", Stat (page, "Power"));
		NoScriptErrors ();
	}

	[Fact]
	public void BuyTakesThePriceAndUnlocksTheGunAndTooLittleCashGoesToTheStore ()
	{
		// 10000 - 9000 leaves 1000 after buying the second sniper, and the second character of the
		// unlock string turns to 1.
		Seed (10000);
		Upgradepage page = BuildMenu ();
		Open (page);
		TapAndWait (page.NxtSniperBtn);
		TapAndWait (page.Buybtn);
		Assert.Equal (1000, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal ("110000", PlayerPrefs.GetString (Upgradepage.Snippergunsunlocked));
		Assert.Equal ("EQUIP", page.Buytext.text);
		Assert.Equal ("1000", page.Totalcash.text);
		Assert.False (page.Sniperguns[1].transform.Find ("Lock").gameObject.activeSelf);

		TapAndWait (page.NxtSniperBtn);
		// The third sniper's 25000 exceeds the 1000 left, so Buy asks the store for
		// unlock_all_guns and the cash, unlock string and label stay as they were.
		Assert.Equal ("25000", page.Buytext.text);
		TapAndWait (page.Buybtn);
		Assert.True (Askedstore ("unlock_all_guns"));
		Assert.Equal (1000, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal ("110000", PlayerPrefs.GetString (Upgradepage.Snippergunsunlocked));
		Assert.Equal ("25000", page.Buytext.text);
		NoScriptErrors ();
	}

	[Fact]
	public void EquipOnAnOwnedGunSelectsItForTheLevels ()
	{
		// Two guns of each kind are owned, so Buy on the second gun equips it without spending.
		Seed (100, "110000", "110000");
		// Purchasegun is made before the menu with Issniper set, so equipping a sniper moves its
		// arrow to the last step.
		Purchasegun tutorial = Make ("Purchasegun", typeof (Purchasegun)).GetComponent<Purchasegun> ();
		tutorial.Issniper = true;
		Upgradepage page = BuildMenu ();
		Open (page);
		TapAndWait (page.NxtSniperBtn);
		TapAndWait (page.Buybtn);
		Assert.Equal (8, Upgradepage.Selectedsnipergun);
		Assert.Equal ("Sniper2", page.equippeddSniper.GetComponent<SpriteRenderer> ().sprite.name);
		// The buy-a-gun tutorial's last step points at the start-mission button.
		Assert.Equal (UIResolutionSet.checkPosition (new Vector3 (3.15f, -3.22f, 0)), tutorial.Helparrow.transform.localPosition);

		TapAndWait (page.Assaultbtn, 1.5f);
		Assert.Equal ("Storm", page.Gunnameobj.text);
		TapAndWait (page.NxtAssultBtn);
		Assert.Equal ("Blaze", page.Gunnameobj.text);
		TapAndWait (page.Buybtn);
		// Equipping an assault gun sets Selectedassaultgun to 2 and leaves the sniper choice at 8.
		Assert.Equal (2, Upgradepage.Selectedassaultgun);
		Assert.Equal ("Assault2", page.eqippedAsult.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal (8, Upgradepage.Selectedsnipergun);
		NoScriptErrors ();
	}

	[Fact]
	public void GunUpgradesRaiseTheGunsLevelTakeTheCostStopAtTheTopAndTooLittleCashGoesToTheStore ()
	{
		// Three ammo levels cost 100 + 200 + 300 = 600, leaving 1000 of 1600; the save reads
		// "300000" and the stat reaches gun 1's top of 11.
		Seed (1600);
		Upgradepage page = BuildMenu ();
		Open (page);
		Assert.Equal ("100", Cost (page, "Ammoupgrade"));
		for (int i = 0; i < 3; i++)
			TapAndWait (Upgradebutton (page, "Ammoupgrade").gameObject);
		Assert.Equal ("300000", PlayerPrefs.GetString (Upgradepage.Snippergunammo));
		Assert.Equal ("1000", page.Totalcash.text);
		Assert.Equal ("11", Stat (page, "Magazines"));
		Assert.Equal (11f, Sniper.Magazinesvalue);
		// At the top level the cost text reads EQUIP and the button's collider is switched off.
		Assert.Equal ("EQUIP", Cost (page, "Ammoupgrade"));
		Assert.False (Upgradebutton (page, "Ammoupgrade").GetComponent<Collider> ().enabled);

		// The first scope level costs 150, leaving 850, and the next level's cost of 250 is shown.
		TapAndWait (Upgradebutton (page, "Scopeupgrade").gameObject);
		Assert.Equal ("100000", PlayerPrefs.GetString (Upgradepage.Snippergunscope));
		Assert.Equal (850, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal ("30", Stat (page, "Scope"));
		Assert.Equal ("250", Cost (page, "Scopeupgrade"));
		Assert.Equal (30f, Sniper.Powervalue);   // a power of 0.3

		Assert.Equal ("500", Cost (page, "Silenceupgrade"));
		// The first silencer level costs 500, leaving 350; the 700 second level is too dear, so it
		// requests coins_pack_6 and the level and cash stay the same.
		TapAndWait (Upgradebutton (page, "Silenceupgrade").gameObject);
		Assert.Equal ("100000", PlayerPrefs.GetString (Upgradepage.Snippergunsilent));
		Assert.Equal ("700", Cost (page, "Silenceupgrade"));
		TapAndWait (Upgradebutton (page, "Silenceupgrade").gameObject);
		Assert.True (Askedstore ("coins_pack_6"));
		Assert.Equal ("100000", PlayerPrefs.GetString (Upgradepage.Snippergunsilent));
		Assert.Equal (350, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		NoScriptErrors ();
	}

	[Fact]
	public void ArmorBrowsesBuysAndEquips ()
	{
		Seed (1000);
		Upgradepage page = BuildMenu ();
		Open (page);
		Armorpage armor = page.GetComponent<Armorpage> ();
		// The armor tab moves Armorset from y -10 to -3 and shows the first vest at 300.
		TapAndWait (page.Bodyarmorbtn, 1);
		Assert.Equal (-3f, armor.Armorset.transform.position.y);
		Assert.Equal ("Vest 1", armor.Nameofarmorobj.text);
		Assert.Equal ("300", armor.Buytext.text);

		TapAndWait (page.NxtBArmBtn);
		Assert.Equal ("Vest 2", armor.Nameofarmorobj.text);
		Assert.Equal ("500", armor.Buytext.text);
		GameObject buy = armor.Armordetails.transform.Find ("Armorbuy").gameObject;
		// Buying Vest 2 sets the second character of the armor save, takes 500 and relabels the
		// button Equip.
		TapAndWait (buy);
		Assert.Equal ("010000", PlayerPrefs.GetString (Upgradepage.Armorunlocked));
		Assert.Equal (500, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal ("500", page.Totalcash.text);
		Assert.Equal ("Equip", armor.Buytext.text);

		// The second tap equips instead of buying: the armor health of 20 matches Vest 2's detail
		// "+20", and the save and cash are left unchanged.
		TapAndWait (buy);
		Assert.Equal (20, Player.Availablearmorhealth);
		Assert.Equal ("010000", PlayerPrefs.GetString (Upgradepage.Armorunlocked));
		Assert.Equal (500, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		NoScriptErrors ();
	}

	[Fact]
	public void EquipmentAndCurrentUpgradesTapsShowTheirPanelsAndCloseTheOtherTabs ()
	{
		Seed (1000);
		PlayerPrefs.SetInt (Upgradepage.Knifesavailable, 3);
		Upgradepage page = BuildMenu ();
		Open (page);
		Equipmentpage equipment = page.GetComponent<Equipmentpage> ();
		// The equipment tab hides the gun upgrade panel but leaves the sniper set where it is.
		TapAndWait (page.Equipbtn, 1);
		Assert.Equal (-3f, equipment.Equipmentset.transform.position.y);
		Assert.Equal (0f, equipment.Equipmentdetails.transform.position.y);
		Assert.False (page.Gunupgradeset.activeSelf);
		Assert.Equal (-5f, page.Snipergunset.transform.position.y);
		Assert.Equal ("Gear 1", equipment.Nameofequipmentobj.text);
		Assert.Equal ("200", equipment.Buytext.text);

		TapAndWait (page.NxtSetBtn);
		Assert.Equal ("Gear 2", equipment.Nameofequipmentobj.text);
		TapAndWait (equipment.Equipmentdetails.transform.Find ("Equipmentbuy").gameObject);
		Assert.Equal ("010000", PlayerPrefs.GetString (Upgradepage.Equipmentunlocked));
		Assert.Equal ("600", page.Totalcash.text);
		Assert.Equal ("Equip", equipment.Buytext.text);

		Currentupgradespage current = Currentupgradespage.Mee;
		// The current-upgrades tab sends the equipment set back to y -10 and shows the kits, with
		// the knife count of 3 seeded above.
		TapAndWait (page.Currentupgrades, 1);
		Assert.Equal (0f, current.Currentupgradesset.transform.position.y);
		Assert.Equal (-10f, equipment.Equipmentset.transform.position.y);
		Assert.True (current.Kitsset.activeSelf);
		Assert.Equal ("3", current.Knifecount.text);
		NoScriptErrors ();
	}

	[Fact]
	public void KnifeBombAndMedikitPanelsOpenSellPacksAndClose ()
	{
		Seed (1000);
		// One knife is seeded, so knife pack 2 brings the total to 3.
		PlayerPrefs.SetInt (Upgradepage.Knifesavailable, 1);
		Upgradepage page = BuildMenu ();
		Open (page);
		Buyclick kits = Buyclick.Mee;
		Currentupgradespage current = Currentupgradespage.Mee;
		var panels = new[] {
			new { Open = "Knifeupgrade", Panel = kits.Knifesset, Pack = kits.Buyknife2, Close = "Knifeclose", Key = Upgradepage.Knifesavailable, Count = current.Knifecount, Total = 3, Cash = 820 },
			new { Open = "Granadeupgrade", Panel = kits.Bombset, Pack = kits.Buybomb3, Close = "Bombclose", Key = Upgradepage.Bombsavailable, Count = current.Bombcount, Total = 3, Cash = 420 },
			new { Open = "Medikitupgrade", Panel = kits.Medikit, Pack = kits.Buymed1, Close = "Medikitclose", Key = Upgradepage.Medikitavailable, Count = current.Medikitcount, Total = 1, Cash = 300 },
		};
		// For each panel: open it, buy a pack, check the saved count, the remaining cash, the
		// "Equipped" label and the count text, close it, and check the cash text.
		foreach (var p in panels) {
			TapAndWait (page.Currentupgrades.transform.Find (p.Open).gameObject);
			Assert.Equal (0f, p.Panel.transform.position.y);
			TapAndWait (p.Pack);
			Assert.Equal (p.Total, PlayerPrefs.GetInt (p.Key));
			Assert.Equal (p.Cash, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
			Assert.Equal ("Equipped", p.Pack.transform.Find ("Count").GetComponent<TextMesh> ().text);
			Assert.Equal ("" + p.Total, p.Count.text);
			TapAndWait (p.Panel.transform.Find (p.Close).gameObject);
			Assert.Equal (10f, p.Panel.transform.position.y);
			Assert.Equal ("" + p.Cash, page.Totalcash.text);
		}
		NoScriptErrors ();
	}

	[Fact]
	public void UnlockAllGunsOfferShowsWhileGunsRemainAndHidesOnceBought ()
	{
		Seed (100);
		Upgradepage page = BuildMenu ();
		page.Upgradeup ();
		Seconds (2);
		Assert.True (page.Unlockallguns.activeSelf);

		// Approves the next store purchase, so the unlock-all tap completes instead of being
		// logged as unpaid.
		GoogleIAB.TestApproveNext ();
		TapAndWait (page.Unlockallguns.transform.Find ("Storeunlockallguns").gameObject);
		Assert.Equal ("true", PlayerPrefs.GetString (Upgradepage.Puchaseallguns));
		Assert.False (page.Unlockallguns.activeSelf);

		// Reopening the screen after the purchase keeps the offer hidden.
		page.Upgradeup ();
		Seconds (2);
		Assert.False (page.Unlockallguns.activeSelf);
		NoScriptErrors ();
	}

	[Fact]
	public void UnlockAllGunsOfferStaysHiddenOnceAllTwelveGunsAreBoughtWithCash ()
	{
		// "111111" for both kinds means every gun is owned, so the offer is not shown even though
		// it was never bought.
		Seed (100, "111111", "111111");
		Upgradepage page = BuildMenu ();
		page.Upgradeup ();
		Seconds (2);
		Assert.False (page.Unlockallguns.activeSelf);
		NoScriptErrors ();
	}
}
