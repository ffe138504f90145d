using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Levelcomplete scene: rewards, unlocking, failing and skipping a mission.</summary>
public class LevelcompleteTests : Play
{
	public LevelcompleteTests ()
	{
		// Statics an earlier scene (or test) leaves behind.
		InappAlert.levelFailVisits = 0;
		InappAlert.upgradeVisits = 0;
		UIcontrol.Extrabonus = 0;
		Upgradepage.Isfromlevel = false;
		Pausescreen.Ismute = false;
		Levelselection.Selectedthemenumber = 0;
	}

	/// <summary>What the level hands on, as UIcontrol.Showlevelcompleted/Showlevelfail set it.</summary>
	static void Levelresult (string group, int level, int killed, int seconds, int headshots = 0)
	{
		Checklevelstatus.Showgroup = group;
		Levelselection.Selectedlevel = level;
		Checklevelstatus.Noofkilled = killed;
		Checklevelstatus.remainingDuration = seconds;
		Checklevelstatus.Noofheadshots = headshots;
		UIcontrol.Extrabonus = 100 * headshots;
	}

	/// <summary>
	/// The Levelcomplete scene: Checklevelstatus on its camera with the buttons it finds by name,
	/// the hint under its panel, Storepage, InappAlert with one pack, LCHint, CountTimer and the
	/// AdManager. Level n rewards 100n + 50 bonus; skipping level n costs 500n.
	/// </summary>
	static Checklevelstatus Levelcomplete ()
	{
		Camera cam = MainCamera ();
		var status = cam.gameObject.AddComponent<Checklevelstatus> ();
		const int levels = 30;
		status.Rewardalloted = Enumerable.Range (1, levels).Select (n => 100f * n).ToArray ();
		status.Bonusalloted = Enumerable.Repeat (50f, levels).ToArray ();
		status.Timebonusalloted = Enumerable.Repeat (20f, levels).ToArray ();
		status.Skipcostalloted = Enumerable.Range (0, levels + 1).Select (n => 500f * n).ToArray ();
		status.Levelobjectiveimg = Enumerable.Range (0, 25).Select (n => new Sprite ()).ToArray ();
		status.Eliminateimgsgrp = Enumerable.Range (0, 4).Select (n => new Sprite ()).ToArray ();
		status.Levelthemes = Enumerable.Range (0, 6).Select (n => new Sprite ()).ToArray ();
		status.Levelcontinue = Button ("Levelcontinue", new Vector3 (0, -3, 10));
		status.Continue = Button ("Continue", new Vector3 (-4, -3, 10));
		status.FContinue = Button ("FContinue", new Vector3 (-4, -3, 10));
		status.Fquit = Button ("Quit", new Vector3 (-4, 3, 10));
		status.Beatclose = Button ("Beatclose", new Vector3 (-6, 0, 10));
		status.Fskip = Button ("Skip", new Vector3 (4, -3, 10));
		status.Fskip.AddComponent<SpriteRenderer> ();
		status.Unlockalllevels = Button ("Unlockalllevls", new Vector3 (6, 3, 10));
		status.Unlockallguns = Button ("Unlockallguns", new Vector3 (6, 0, 10));
		var hint = new GameObject ("Hintimage").AddComponent<SpriteRenderer> ();
		hint.transform.parent = new GameObject ("Hint").transform;
		status.hintImage = hint;

		Make ("Store", typeof (Storepage)).GetComponent<Storepage> ().Cam = cam.gameObject;
		var alert = Make ("InappAlert", typeof (InappAlert)).GetComponent<InappAlert> ();
		alert.packs = new[] { new GameObject ("Pack1") };
		Make ("LCHint", typeof (LCHint));
		Make ("CountTimer", typeof (CountTimer));
		Make ("AdManager", typeof (AdManager));
		Simulation.Step ();
		return status;
	}

	static string Cashtext (Checklevelstatus status)
	{
		return status.Cashbtn.transform.Find ("Cashtext").GetComponent<TextMesh> ().text;
	}

	/// <summary>The victory page, then the results once its continue button is there.</summary>
	static Checklevelstatus Results ()
	{
		Checklevelstatus status = Levelcomplete ();
		Seconds (3);
		Tap (status.Levelcontinue);
		Seconds (1);
		return status;
	}

	// ---- 1. Mission complete --------------------------------------------------------------------

	[Fact]
	public void MissionCompleteShowsVictoryThenPaysTheRewardAddsEnergyAndUnlocksTheNextLevel ()
	{
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 1000);
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, 3);
		PlayerPrefs.SetInt ("GameLifes", 4);
		PlayerPrefs.SetInt (Upgradepage.Failcount, 2);
		Levelresult ("Levelcomplete", 3, 5, 125, 2);

		Checklevelstatus status = Levelcomplete ();
		Assert.True (status.Isvictoryshow);
		Assert.True (status.Victoryset.activeSelf);
		Assert.False (status.Failgroup.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt (Upgradepage.Failcount));
		Assert.Equal ("1000", Cashtext (status));

		Seconds (3);
		Tap (status.Levelcontinue);
		Seconds (1);
		Assert.False (status.Isvictoryshow);
		Assert.Equal (1350, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal ("1350", Cashtext (status));
		Assert.Equal ("300", status.Assignrewardtext.text);
		Assert.Equal ("50", status.Assignbonustext.text);
		Assert.Equal ("5", status.Assignkilledtext.text);
		Assert.Equal ("2", status.Assignheadshottext.text);
		Assert.Equal ("2 : 5", status.Assigndurationtext.text);
		Assert.Equal (5, PlayerPrefs.GetInt ("GameLifes"));
		Assert.Equal (4, PlayerPrefs.GetInt (Upgradepage.Levelsunlocked));
		NoScriptErrors ();
	}

	[Fact]
	public void ReplayingAnOlderLevelPaysButUnlocksNothing ()
	{
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 0);
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, 5);
		Levelresult ("Levelcomplete", 2, 4, 30);
		Results ();
		Assert.Equal (250, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal (5, PlayerPrefs.GetInt (Upgradepage.Levelsunlocked));
		NoScriptErrors ();
	}

	// ---- 2. Continue ----------------------------------------------------------------------------

	[Fact]
	public void ContinueGoesToTheMenuThroughLoadingAfterASecondAsComingFromALevel ()
	{
		Levelresult ("Levelcomplete", 1, 3, 60);
		Checklevelstatus status = Results ();
		Tap (status.Continue);
		Seconds (0.9f);
		Assert.Empty (Loaded);
		Seconds (0.2f);
		Assert.Equal (new[] { "Loading" }, Loaded);
		Assert.Equal ("Menu", Loading.Levelname);
		Assert.True (Upgradepage.Isfromlevel);
		NoScriptErrors ();
	}

	[Fact]
	public void BeatcloseAlsoGoesToTheMenu ()
	{
		Levelresult ("Levelcomplete", 1, 3, 60);
		Checklevelstatus status = Results ();
		Tap (status.Beatclose);
		Seconds (1.1f);
		Assert.Equal (new[] { "Loading" }, Loaded);
		Assert.Equal ("Menu", Loading.Levelname);
		NoScriptErrors ();
	}

	[Fact]
	public void QuitOnTheFailPageGoesToTheMenuAsNotComingFromALevel ()
	{
		Levelresult ("Levelfail", 1, 0, 10);
		Checklevelstatus status = Levelcomplete ();
		Seconds (3);
		Tap (status.Fquit);
		Seconds (1.1f);
		Assert.Equal (new[] { "Loading" }, Loaded);
		Assert.Equal ("Menu", Loading.Levelname);
		Assert.False (Upgradepage.Isfromlevel);
		NoScriptErrors ();
	}

	// ---- 3. Mission failed ----------------------------------------------------------------------

	[Fact]
	public void MissionFailedShowsKillsTimeAndHintCountsTheFailAndOffersTheInappAlertOnTheThirdFail ()
	{
		PlayerPrefs.SetInt (Upgradepage.Failcount, 2);
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, 4);
		InappAlert.levelFailVisits = 2;   // two fail screens earlier in this session
		Levelresult ("Levelfail", 4, 2, 65, 2);

		Checklevelstatus status = Levelcomplete ();
		Seconds (3);
		Assert.True (status.Failgroup.activeSelf);
		Assert.False (status.Completegroup.activeSelf);
		Assert.Equal ("2", status.FAssignkilledtext.text);
		Assert.Equal ("1 : 5", status.FAssigndurationtext.text);
		Assert.Equal (3, PlayerPrefs.GetInt (Upgradepage.Failcount));
		// Reward 400 and the 200 headshot bonus, added as numbers.
		Assert.Equal ("600", status.Assignrewardtext.text);
		Assert.Same (LCHint.Instance.silencer, status.hintImage.sprite);
		Assert.Equal (LCHint.discriptions[0], status.hintTxt.text);
		Assert.True (InappAlert.Instance.gameObject.activeSelf);
		Assert.Equal (0, InappAlert.levelFailVisits);
		NoScriptErrors ();
	}

	[Fact]
	public void TheFirstFailOfASessionShowsNoInappAlert ()
	{
		Levelresult ("Levelfail", 1, 0, 10);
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
		Levelresult ("Levelfail", level, 0, 10);
		Checklevelstatus status = Levelcomplete ();
		Sprite[] sprites = { LCHint.Instance.silencer, LCHint.Instance.armour, LCHint.Instance.bombBarel };
		Assert.Same (sprites[hint], status.hintImage.sprite);
		Assert.Equal (LCHint.discriptions[hint], status.hintTxt.text);
		NoScriptErrors ();
	}

	// ---- 4. Skip a failed mission ---------------------------------------------------------------

	[Fact]
	public void SkipWithEnoughCashTakesTheCostUnlocksTheNextLevelAndDimsTheButton ()
	{
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 5000);
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, 6);
		Levelresult ("Levelfail", 6, 1, 20);
		Checklevelstatus status = Levelcomplete ();
		Assert.Equal ("3000 to skip this mission.", status.Assignamounttoskip.text);
		Seconds (3);
		Tap (status.Fskip);
		Seconds (0.5f);
		Assert.Equal (2000, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal (7, PlayerPrefs.GetInt (Upgradepage.Levelsunlocked));
		Assert.Equal ("2000", Cashtext (status));
		Assert.False (status.Fskip.GetComponent<BoxCollider> ().enabled);
		Assert.Equal (0.3f, status.Fskip.GetComponent<SpriteRenderer> ().color.a, 3);
		Assert.Empty (Loaded);
		NoScriptErrors ();
	}

	[Fact]
	public void SkipWithTooLittleCashOffersTheCoinPackAndChangesNothing ()
	{
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 1000);
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, 6);
		Levelresult ("Levelfail", 6, 1, 20);
		Checklevelstatus status = Levelcomplete ();
		Seconds (3);
		Tap (status.Fskip);
		Assert.Contains ("GoogleIAB.purchaseProduct coins_pack_6: unpaid", Debug.Messages);
		Assert.Equal (1000, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		Assert.Equal (6, PlayerPrefs.GetInt (Upgradepage.Levelsunlocked));
		Assert.True (status.Fskip.GetComponent<BoxCollider> ().enabled);
		NoScriptErrors ();
	}

	[Fact]
	public void SkipIsOfferedOnlyOnTheNewestLevel ()
	{
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, 6);
		Levelresult ("Levelfail", 5, 1, 20);
		Checklevelstatus status = Levelcomplete ();
		Assert.False (status.Fskip.activeSelf);
		NoScriptErrors ();
	}

	// ---- 5. Unlock-all buttons ------------------------------------------------------------------

	[Fact]
	public void UnlockAllButtonsHandThePurchaseToTheStoreAndUnpaidNothingUnlocks ()
	{
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, 3);
		PlayerPrefs.SetString (Upgradepage.Snippergunsunlocked, "100000");
		PlayerPrefs.SetString (Upgradepage.Puchasealllevels, "false");
		PlayerPrefs.SetString (Upgradepage.Puchaseallguns, "false");
		Levelresult ("Levelcomplete", 1, 3, 60);
		Checklevelstatus status = Results ();
		Tap (status.Unlockalllevels);
		Tap (status.Unlockallguns);
		Assert.Contains ("GoogleIAB.purchaseProduct unlock_all_levels: unpaid", Debug.Messages);
		Assert.Contains ("GoogleIAB.purchaseProduct unlock_all_guns: unpaid", Debug.Messages);
		Assert.Equal (3, PlayerPrefs.GetInt (Upgradepage.Levelsunlocked));
		Assert.Equal ("100000", PlayerPrefs.GetString (Upgradepage.Snippergunsunlocked));
		Assert.Equal ("false", PlayerPrefs.GetString (Upgradepage.Puchasealllevels));
		Assert.True (status.Unlockalllevels.activeSelf);
		Assert.True (status.Unlockallguns.activeSelf);
		NoScriptErrors ();
	}

	[Fact]
	public void AnApprovedUnlockAllLevelsUnlocksThemAndHidesItsButton ()
	{
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, 3);
		Levelresult ("Levelfail", 1, 0, 10);
		Checklevelstatus status = Levelcomplete ();
		Seconds (3);
		GoogleIAB.TestApproveNext ();
		Tap (status.Unlockalllevels);
		Assert.Equal (100, PlayerPrefs.GetInt (Upgradepage.Levelsunlocked));
		Assert.False (status.Unlockalllevels.activeSelf);
		Assert.True (status.Unlockallguns.activeSelf);
		NoScriptErrors ();
	}

	[Theory]
	[InlineData (100, "false", "111111", "111110", "false", false, true)]   // all levels unlocked; 11 guns
	[InlineData (4, "true", "111111", "111111", "false", false, false)]     // levels bought; 12 guns owned
	[InlineData (4, "false", "100000", "100000", "true", true, false)]      // guns bought
	public void UnlockAllButtonsHideOnceEverythingIsUnlockedOrBought (int levels, string levelsbought, string snipers, string assaults, string gunsbought, bool levelsshown, bool gunsshown)
	{
		PlayerPrefs.SetInt (Upgradepage.Levelsunlocked, levels);
		PlayerPrefs.SetString (Upgradepage.Puchasealllevels, levelsbought);
		PlayerPrefs.SetString (Upgradepage.Snippergunsunlocked, snipers);
		PlayerPrefs.SetString (Upgradepage.Assaultgunsunlocked, assaults);
		PlayerPrefs.SetString (Upgradepage.Puchaseallguns, gunsbought);
		Levelresult ("Levelcomplete", 1, 3, 60);
		Checklevelstatus status = Levelcomplete ();
		Assert.Equal (levelsshown, status.Unlockalllevels.activeSelf);
		Assert.Equal (gunsshown, status.Unlockallguns.activeSelf);
		NoScriptErrors ();
	}
}
