/*
 * Builds the Menu scene for each test through MenuScene, with first-launch saves, then plays the
 * coin store and the ad pages by tapping buttons in front of the main camera. Purchases go through
 * the test billing, which refuses each one as unpaid unless TestApproveNext approved the next
 * purchase. Results are read from PlayerPrefs and the page texts. Ads show only when
 * Advertisement.TestProvideAd has readied one. Objects that must not take taps, such as the guns,
 * sit far outside the camera's view.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The Menu scene the store and energy jobs play on: one camera carrying Levelselection,
/// Upgradepage, Armorpage and Equipmentpage (each raycasts from its own camera), and beside it
/// Storepage, Menusounds, Menupage, Currentupgradespage, Energuypage, GiftsPopUp, CountTimer, UpdateLives and AdManager.
/// </summary>
public abstract class MenuScene : Play
{
	/// <summary>
	/// BuildMenu sets these fields; the in-level test sets only Store.
	/// </summary>
	protected Camera Cam;
	protected Levelselection Map;
	protected Upgradepage Upgrade;
	protected Storepage Store;
	protected Menupage Menu;
	protected Energuypage Energy;
	protected TextMesh Timertext;
	/// <summary>The top bar of the upgrade page, where its buttons sit.</summary>
	protected Transform Topbar;

	protected MenuScene ()
	{
		// Static, so it is set back to false before every test.
		Upgradepage.Isfromlevel = false;
	}

	/// <summary>The saves Premenu writes on a first launch, with the given cash.</summary>
	protected static void Saves (int cash)
	{
		// The unlock strings hold one 0 or 1 per item: six for each gun list, with only the first
		// gun owned, six for the other upgrades and five for melee.
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, cash);
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, 1);
		PlayerPrefs.SetString (Upgradepage.Snippergunsunlocked, "100000");
		PlayerPrefs.SetString (Upgradepage.Assaultgunsunlocked, "100000");
		foreach (string key in new[] { Upgradepage.Snippergunammo, Upgradepage.Snippergunscope, Upgradepage.Snippergunsilent, Upgradepage.Assalutgunammo, Upgradepage.Assalutgunscope, Upgradepage.Assalutgunsilent, Upgradepage.Armorunlocked, Upgradepage.Equipmentunlocked })
			PlayerPrefs.SetString (key, "000000");
		PlayerPrefs.SetString (Upgradepage.Meleeunlocked, "00000");
		PlayerPrefs.SetString (Upgradepage.Puchasealllevels, "false");
		PlayerPrefs.SetString (Upgradepage.Puchaseallguns, "false");
		PlayerPrefs.SetString (Upgradepage.Discountpurchased, "false");
	}

	/// <summary>A gun of the upgrade page with one upgrade step of each kind.</summary>
	static GameObject Gun (bool sniper)
	{
		GameObject gun = Make (sniper ? "Sniper1" : "Assault1", typeof (Gunupgradesetup));
		// y 1000 keeps the gun and its cost buttons away from the camera's view, so no tap lands
		// on them.
		gun.transform.position = new Vector3 (0, 1000, 0);
		Gunupgradesetup g = gun.GetComponent<Gunupgradesetup> ();
		g.Issnipergun = sniper;
		// One upgrade step of each kind, each costing 500.
		g.Gunammocost = g.Gunscopecost = g.Gunsielncercost = new float[] { 500 };
		g.Reloadtime = g.Gunscopevalues = new float[] { 1 };
		g.Power = new float[] { 0.45f };
		g.Initialmagazines = "5";
		// Each cost text is moved under a button of its own at the gun's position.
		foreach (TextMesh t in new[] { g.Ammoscosttext, g.Scopecosttext, g.Silencercosttext })
			t.transform.parent = Button (t.name + "btn", gun.transform.position).transform;
		return gun;
	}

	/// <summary>A button of the store page, which waits off screen (y 10) until opened.</summary>
	protected GameObject StoreButton (string name, float x, float y)
	{
		// z 10 puts the button in front of the camera once the store set reaches y 0, and
		// parenting makes the button slide with the set.
		return Button (name, Store.Storeset.transform.position + new Vector3 (x, y, 10), Store.Storeset.transform);
	}

	protected void BuildMenu ()
	{
		Cam = MainCamera ();
		Map = Cam.gameObject.AddComponent<Levelselection> ();
		Upgrade = Cam.gameObject.AddComponent<Upgradepage> ();
		Upgrade.Sniperguns = new[] { Gun (true) };
		Upgrade.Assaultguns = new[] { Gun (false) };
		Armorpage armor = Cam.gameObject.AddComponent<Armorpage> ();
		armor.Nameofarmors = armor.Detail1 = armor.Detail2 = armor.Detail3 = new[] { "" };

		Store = Make ("Store", typeof (Storepage)).GetComponent<Storepage> ();
		Store.Cam = Cam.gameObject;
		Store.Storeset.transform.parent = Store.transform;
		// y 10 is the hidden position; opening slides the set to y 0, as the first store test
		// checks.
		Store.Storeset.transform.position = new Vector3 (0, 10, 0);
		Store.Storeclose = StoreButton ("Storeclose", 3, 3);
		Store.Storebuy3 = StoreButton ("Storebuy3", -2, 0);
		Store.Availableamount.transform.parent = Store.Storeset.transform;

		Menusounds sounds = Make ("Menusounds", typeof (Menusounds)).GetComponent<Menusounds> ();
		sounds.Clips = Enumerable.Range (0, 4).Select (i => new AudioClip ()).ToArray ();
		Menu = Make ("Menupage", typeof (Menupage)).GetComponent<Menupage> ();
		Menu.Cam = Cam.gameObject;
		Make ("Currentupgrades", typeof (Currentupgradespage));
		Equipmentpage equipment = Cam.gameObject.AddComponent<Equipmentpage> ();
		equipment.Nameofequipments = equipment.Detail1 = equipment.Detail2 = equipment.Detail3 = new[] { "" };
		Make ("Gifts", typeof (GiftsPopUp));

		Energy = Make ("Energy", typeof (Energuypage)).GetComponent<Energuypage> ();
		Energy.Energyset.transform.parent = Energy.transform;
		// One bar per life, 1 to CountTimer.Maxlives, placed at z 500 under the energy set.
		Energy.Bars = Enumerable.Range (1, CountTimer.Maxlives).Select (i => Button ("Bar" + i, new Vector3 (i, 0, 500), Energy.Energyset.transform)).ToArray ();
		Make ("CountTimer", typeof (CountTimer));
		UpdateLives lives = Make ("UpdateLives", typeof (UpdateLives)).GetComponent<UpdateLives> ();
		Timertext = new GameObject ("Timertext").AddComponent<TextMesh> ();
		// UpdateLives writes its timer and lives into these texts, and Timertext is kept so tests
		// can read it.
		lives.TimerTexts = new[] { Timertext.gameObject };
		lives.LivesTexts = new[] { new GameObject ("Livestext").AddComponent<TextMesh> ().gameObject };

		Make ("AdManager", typeof (AdManager));
		Topbar = new GameObject ("Upgrade").transform;
		// One frame runs every script's start with the saves already written.
		Simulation.Step ();
	}

	/// <summary>
	/// Counts the energy bars that are active.
	/// </summary>
	protected static int ActiveBars (Energuypage page) { return page.Bars.Count (b => b.activeSelf); }
}

/// <summary>Issue 5: the coin store, purchases and ads (Storepage and AdManager).</summary>
public class StoreTests : MenuScene
{
	/// <summary>
	/// The top-bar button that opens the store.
	/// </summary>
	GameObject Cashbtn;

	void OpenStore ()
	{
		Saves (100);
		BuildMenu ();
		Cashbtn = Button ("Cashbtn", new Vector3 (3, 4, 10), Topbar);
		Tap (Cashbtn);
		// One second lets the store finish sliding in.
		Seconds (1);
	}

	[Fact]
	public void CashButtonShowsTheStoreWithTheSavedCashAndCloseHidesIt ()
	{
		Saves (2500);
		BuildMenu ();
		Cashbtn = Button ("Cashbtn", new Vector3 (3, 4, 10), Topbar);
		Tap (Cashbtn);
		Seconds (1);
		Assert.True (Store.Isshowing);
		// Storeset has reached y 0 (to 3 decimals) and shows the saved cash. Closing slides it
		// back to y 10 without loading any scene.
		Assert.Equal (0, Store.Storeset.transform.position.y, 3);
		Assert.Equal ("2500", Store.Availableamount.text);
		Tap (Store.Storeclose);
		Seconds (1);
		Assert.False (Store.Isshowing);
		Assert.Equal (10, Store.Storeset.transform.position.y, 3);
		Assert.Empty (Loaded);
		NoScriptErrors ();
	}

	[Fact]
	public void InALevelTheStoreDisablesTheControlsAndFreezesTheGameOnceShown ()
	{
		Saves (100);
		PlayerPrefs.SetInt (Upgradepage.Knifesavailable, 3);
		Camera cam = MainCamera ();
		// The level's controls script; its own Start needs the whole level, so only its Awake runs.
		UIcontrol controls = Make ("UIcontrol", typeof (UIcontrol)).GetComponent<UIcontrol> ();
		controls.enabled = false;
		Store = Make ("Store", typeof (Storepage)).GetComponent<Storepage> ();
		Store.Cam = cam.gameObject;
		Store.Storeset.transform.position = new Vector3 (0, 10, 0);
		Store.Storeclose = StoreButton ("Storeclose", 3, 3);
		// In a level the cash button stands alone, not under Topbar.
		GameObject cashbtn = Button ("Cashbtn", new Vector3 (3, 4, 10));
		Simulation.Step ();

		Tap (cashbtn);
		// The store shows at once. The controls move back to z -200, and their camera draws only
		// the UInew layer.
		Assert.True (Store.Isshowing);
		Assert.Equal (-200, controls.UIcontrolsgrp.transform.position.z);
		Assert.Equal (1 << LayerMask.NameToLayer ("UInew"), controls.Cam.cullingMask);
		Seconds (0.85f);
		// Time freezes between 0.85 s and 1 s after the tap, once the store has slid in.
		Assert.Equal (1, Time.timeScale);
		Seconds (0.15f);
		Assert.Equal (0, Time.timeScale);

		Tap (Store.Storeclose);
		Assert.False (Store.Isshowing);
		// Closing restores time at once and writes the saved three knives back into the controls'
		// text.
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("3", controls.Availableknifes.text);
		NoScriptErrors ();
	}

	[Fact]
	public void UnpaidCoinPackLeavesTheCashUnchanged ()
	{
		OpenStore ();
		Tap (Store.Storebuy3);
		Seconds (1);
		Assert.Contains ("GoogleIAB.purchaseProduct coins_pack_3: unpaid", Debug.Messages);
		Assert.Equal (100, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal ("100", Store.Availableamount.text);
		NoScriptErrors ();
	}

	[Fact]
	public void ApprovedCoinPackAddsItsCoinsOnceAndTheScreensShowThem ()
	{
		OpenStore ();
		GoogleIAB.TestApproveNext ();
		Tap (Store.Storebuy3);
		// 100 + 7500 = 7600, so coins_pack_3 adds 7500, and both the store text and the upgrade
		// page text show the new total.
		Assert.Equal (7600, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal ("7600", Store.Availableamount.text);
		Assert.Equal ("7600", Upgrade.Totalcash.text);
		// The approval was for one purchase: the next one is unpaid again.
		Tap (Store.Storebuy3);
		Assert.Equal (7600, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		NoScriptErrors ();
	}

	[Fact]
	public void ApprovedDiscountOfferIsStoredAndAddsItsCoins ()
	{
		OpenStore ();
		GameObject discount = StoreButton ("Storediscount", 0, -3);
		GoogleIAB.TestApproveNext ();
		Tap (discount);
		Assert.Equal ("true", PlayerPrefs.GetString (Upgradepage.Discountpurchased));
		// 100 + 25000 = 25100, and the offer is marked as bought.
		Assert.Equal (25100, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		NoScriptErrors ();
	}

	[Fact]
	public void ApprovedUnlockAllOpensEveryLevelAndOwnsEveryGunAndHidesTheOffers ()
	{
		OpenStore ();
		GameObject level = new GameObject ("Level50");
		level.AddComponent<SpriteRenderer> ();
		// A level on the map, so unlocking everything can be seen to give it the Unlocked sprite.
		level.transform.parent = Map.Levels.transform;
		// The offers as the map and the upgrade page show them, their popups closed.
		Map.Unlockalllevelsbtn.SetActive (true);
		Map.Unlockalllevelspopup.SetActive (false);
		Upgrade.Unlockallguns.SetActive (true);
		GameObject levels = StoreButton ("Storeunlockalllevels", 2, -3);
		GameObject guns = StoreButton ("Storeunlockallguns", 3, -3);

		GoogleIAB.TestApproveNext ();
		Tap (levels);
		Assert.Equal ("true", PlayerPrefs.GetString (Upgradepage.Puchasealllevels));
		// Levels unlock up to 100 while the guns' flag stays false: each offer grants only its own
		// items.
		Assert.Equal (100, PlayerPrefs.GetInt (Upgradepage.Levelsunlocked));
		Assert.Same (Map.Unlocked, level.GetComponent<SpriteRenderer> ().sprite);
		Assert.False (Map.Unlockalllevelsbtn.activeSelf);
		Assert.Equal ("false", PlayerPrefs.GetString (Upgradepage.Puchaseallguns));

		GoogleIAB.TestApproveNext ();
		Tap (guns);
		Assert.Equal ("true", PlayerPrefs.GetString (Upgradepage.Puchaseallguns));
		// Every gun of both kinds is owned, and the cash stays 100 because no coins are added.
		Assert.Equal ("111111", PlayerPrefs.GetString (Upgradepage.Snippergunsunlocked));
		Assert.Equal ("111111", PlayerPrefs.GetString (Upgradepage.Assaultgunsunlocked));
		Assert.False (Upgrade.Unlockallguns.activeSelf);
		Assert.Equal (100, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		NoScriptErrors ();
	}

	[Fact]
	public void UnpaidUnlockAllGrantsNothing ()
	{
		OpenStore ();
		Map.Unlockalllevelspopup.SetActive (false);
		// Refused as unpaid: nothing is marked bought, and the unlocked levels stay at 1.
		Tap (StoreButton ("Storeunlockalllevels", 2, -3));
		Assert.Equal ("false", PlayerPrefs.GetString (Upgradepage.Puchasealllevels));
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Levelsunlocked));
		NoScriptErrors ();
	}

	[Fact]
	public void WithNoAdReadyNoPageShowsOneAndPlayGoesOn ()
	{
		Saves (100);
		BuildMenu ();
		foreach (AdManager.PageType page in System.Enum.GetValues (typeof (AdManager.PageType)))
			AdManager.instance.RunActions (page, 3, 5);
		Seconds (1);
		Assert.DoesNotContain (Debug.Messages, m => m.StartsWith ("Advertisement.Show"));
		Assert.Equal (1, Time.timeScale);
		Assert.Empty (Loaded);
		NoScriptErrors ();
	}

	[Fact]
	public void AReadyAdIsShownOnThePageThatAsks ()
	{
		Saves (100);
		BuildMenu ();
		Advertisement.TestProvideAd (ShowResult.Finished);
		// The ready ad is shown for page LC and used up, so IsReady is false afterwards.
		AdManager.instance.RunActions (AdManager.PageType.LC, 3, 5);
		Assert.Contains ("Ad ended: Finished", Debug.Messages);
		Assert.False (Advertisement.IsReady (null));
		NoScriptErrors ();
	}
}
