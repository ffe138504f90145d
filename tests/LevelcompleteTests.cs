using System.Linq;
using UnityEngine;
using Xunit;
using static Upgradepage;

/// <summary>The Levelcomplete scene: rewards, unlocking, failing and skipping a mission.</summary>
public class LevelcompleteTests : Play
{
	public LevelcompleteTests ()
	{
		InappAlert.levelFailVisits = 0;
		Isfromlevel = false;
		Pausescreen.Ismute = false;
		Levelselection.Selectedthemenumber = 0;
	}

	static int Get (string key) { return PlayerPrefs.GetInt (key); }
	static void Set (string key, int value) { PlayerPrefs.SetInt (key, value); }

	/// <summary>What the level hands on, as UIcontrol.Showlevelcompleted/Showlevelfail set it.</summary>
	static void Result (string group, int level, int killed, int seconds, int headshots = 0)
	{
		Checklevelstatus.Showgroup = group;
		Levelselection.Selectedlevel = level;
		Checklevelstatus.Noofkilled = killed;
		Checklevelstatus.remainingDuration = seconds;
		Checklevelstatus.Noofheadshots = headshots;
		UIcontrol.Extrabonus = 100 * headshots;
	}

	static GameObject Button (string name, float x, float y) { return Button (name, new Vector3 (x, y, 10)); }

	/// <summary>
	/// The scene: Checklevelstatus on its camera with the buttons it finds by name and the hint
	/// under its panel, Storepage, InappAlert (one pack), LCHint, CountTimer, AdManager. Level n
	/// rewards 100n + 50 bonus; skipping level n costs 500n.
	/// </summary>
	static Checklevelstatus Levelcomplete ()
	{
		Camera cam = MainCamera ();
		var c = cam.gameObject.AddComponent<Checklevelstatus> ();
		c.Rewardalloted = Enumerable.Range (1, 30).Select (n => 100f * n).ToArray ();
		c.Bonusalloted = c.Timebonusalloted = Enumerable.Repeat (50f, 30).ToArray ();
		c.Skipcostalloted = Enumerable.Range (0, 31).Select (n => 500f * n).ToArray ();
		c.Levelobjectiveimg = Enumerable.Range (0, 25).Select (n => new Sprite ()).ToArray ();
		c.Eliminateimgsgrp = c.Levelthemes = Enumerable.Range (0, 6).Select (n => new Sprite ()).ToArray ();
		c.Levelcontinue = Button ("Levelcontinue", 0, -3);
		c.Continue = Button ("Continue", -4, -3);
		c.FContinue = Button ("FContinue", -4, -3);
		c.Fquit = Button ("Quit", -4, 3);
		c.Beatclose = Button ("Beatclose", -6, 0);
		c.Fskip = Button ("Skip", 4, -3);
		c.Fskip.AddComponent<SpriteRenderer> ();
		c.Unlockalllevels = Button ("Unlockalllevls", 6, 3);
		c.Unlockallguns = Button ("Unlockallguns", 6, 0);
		c.hintImage = new GameObject ("Hintimage").AddComponent<SpriteRenderer> ();
		c.hintImage.transform.parent = new GameObject ("Hint").transform;
		Make ("Store", typeof (Storepage)).GetComponent<Storepage> ().Cam = cam.gameObject;
		Make ("InappAlert", typeof (InappAlert)).GetComponent<InappAlert> ().packs = new[] { new GameObject ("Pack1") };
		Make ("LCHint", typeof (LCHint));
		Make ("CountTimer", typeof (CountTimer));
		Make ("AdManager", typeof (AdManager));
		Simulation.Step ();
		return c;
	}

	static string Cashtext (Checklevelstatus c) { return c.Cashbtn.transform.Find ("Cashtext").GetComponent<TextMesh> ().text; }

	/// <summary>The victory page, then the results once its continue button is there.</summary>
	static Checklevelstatus Results ()
	{
		Checklevelstatus c = Levelcomplete ();
		Seconds (3);
		Tap (c.Levelcontinue);
		Seconds (1);
		return c;
	}

	// ---- 1. Mission complete --------------------------------------------------------------------

	[Fact]
	public void MissionCompleteShowsVictoryThenPaysTheRewardAddsEnergyAndUnlocksTheNextLevel ()
	{
		Set (Earnedcash, 1000);
		Set (Levelsunlocked, 3);
		Set ("GameLifes", 4);
		Set (Failcount, 2);
		Result ("Levelcomplete", 3, 5, 125, 2);
		Checklevelstatus c = Levelcomplete ();
		Assert.True (c.Isvictoryshow);
		Assert.True (c.Victoryset.activeSelf);
		Assert.False (c.Failgroup.activeSelf);
		Assert.Equal (0, Get (Failcount));
		Assert.Equal ("1000", Cashtext (c));

		Seconds (3);
		Tap (c.Levelcontinue);
		Tap (c.Levelcontinue);   // a second tap before the button has left pays nothing more
		Seconds (1);
		Assert.False (c.Isvictoryshow);
		Assert.Equal (1350, Get (Earnedcash));
		Assert.Equal ("1350", Cashtext (c));
		Assert.Equal ("300", c.Assignrewardtext.text);
		Assert.Equal ("50", c.Assignbonustext.text);
		Assert.Equal ("5", c.Assignkilledtext.text);
		Assert.Equal ("2", c.Assignheadshottext.text);
		Assert.Equal ("2 : 5", c.Assigndurationtext.text);
		Assert.Equal (5, Get ("GameLifes"));
		Assert.Equal (4, Get (Levelsunlocked));
		NoScriptErrors ();
	}

	[Fact]
	public void ReplayingAnOlderLevelPaysButUnlocksNothing ()
	{
		Set (Levelsunlocked, 5);
		Result ("Levelcomplete", 2, 4, 30);
		Results ();
		Assert.Equal (250, Get (Earnedcash));
		Assert.Equal (5, Get (Levelsunlocked));
		NoScriptErrors ();
	}

	// ---- 2. Continue ----------------------------------------------------------------------------

	[Fact]
	public void ContinueGoesToTheMenuThroughLoadingAfterASecondAsComingFromALevel ()
	{
		Result ("Levelcomplete", 1, 3, 60);
		Tap (Results ().Continue);
		Seconds (0.9f);
		Assert.Empty (Loaded);
		Seconds (0.2f);
		Assert.Equal (new[] { "Loading" }, Loaded);
		Assert.Equal ("Menu", Loading.Levelname);
		Assert.True (Isfromlevel);
		NoScriptErrors ();
	}

	[Fact]
	public void BeatcloseAlsoGoesToTheMenu ()
	{
		Result ("Levelcomplete", 1, 3, 60);
		Tap (Results ().Beatclose);
		Seconds (1.1f);
		Assert.Equal (new[] { "Loading" }, Loaded);
		Assert.Equal ("Menu", Loading.Levelname);
		NoScriptErrors ();
	}

	[Fact]
	public void QuitOnTheFailPageGoesToTheMenuAsNotComingFromALevel ()
	{
		Result ("Levelfail", 1, 0, 10);
		Checklevelstatus c = Levelcomplete ();
		Seconds (3);
		Tap (c.Fquit);
		Seconds (1.1f);
		Assert.Equal (new[] { "Loading" }, Loaded);
		Assert.Equal ("Menu", Loading.Levelname);
		Assert.False (Isfromlevel);
		NoScriptErrors ();
	}

	// ---- 3. Mission failed ----------------------------------------------------------------------

	[Fact]
	public void MissionFailedShowsKillsTimeAndHintCountsTheFailAndOffersTheInappAlertOnTheThirdFail ()
	{
		Set (Failcount, 2);
		Set (Levelsunlocked, 4);
		InappAlert.levelFailVisits = 2;   // two fail screens earlier in this session
		Result ("Levelfail", 4, 2, 65, 2);
		Checklevelstatus c = Levelcomplete ();
		Seconds (3);
		Assert.True (c.Failgroup.activeSelf);
		Assert.False (c.Completegroup.activeSelf);
		Assert.Equal ("2", c.FAssignkilledtext.text);
		Assert.Equal ("1 : 5", c.FAssigndurationtext.text);
		Assert.Equal (3, Get (Failcount));
		Assert.Equal ("600", c.Assignrewardtext.text);   // reward 400 and the 200 headshot bonus
		Assert.Same (LCHint.Instance.silencer, c.hintImage.sprite);
		Assert.Equal (LCHint.discriptions[0], c.hintTxt.text);
		Assert.True (InappAlert.Instance.gameObject.activeSelf);
		Assert.Equal (0, InappAlert.levelFailVisits);
		NoScriptErrors ();
	}

	[Fact]
	public void TheFirstFailOfASessionShowsNoInappAlert ()
	{
		Result ("Levelfail", 1, 0, 10);
		Levelcomplete ();
		Seconds (3);
		Assert.False (InappAlert.Instance.gameObject.activeSelf);
		Assert.Equal (1, InappAlert.levelFailVisits);
		NoScriptErrors ();
	}

	[Theory]
	[InlineData (19, 0)]   // a silencer level
	[InlineData (7, 2)]    // a barrel level
	[InlineData (9, 1)]    // any other level: armour
	public void TheFailHintFitsTheLevel (int level, int hint)
	{
		Result ("Levelfail", level, 0, 10);
		Checklevelstatus c = Levelcomplete ();
		Sprite[] sprites = { LCHint.Instance.silencer, LCHint.Instance.armour, LCHint.Instance.bombBarel };
		Assert.Same (sprites[hint], c.hintImage.sprite);
		Assert.Equal (LCHint.discriptions[hint], c.hintTxt.text);
		NoScriptErrors ();
	}

	// ---- 4. Skip a failed mission ---------------------------------------------------------------

	[Fact]
	public void SkipWithEnoughCashTakesTheCostUnlocksTheNextLevelAndDimsTheButton ()
	{
		Set (Earnedcash, 5000);
		Set (Levelsunlocked, 6);
		Result ("Levelfail", 6, 1, 20);
		Checklevelstatus c = Levelcomplete ();
		Assert.Equal ("3000 to skip this mission.", c.Assignamounttoskip.text);
		Seconds (3);
		Tap (c.Fskip);
		Seconds (0.5f);
		Assert.Equal (2000, Get (Earnedcash));
		Assert.Equal (7, Get (Levelsunlocked));
		Assert.Equal ("2000", Cashtext (c));
		Assert.False (c.Fskip.GetComponent<BoxCollider> ().enabled);
		Assert.Equal (0.3f, c.Fskip.GetComponent<SpriteRenderer> ().color.a, 3);
		Assert.Empty (Loaded);
		NoScriptErrors ();
	}

	[Fact]
	public void SkipWithTooLittleCashOffersTheCoinPackAndChangesNothing ()
	{
		Set (Earnedcash, 1000);
		Set (Levelsunlocked, 6);
		Result ("Levelfail", 6, 1, 20);
		Checklevelstatus c = Levelcomplete ();
		Seconds (3);
		Tap (c.Fskip);
		Assert.Contains ("GoogleIAB.purchaseProduct coins_pack_6: unpaid", Debug.Messages);
		Assert.Equal (1000, Get (Earnedcash));
		Assert.Equal (6, Get (Levelsunlocked));
		Assert.True (c.Fskip.GetComponent<BoxCollider> ().enabled);
		NoScriptErrors ();
	}

	[Fact]
	public void SkipIsOfferedOnlyOnTheNewestLevel ()
	{
		Set (Levelsunlocked, 6);
		Result ("Levelfail", 5, 1, 20);
		Assert.False (Levelcomplete ().Fskip.activeSelf);
		NoScriptErrors ();
	}

	// ---- 5. Unlock-all buttons ------------------------------------------------------------------

	[Fact]
	public void UnlockAllButtonsHandThePurchaseToTheStoreAndUnpaidNothingUnlocks ()
	{
		Set (Levelsunlocked, 3);
		PlayerPrefs.SetString (Snippergunsunlocked, "100000");
		Result ("Levelcomplete", 1, 3, 60);
		Checklevelstatus c = Results ();
		Tap (c.Unlockalllevels);
		Tap (c.Unlockallguns);
		Assert.Contains ("GoogleIAB.purchaseProduct unlock_all_levels: unpaid", Debug.Messages);
		Assert.Contains ("GoogleIAB.purchaseProduct unlock_all_guns: unpaid", Debug.Messages);
		Assert.Equal (3, Get (Levelsunlocked));
		Assert.Equal ("100000", PlayerPrefs.GetString (Snippergunsunlocked));
		Assert.NotEqual ("true", PlayerPrefs.GetString (Puchasealllevels));
		Assert.True (c.Unlockalllevels.activeSelf);
		Assert.True (c.Unlockallguns.activeSelf);
		NoScriptErrors ();
	}

	[Fact]
	public void AnApprovedUnlockAllLevelsUnlocksThemAndHidesItsButton ()
	{
		Set (Levelsunlocked, 3);
		Result ("Levelfail", 1, 0, 10);
		Checklevelstatus c = Levelcomplete ();
		Seconds (3);
		GoogleIAB.TestApproveNext ();
		Tap (c.Unlockalllevels);
		Assert.Equal (100, Get (Levelsunlocked));
		Assert.False (c.Unlockalllevels.activeSelf);
		Assert.True (c.Unlockallguns.activeSelf);
		NoScriptErrors ();
	}

	[Theory]
	[InlineData (100, "false", "111111", "111110", "false", false, true)]   // all levels unlocked; 11 guns
	[InlineData (4, "true", "111111", "111111", "false", false, false)]     // levels bought; 12 guns owned
	[InlineData (4, "false", "100000", "100000", "true", true, false)]      // guns bought
	public void UnlockAllButtonsHideOnceEverythingIsUnlockedOrBought (int levels, string levelsbought, string snipers, string assaults, string gunsbought, bool levelsshown, bool gunsshown)
	{
		Set (Levelsunlocked, levels);
		PlayerPrefs.SetString (Puchasealllevels, levelsbought);
		PlayerPrefs.SetString (Snippergunsunlocked, snipers);
		PlayerPrefs.SetString (Assaultgunsunlocked, assaults);
		PlayerPrefs.SetString (Puchaseallguns, gunsbought);
		Result ("Levelcomplete", 1, 3, 60);
		Checklevelstatus c = Levelcomplete ();
		Assert.Equal (levelsshown, c.Unlockalllevels.activeSelf);
		Assert.Equal (gunsshown, c.Unlockallguns.activeSelf);
		NoScriptErrors ();
	}
}
