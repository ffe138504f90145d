using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Menu scene: the main page, the level map and its mission popup, the rate popup and the menu sounds.</summary>
public class MenuTests : Play
{
	public MenuTests ()
	{
		Upgradepage.Isfromlevel = false;
		Upgradepage.Isvisited = false;
		Upgradepage.Isnativepopupshown = false;
		Upgradepage.Upgradecount = 0;
		Levelselection.Selectedlevel = 0;
		Levelselection.Levelcount = 0;
		Levelselection.Isratepopupshowned = false;
		InappAlert.upgradeVisits = 0;
		Menupage.Previousscene = "";
		Loading.Levelname = "";
	}

	/// <summary>The scripts of the Menu scene and the objects the tests tap and read.</summary>
	sealed class Scene
	{
		public Camera Cam;
		public Levelselection Map;
		public Upgradepage Upgrade;
		public Menupage Main;
		public Menusounds Sounds;
		public GameObject MenuPlay;
		public GameObject Level (int n) { return Map.Levels.transform.FindChild ("Level" + n).gameObject; }
		public GameObject Popup (string name) { return Map.Levelselpopupobj.transform.FindChild (name).gameObject; }
		public AudioSource Audio (GameObject source) { return source.GetComponent<AudioSource> (); }
	}

	/// <summary>Progress as the first launch (Premenu) writes it, with the given levels unlocked.</summary>
	static void SavedProgress (int unlocked)
	{
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, unlocked);
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 100);
		PlayerPrefs.SetString (Upgradepage.Snippergunsunlocked, "100000");
		PlayerPrefs.SetString (Upgradepage.Assaultgunsunlocked, "100000");
		foreach (string key in new[] { Upgradepage.Snippergunammo, Upgradepage.Snippergunscope, Upgradepage.Snippergunsilent,
			Upgradepage.Assalutgunammo, Upgradepage.Assalutgunscope, Upgradepage.Assalutgunsilent, Upgradepage.Armorunlocked, Upgradepage.Equipmentunlocked })
			PlayerPrefs.SetString (key, "000000");
		PlayerPrefs.SetString (Upgradepage.Puchasealllevels, "false");
		PlayerPrefs.SetString (Upgradepage.Puchaseallguns, "false");
	}

	/// <summary>Puts a scene object under a parent at a local position, tappable when asked.</summary>
	static GameObject Put (GameObject go, GameObject parent, float x, float y, bool tappable = true)
	{
		if (tappable) go.AddComponent<BoxCollider> ();
		go.transform.SetParent (parent.transform, false);
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	static string[] Texts (string prefix, int count) { return Enumerable.Range (1, count).Select (i => prefix + i).ToArray (); }

	/// <summary>A gun of the upgrade screen with one upgrade level of each kind; its cost buttons lie off screen.</summary>
	static GameObject Gun (string name, bool sniper)
	{
		var g = Make (name, typeof (Gunupgradesetup)).GetComponent<Gunupgradesetup> ();
		g.Issnipergun = sniper;
		g.Gunammocost = new float[] { 500 }; g.Gunammovalues = new float[] { 8 }; g.Reloadtime = new float[] { 2 };
		g.Gunscopecost = new float[] { 500 }; g.Gunscopevalues = new float[] { 2 }; g.Stability = new float[] { 50 }; g.Power = new float[] { 0.45f };
		g.Gunsielncercost = new float[] { 500 }; g.Gunsilentvalue = new float[] { 1 };
		g.Initialmagazines = "5";
		foreach (TextMesh cost in new[] { g.Ammoscosttext, g.Scopecosttext, g.Silencercosttext })
			cost.transform.SetParent (Button (cost.name + "btn", new Vector3 (50, 50, 0)).transform, false);
		return g.gameObject;
	}

	/// <summary>
	/// The Menu scene with the given levels unlocked out of five: Levelselection, Upgradepage, Armorpage (and
	/// Equipmentpage, which raycasts from its own camera like its twin) on the main camera, Menupage, Menusounds
	/// and Storepage beside them. Levels lie along y -3, the mission popup and the rate popup wait above the
	/// screen, the top bar and the main page's button are where the scene has them.
	/// </summary>
	static Scene BuildMenu (int unlocked)
	{
		SavedProgress (unlocked);
		var s = new Scene ();
		var root = new GameObject ("Menuscene");
		s.Cam = MainCamera ();
		s.Cam.transform.position = new Vector3 (0, 0, -10);
		GameObject camera = s.Cam.gameObject;
		camera.SetActive (false);
		s.Map = camera.AddComponent<Levelselection> ();
		s.Upgrade = camera.AddComponent<Upgradepage> ();
		var armor = camera.AddComponent<Armorpage> ();
		var equipment = camera.AddComponent<Equipmentpage> ();

		Levelselection m = s.Map;
		Put (m.Levels, m.Levelset, 0, 0, false);
		for (int i = 1; i <= 5; i++) {
			var level = new GameObject ("Level" + i);
			level.AddComponent<SpriteRenderer> ();
			Put (level, m.Levels, -8 + 2 * i, -3);
		}
		m.Levelselpopupobj.transform.SetParent (root.transform, false);
		m.Levelselpopupobj.transform.position = new Vector3 (0, 20, 0);
		m.Popupclosebtn.name = "Popclose";
		m.Playbtn.name = "Play";
		m.Upgradebtn1.name = "Upgradesniper";
		m.Upgradebbtn2.name = "Upgradeassault";
		Put (m.Bg, m.Levelselpopupobj, -5, 2);
		Put (m.Popupclosebtn, m.Levelselpopupobj, 5, 3);
		Put (m.Playbtn, m.Levelselpopupobj, 4, 1);
		Put (m.Upgradebtn1, m.Levelselpopupobj, 0, 1);
		Put (m.Upgradebbtn2, m.Levelselpopupobj, -2, 1);
		Put (m.Backbtn, Put (new GameObject ("Mapui"), root, 0, 0, false), -10, 4);
		Put (m.Ratepopupset, root, 0, 30, false);
		Put (m.Ratego, m.Ratepopupset, 2, -2);
		Put (m.Rateclose, m.Ratepopupset, 6, 3);
		m.Unlockalllevelspopup.SetActive (false);
		foreach (GameObject bar in new[] { m.Energy, m.Levelnumberset, m.Storebtn }) bar.transform.position = new Vector3 (0, 10, 0);
		// The map's tables: 25 themes, 50 mission texts, a reward per level.
		m.Selectedtheme = Enumerable.Range (1, 25).Select (i => (float)i).ToArray ();
		m.Enemyiconpositions1 = new Vector3[25]; m.Enemyiconpositions2 = new Vector3[25];
		m.Assingememyicon1 = new Sprite[25]; m.Assingenemyicon2 = new Sprite[25];
		m.Assignlocationicon = Texts ("Location", 25).Select (n => new Sprite { name = n }).ToArray ();
		m.Assignlocationname = Texts ("Location ", 25);
		m.Assignfindtext = Texts ("Find target ", 50);
		m.Assignkilltext = Texts ("Kill target ", 50);
		m.Assignrewardamount = Enumerable.Range (1, 5).Select (i => "" + i * 250).ToArray ();

		Upgradepage u = s.Upgrade;
		u.Sniperguns = new[] { Gun ("Sniper1", true) };
		u.Assaultguns = new[] { Gun ("Assault1", false) };
		u.Snipergunnames = new[] { "Sniper One" };
		u.Assaultgunnames = new[] { "Assault One" };
		u.Energy = m.Energy; u.Levelnumberset = m.Levelnumberset; u.Storebtn = m.Storebtn;
		u.Backbtn.name = "Upgradebackbtn";
		Put (u.Backbtn, Put (new GameObject ("Upgradeui"), root, 0, 0, false), -30, 4);
		armor.Nameofarmors = armor.Armornamestext = new[] { "Vest" };
		armor.Detail1 = armor.Detail2 = armor.Detail3 = new[] { "10" };
		equipment.Nameofequipments = new[] { "Goggles" };
		equipment.Detail1 = equipment.Detail2 = equipment.Detail3 = new[] { "1" };
		camera.SetActive (true);

		s.Main = Make ("Menupage", typeof (Menupage)).GetComponent<Menupage> ();
		s.Main.Cam = camera;
		Put (s.Main.Menuset, root, 0, 0, false);
		s.MenuPlay = Put (new GameObject ("Menu_Play"), s.Main.Menuset, 0, -1);
		s.Sounds = Make ("Menusounds", typeof (Menusounds)).GetComponent<Menusounds> ();
		foreach (GameObject music in new[] { s.Sounds.Menubg, s.Sounds.Menuintro, s.Sounds.Menuintro2, s.Sounds.Flagsound, s.Sounds.Levelselbg }) {
			s.Audio (music).clip = new AudioClip { name = music.name };
			s.Audio (music).loop = true;
		}
		s.Audio (s.Sounds.Levelpopupopen).clip = new AudioClip ();
		s.Sounds.Clips = Texts ("Click", 5).Select (n => new AudioClip { name = n }).ToArray ();
		Make ("Storepage", typeof (Storepage)).GetComponent<Storepage> ().Cam = camera;
		return s;
	}

	/// <summary>A second on the main page, then Menu_Play, and the map takes taps.</summary>
	static void OpenMap (Scene s)
	{
		Seconds (1);
		Tap (s.MenuPlay);
		Seconds (2);
	}

	static float Y (GameObject go) { return go.transform.position.y; }

	[Fact]
	public void LevelMapShowsUnlockedLevelsAndBringsInTheTopBar ()
	{
		Scene s = BuildMenu (3);
		OpenMap (s);
		Assert.Equal (0, Y (s.Map.Levelset), 3);
		Assert.Equal (10, Y (s.Main.Menuset), 3);
		for (int n = 1; n <= 5; n++)
			Assert.Same (n <= 3 ? s.Map.Unlocked : s.Map.Locked, s.Level (n).GetComponent<SpriteRenderer> ().sprite);
		Assert.Equal (10, Y (s.Map.Energy), 3);
		Seconds (3);
		Assert.Equal (3.67, Y (s.Map.Energy), 3);
		Assert.Equal (3.63, Y (s.Map.Levelnumberset), 3);
		Assert.Equal (3.67, Y (s.Map.Storebtn), 3);
		Assert.Equal ("3", s.Upgrade.Levelnumtext.text);
		NoScriptErrors ();
	}

	[Fact]
	public void TappingAnUnlockedLevelOpensItsBriefingAndBgOrPopcloseClosesIt ()
	{
		Scene s = BuildMenu (3);
		OpenMap (s);
		Tap (s.Level (2));
		Seconds (0.5f);
		Assert.Equal (0, Y (s.Map.Levelselpopupobj), 3);
		Assert.Equal ("Find target 2", s.Map.Findtext.text);
		Assert.Equal ("Kill target 2", s.Map.Killtarget.text);
		Assert.Equal ("500", s.Map.Cashtext.text);
		Assert.Equal ("Location 2", s.Map.Locationtext2.text);
		Assert.Same (s.Map.Assignlocationicon[1], s.Map.Location.GetComponent<SpriteRenderer> ().sprite);
		Assert.Equal (2, Levelselection.Selectedlevel);
		Assert.Equal ("LEVEL2", Loading.Levelname);
		Tap (s.Popup ("Bg"));
		Seconds (1);
		Assert.Equal (20, Y (s.Map.Levelselpopupobj), 3);

		Tap (s.Level (3));
		Seconds (0.5f);
		Assert.Equal (0, Y (s.Map.Levelselpopupobj), 3);
		Assert.Equal ("LEVEL3", Loading.Levelname);
		Tap (s.Popup ("Popclose"));
		Seconds (1);
		Assert.Equal (20, Y (s.Map.Levelselpopupobj), 3);
		NoScriptErrors ();
	}

	[Fact]
	public void TappingALockedLevelAsksTheStoreToUnlockAllAndUnpaidUnlocksNothing ()
	{
		Scene s = BuildMenu (3);
		Make ("AdManager", typeof (AdManager));
		OpenMap (s);
		Tap (s.Level (5));
		Seconds (0.5f);
		Assert.Equal (20, Y (s.Map.Levelselpopupobj), 3);
		Assert.Equal (0, Levelselection.Selectedlevel);
		Assert.Contains ("Buying " + InAppPurchaseManager.allSkus[8], Debug.Messages);
		Assert.Contains ("Purchase failed: unpaid", Debug.Messages);
		Seconds (2);
		Assert.Equal (3, PlayerPrefs.GetInt (Upgradepage.Levelsunlocked));
		Assert.Equal ("false", PlayerPrefs.GetString (Upgradepage.Puchasealllevels));
		Assert.Same (s.Map.Locked, s.Level (5).GetComponent<SpriteRenderer> ().sprite);
		// The tap cancelled the popup the map had scheduled for level 3: level 5 can't start from it.
		Assert.Equal (20, Y (s.Map.Levelselpopupobj), 3);
		Assert.NotEqual (5, Levelselection.Selectedlevel);
		Assert.NotEqual ("LEVEL5", Loading.Levelname);
		Tap (s.Level (3));
		Seconds (0.5f);
		Assert.Equal (0, Y (s.Map.Levelselpopupobj), 3);
		Assert.Equal ("Find target 3", s.Map.Findtext.text);
		Assert.Equal ("LEVEL3", Loading.Levelname);
		NoScriptErrors ();
	}

	[Fact]
	public void BackFromTheMapShowsLoadingThenTheMainMenuWithItsMusic ()
	{
		Scene s = BuildMenu (3);
		OpenMap (s);
		// Back while the highest unlocked level's popup and the unlock-all button are still due (3 s after the map): neither comes.
		Tap (s.Map.Backbtn);
		Assert.True (s.Main.Loadingset.activeSelf);
		Assert.Equal (10, Y (s.Main.Menuset), 3);
		Seconds (3.2f);
		Assert.Equal (10, Y (s.Map.Levelset), 3);
		Assert.Equal (20, Y (s.Map.Levelselpopupobj), 3);
		Assert.Equal (0, Y (s.Main.Menuset), 3);
		Assert.False (s.Main.Loadingset.activeSelf);
		Assert.Equal (0, s.Audio (s.Sounds.Levelselbg).volume, 3);
		Assert.True (s.Audio (s.Sounds.Menubg).isPlaying);
		Assert.Equal (1, s.Audio (s.Sounds.Menubg).volume, 3);
		Assert.False (s.Map.Unlockalllevelsbtn.activeSelf);
		// The main page takes its button again.
		Tap (s.MenuPlay);
		Seconds (2);
		Assert.Equal (0, Y (s.Map.Levelset), 3);
		NoScriptErrors ();
	}

	[Fact]
	public void PopupButtonsOpenTheUpgradeScreenOnTheirTabAndTheThirdPlayShowsTheInappAlert ()
	{
		Scene s = BuildMenu (3);
		var upgrades = Make ("Currentupgradespage", typeof (Currentupgradespage)).GetComponent<Currentupgradespage> ();
		upgrades.Bgs = new[] { new Sprite (), new Sprite () };
		var giftobject = new GameObject ("Gifts");
		giftobject.transform.position = new Vector3 (7, -4, 0);
		var gift = giftobject.AddComponent<GiftsPopUp> ();
		gift.Upgradepos = new Vector3 (6, 3, 0);
		var alert = Make ("InappAlert", typeof (InappAlert)).GetComponent<InappAlert> ();
		alert.packs = new[] { new GameObject ("Pack") };
		OpenMap (s);
		Upgradepage u = s.Upgrade;
		string[] buttons = { "Upgradeassault", "Upgradesniper", "Play", "Play", "Play" };
		for (int visit = 0; visit < buttons.Length; visit++) {
			// Back on the map the popup flag of the last visit is still set: the first tap on a level clears it.
			if (visit > 0) {
				Tap (s.Level (3));
				Seconds (1);
			}
			Tap (s.Level (3));
			Seconds (0.5f);
			Tap (s.Popup (buttons[visit]));
			Seconds (3.2f);
			bool sniper = buttons[visit] != "Upgradeassault";
			Assert.Equal (sniper ? "Sniper One" : "Assault One", u.Gunnameobj.text);
			Assert.Equal (2.21, Y (sniper ? u.Snipergunset : u.Assaultgunset), 3);
			Assert.NotEqual (2.21, Y (sniper ? u.Assaultgunset : u.Snipergunset), 3);
			Assert.Equal (1.87, Y (u.Gundetailset), 3);
			Assert.Equal (10, Y (s.Map.Levelset), 3);
			Assert.Equal ("Levelselection", Menupage.Previousscene);
			if (buttons[visit] == "Play")
				Assert.Equal (new Vector3 (6, 3, 0), giftobject.transform.position);
			Assert.Equal (visit == 4, alert.gameObject.activeSelf);

			Tap (u.Backbtn);
			Seconds (2);
			Assert.Equal (0, Y (s.Map.Levelset), 3);
			Assert.Equal (new Vector3 (7, -4, 0), giftobject.transform.position);
		}
		NoScriptErrors ();
	}

	[Fact]
	public void RatePopupOpensOnSpaceRatecloseClosesItAndRategoStoresRated ()
	{
		Scene s = BuildMenu (3);
		OpenMap (s);
		GameObject rate = s.Map.Ratepopupset;
		Key (KeyCode.Space);
		Seconds (1);
		Assert.Equal (0, rate.transform.localPosition.y, 3);
		// The close button grows in after 5 s; till then it has no width and a tap beside it hits nothing.
		var beside = new GameObject ("Beside");
		beside.transform.position = s.Map.Rateclose.transform.position + 3 * Vector3.left;
		Tap (beside);
		Seconds (1);
		Assert.Equal (0, rate.transform.localPosition.y, 3);
		Seconds (3.5f);
		Tap (s.Map.Rateclose);
		Seconds (1);
		Assert.Equal (30, rate.transform.localPosition.y, 3);
		Assert.False (PlayerPrefs.HasKey ("rated"));

		Key (KeyCode.Space);
		Seconds (1);
		Assert.Equal (0, rate.transform.localPosition.y, 3);
		Tap (s.Map.Ratego);
		Assert.Equal ("true", PlayerPrefs.GetString ("rated"));
		Seconds (1.5f);
		Assert.Equal (30, rate.transform.localPosition.y, 3);
		NoScriptErrors ();
	}

	[Fact]
	public void MenuMusicPlaysOnArrivalAndButtonsPlayTheirClip ()
	{
		Scene s = BuildMenu (1);
		Simulation.Step ();
		Assert.True (s.Audio (s.Sounds.Menubg).isPlaying);
		Assert.True (s.Audio (s.Sounds.Flagsound).isPlaying);
		Assert.False (s.Audio (s.Sounds.Levelselbg).isPlaying);
		Seconds (1);
		Tap (s.MenuPlay);
		AudioSource button = s.Audio (s.Sounds.Buttonsound);
		Assert.Same (s.Sounds.Clips[3], button.clip);
		Assert.True (button.isPlaying);
		// Going to the map fades the menu music out and the map music in.
		Seconds (3);
		Assert.True (s.Audio (s.Sounds.Levelselbg).isPlaying);
		Assert.Equal (1, s.Audio (s.Sounds.Levelselbg).volume, 3);
		Assert.Equal (0, s.Audio (s.Sounds.Menubg).volume, 3);
		NoScriptErrors ();
	}

	[Fact]
	public void ComingBackFromALevelOpensTheMapWithTheMapMusic ()
	{
		Upgradepage.Isfromlevel = true;
		Scene s = BuildMenu (2);
		Simulation.Step ();
		Assert.True (s.Audio (s.Sounds.Levelselbg).isPlaying);
		Assert.False (s.Audio (s.Sounds.Menubg).isPlaying);
		Seconds (2.5f);
		Assert.Equal (10, Y (s.Main.Menuset), 3);
		Assert.Equal (0, Y (s.Map.Levelset), 3);
		Assert.Equal (3.67, Y (s.Map.Energy), 3);
		NoScriptErrors ();
	}

	[Fact]
	public void ATapOverAnEnabledCanvasIsLeftToTheCanvas ()
	{
		Scene s = BuildMenu (3);
		OpenMap (s);
		var hud = new GameObject ("Hud");
		Canvas canvas = hud.AddComponent<Canvas> ();
		Button ("Panel", s.Level (2).transform.position + new Vector3 (0, 0, 5), hud.transform).layer = LayerMask.NameToLayer ("UI");
		Tap (s.Level (2));
		Seconds (0.5f);
		Assert.Equal (20, Y (s.Map.Levelselpopupobj), 3);
		Assert.Equal (0, Levelselection.Selectedlevel);
		canvas.enabled = false;
		Tap (s.Level (2));
		Seconds (0.5f);
		Assert.Equal (0, Y (s.Map.Levelselpopupobj), 3);
		Assert.Equal (2, Levelselection.Selectedlevel);
		NoScriptErrors ();
	}

	[Fact]
	public void OnAFourByThreeScreenTheMapBackButtonKeepsItsPlaceNearTheEdge ()
	{
		Screen.SetResolution (1024, 768, true);
		Scene s = BuildMenu (3);
		OpenMap (s);
		// Authored at x -6.26 for 16:9, where it lies at 14.8 % of the screen's width.
		Assert.Equal (0.148, s.Cam.WorldToViewportPoint (s.Map.Backbtn.transform.position).x, 3);
		Tap (s.Map.Backbtn);
		Seconds (2);
		Assert.Equal (0, Y (s.Main.Menuset), 3);
		NoScriptErrors ();
	}
}
