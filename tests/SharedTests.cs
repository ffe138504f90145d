/*
 * Plays the shared click handler and the backend services the way a player reaches them. Each test
 * builds only the objects its job needs, taps named buttons that carry onMouseDownFun, and lets
 * time pass. It then checks PlayerPrefs, which objects are active, the logged Debug lines and the
 * users stored on the Parse backend. The constructor sets the game's static flags back to known
 * values because every test shares them and the tests run one at a time. Buttons made in one test
 * sit at different x, so a later tap never lands on an earlier button.
 */
using System.Collections.Generic;
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The maker's shared buttons (onMouseDownFun) and services: exit overlay, backend user,
/// friends' progress, notifications.</summary>
public class SharedTests : Play
{
	/// <summary>
	/// Static fields are shared by all tests, so each flag the scripts read is reset here.
	/// Selectedlevel is 3 unless a test sets another value, as the quit test sets 12.
	/// </summary>
	public SharedTests ()
	{
		gameConfigs.ismoreGamesShowing = false;
		FBMainMenu.IsFBPopupOpened = false;
		FBMainMenu.IsShareOnLoggedIn = false;
		FBMainMenu.AppFriendIds.Clear ();
		GameConfigs2015.myQuits = null;
		GameConfigs2015.myOthers = null;
		InitializeParseUser.dataLoaded = false;
		SliderControlHorizontal.IsForcedHide = false;
		Match3LikePopups.IsFBscoreBeated = false;
		Levelselection.Selectedlevel = 3;
	}

	/// <summary>A named button carrying the shared click handler, in front of the main camera.</summary>
	static GameObject Shared (string name, float x = 0)
	{
		// z 5 puts the button in front of the main camera, which sits at the origin looking along
		// +z, so Tap's screen point lands on the collider.
		GameObject button = Button (name, new Vector3 (x, 0, 5));
		button.AddComponent<onMouseDownFun> ();
		return button;
	}

	/// <summary>A tap on a shared button, and the 0.3 s its punch plays before the action.</summary>
	static void Press (GameObject button)
	{
		Tap (button);
		// 0.32 s clears the 0.3 s punch with a small margin, so the button's action has run by the
		// time the caller checks.
		Seconds (0.32f);
	}

	/// <summary>
	/// This is an exact match against one whole logged line; partial matches need a predicate over
	/// Debug.Messages, as other tests use.
	/// </summary>
	static bool Logged (string line) { return Debug.Messages.Contains (line); }

	[Fact]
	public void ExitOverlayNoHidesItYesQuitsInviteCloseHidesTheInvite ()
	{
		// Tap turns positions into screen points through Camera.main, so every tapping test makes
		// the main camera first.
		MainCamera ();
		ExitPage page = Make ("ExitPage", typeof (ExitPage)).GetComponent<ExitPage> ();
		// The overlay is opened directly rather than by a button, and both its background and its
		// camera must be on before the buttons are tried.
		page.showNewExitU5 ();
		Assert.True (page.newExitBG.activeSelf && page.Exitcam.gameObject.activeSelf);

		Press (Shared ("ExitNo"));
		Assert.False (page.newExitBG.activeSelf);
		Assert.False (page.Exitcam.gameObject.activeSelf);
		// No must close the overlay without quitting, and the quit can only be seen as the logged
		// Application.Quit line.
		Assert.False (Logged ("Application.Quit"));

		// The overlay is reopened so Yes is pressed while it shows; x 2 keeps the new button clear
		// of ExitNo, which still sits at x 0.
		page.showNewExitU5 ();
		Press (Shared ("ExtiYes", 2));
		Assert.True (Logged ("Application.Quit"));

		// The invite page is another state of the same ExitPage. Its close hides all four invite
		// parts and brings the exit image back.
		page.ShowBGAskLives ();
		Press (Shared ("InviteClose", -2));
		Assert.False (page.BG.activeSelf || page.Close.activeSelf || page.Send.activeSelf || page.AllFriends.activeSelf);
		Assert.True (page.ExitImg.activeSelf);
		NoScriptErrors ();
	}

	[Fact]
	public void ShareTickBoxSwitchesTheShareOnNextAndItsMarks ()
	{
		MainCamera ();
		// This is set before the first frame so the page starts in its level-complete state.
		Checklevelstatus.Showgroup = "Levelcomplete";
		// The level-complete page, on its own camera that looks away from the buttons: only the
		// buttons' own click handler takes the taps.
		GameObject lc = Make ("LCcam", typeof (Camera), typeof (Checklevelstatus));
		lc.transform.position = new Vector3 (0, 100, 0);
		Checklevelstatus page = lc.GetComponent<Checklevelstatus> ();
		page.Levelobjectiveimg = new Sprite[25];
		page.Eliminateimgsgrp = new Sprite[4];
		page.Levelthemes = new Sprite[1];
		Levelselection.Selectedthemenumber = 0;
		// One frame runs the page's start, and sharing begins off.
		Simulation.Step ();
		Assert.False (page.shareOnNextBtn);

		// The untick box is the one shown while sharing is off, so tapping it turns sharing on and
		// swaps the marks. The tick box below does the reverse.
		Press (Shared ("untickShareBox"));
		Assert.True (page.shareOnNextBtn);
		Assert.True (page.shareTickMark.activeSelf);
		Assert.False (page.shareUnTickMark.activeSelf);

		Press (Shared ("tickShareBox", 2));
		Assert.False (page.shareOnNextBtn);
		Assert.False (page.shareTickMark.activeSelf);
		Assert.True (page.shareUnTickMark.activeSelf);
		NoScriptErrors ();
	}

	[Fact]
	public void RewardedVideoAddsOneEnergyBelowSixOnlyForAFinishedAd ()
	{
		MainCamera ();
		// The toast lives on gameConfigs and the VAds counter on GameConfigs2015.myOthers, so both
		// objects must exist before the video button is pressed.
		gameConfigs configs = Make ("gameConfigs", typeof (gameConfigs)).GetComponent<gameConfigs> ();
		Make ("GameConfigs2015", typeof (GameConfigs2015));
		GameObject video = Shared ("VideoBtn");
		// Three lives is below the cap of six that the last part of this test checks.
		PlayerPrefs.SetInt ("GameLifes", 3);

		// No ad ready: nothing happens.
		Press (video);
		Assert.Equal (3, PlayerPrefs.GetInt ("GameLifes"));
		Assert.False (configs.Toasttext.gameObject.activeSelf);
		// myOthers is non-null here only because the GameConfigs2015 object made above has set it
		// by now; the constructor cleared it.
		Assert.False (GameConfigs2015.myOthers.ContainsKey ("VAds"));

		// TestProvideAd readies one ad with the given result. A finished ad adds one life (3 to
		// 4), counts one VAds and shows the toast.
		Advertisement.TestProvideAd (ShowResult.Finished);
		Press (video);
		Assert.Equal (4, PlayerPrefs.GetInt ("GameLifes"));
		Assert.Equal ("Successfully you got one life", configs.Toasttext.text);
		Assert.True (configs.Toasttext.gameObject.activeSelf);
		Assert.Equal (1, GameConfigs2015.myOthers.Get<int> ("VAds"));
		// After a finished ad the collider stays off for about 20 s. It is still off 19.5 s after
		// the press and back on 0.6 s later.
		Assert.False (video.GetComponent<BoxCollider> ().enabled);
		Seconds (19.5f);
		Assert.False (video.GetComponent<BoxCollider> ().enabled);
		Seconds (0.6f);
		Assert.True (video.GetComponent<BoxCollider> ().enabled);

		// A skipped ad adds no life and starts no cooldown, so the collider stays on.
		Advertisement.TestProvideAd (ShowResult.Skipped);
		Press (video);
		Assert.Equal (4, PlayerPrefs.GetInt ("GameLifes"));
		Assert.Equal ("You skipped...life not added", configs.Toasttext.text);
		Assert.True (video.GetComponent<BoxCollider> ().enabled);

		// At 6 the ad is thanked but adds nothing.
		PlayerPrefs.SetInt ("GameLifes", 6);
		Advertisement.TestProvideAd (ShowResult.Finished);
		Press (video);
		// Six stays six: the cap blocks the added life even though the success toast still shows.
		Assert.Equal (6, PlayerPrefs.GetInt ("GameLifes"));
		Assert.Equal ("Successfully you got one life", configs.Toasttext.text);
		NoScriptErrors ();
	}

	[Fact]
	public void BuyButtonAsksBillingForItsProductAndTheRefusalGrantsNothing ()
	{
		MainCamera ();
		// The manager is kept in a variable so the test can destroy it at the end.
		GameObject manager = Make ("AdManager", typeof (AdManager));
		PlayerPrefs.SetInt (Upgradepage.Earnedcash, 100);

		// Buy n asks for allSkus[n - 1]: Buy2 asks for allSkus[1], and Buy3 below would ask for
		// allSkus[2]. Billing refuses the purchase as unpaid, so the cash stays 100.
		Press (Shared ("Buy2"));
		Assert.True (Logged ("GoogleIAB.purchaseProduct " + InAppPurchaseManager.allSkus[1] + ": unpaid"));
		Assert.True (Logged ("Purchase failed: unpaid"));
		Assert.Equal (100, PlayerPrefs.GetInt (Upgradepage.Earnedcash));

		// While more games are showing, the buy buttons ask for nothing.
		gameConfigs.ismoreGamesShowing = true;
		Press (Shared ("Buy3", 2));
		// No logged line names the Buy3 product at all, so the purchase was never requested.
		Assert.DoesNotContain (Debug.Messages, m => m.Contains (InAppPurchaseManager.allSkus[2]));
		Assert.Equal (100, PlayerPrefs.GetInt (Upgradepage.Earnedcash));
		NoScriptErrors ();
		// The billing events are static: the manager stops listening when it leaves.
		Object.Destroy (manager);
		// Destroy takes effect at the end of a frame, so this step removes the manager before the
		// test ends.
		Simulation.Step ();
	}

	[Fact]
	public void SignInIsRefusedAndSignOutForgetsTheSignIn ()
	{
		MainCamera ();
		Make ("Menu", typeof (Menu));
		Press (Shared ("G_signin"));
		Assert.Contains (Debug.Messages, m => m.StartsWith ("PlayGameServices.authenticate"));
		// Authentication is requested but refused, so no signed-in flag is stored.
		Assert.False (PlayerPrefs.HasKey ("PGSSignedIn"));

		// Sign-out must remove this flag.
		PlayerPrefs.SetString ("PGSSignedIn", "true");
		Press (Shared ("G_signout", 2));
		Assert.True (Logged ("PlayGameServices.signOut: signed out"));
		Assert.False (PlayerPrefs.HasKey ("PGSSignedIn"));
		// A check runs about 1 s after sign-out. Waiting 1.02 s lets it log that the player is no
		// longer signed in.
		Seconds (1.02f);
		Assert.True (Logged ("Player signout check False"));
		NoScriptErrors ();
	}

	[Fact]
	public void QuitCountsTheQuitForTheLevelOnTheBackendAndSendsTheEvent ()
	{
		MainCamera ();
		Make ("GameConfigs2015", typeof (GameConfigs2015));
		// Level 12 gives the backend key L12 and the event's LV=12.
		Levelselection.Selectedlevel = 12;
		GameObject quit = Shared ("Quit_Yes");
		Press (quit);
		// Two presses of one button send one event each and raise the level's quit count from 0 to
		// 2.
		Press (quit);
		Assert.Equal (2, Debug.Messages.Count (m => m == "ParseAnalytics event balutm: LV=12 etype=quits"));
		// The fetch reads the stored object back, so the count checked is the one the backend
		// holds.
		GameConfigs2015.myQuits.FetchAsync ();
		Assert.Equal (2, GameConfigs2015.myQuits.Get<int> ("L12"));
		NoScriptErrors ();
	}

	[Fact]
	public void BackendUserIsMadeOnceFromTheDeviceAndKeepsWhatIsSaved ()
	{
		// This is the first launch, with no userID saved: one step runs the setup, which signs up
		// the user.
		InitializeParseUser first = Make ("Parse", typeof (InitializeParseUser)).GetComponent<InitializeParseUser> ();
		Simulation.Step ();
		// The user id is "T" followed by the device id, cut to 15 characters. The device id needs
		// at least 14 characters, or Substring throws.
		string id = ("T" + SystemInfo.deviceUniqueIdentifier).Substring (0, 15);
		Assert.Equal (id, PlayerPrefs.GetString ("userID"));
		ParseUser user = ParseUser.CurrentUser;
		Assert.Equal (id, user.Username);
		Assert.Equal (id, user.Get<string> ("myname"));
		Assert.True (user.Get<bool> ("Android"));
		// rndm is a number from 0 to 297 stored on the user.
		Assert.InRange (user.Get<int> ("rndm"), 0, 297);
		// Only the password kept on the device logs in, not the derivable id; it is not logged.
		string password = PlayerPrefs.GetString ("userPassword");
		Assert.True (ParseUser.LogInAsync (id, id).IsFaulted);
		Assert.DoesNotContain (Debug.Messages, m => m.Contains (password));

		// LV3 1200 is saved to the current user. Logging in again with the kept password and
		// reading the user shows the saved 1200 and the unchanged name.
		first.saveUserDataToParse ("LV3", 1200);
		Assert.False (ParseUser.LogInAsync (id, password).IsFaulted);
		ParseUser read = ParseUser.CurrentUser;
		Assert.Equal (1200, read.Get<int> ("LV3"));
		Assert.Equal (id, read.Get<string> ("myname"));

		// The next launch logs in to the same user.
		Make ("Parse", typeof (InitializeParseUser));
		Simulation.Step ();
		Assert.Equal (id, PlayerPrefs.GetString ("userID"));
		Assert.Equal (user.ObjectId, ParseUser.CurrentUser.ObjectId);
		Assert.Equal (1200, ParseUser.CurrentUser.Get<int> ("LV3"));
		NoScriptErrors ();
	}

	[Fact]
	public void BackendUserMadeBeforeThePasswordWasKeptStillLogsIn ()
	{
		// The id is built as the game builds it and saved as an earlier launch would save it, but
		// with no userPassword key.
		string id = ("T" + SystemInfo.deviceUniqueIdentifier).Substring (0, 15);
		PlayerPrefs.SetString ("userID", id);
		// The user is signed up with the id as its password. LV3 700 lets the test tell the user
		// read back from this object.
		ParseUser old = new ParseUser () { Username = id, Password = id };
		old["LV3"] = 700;
		old.SignUpAsync ();
		Make ("Parse", typeof (InitializeParseUser));
		Simulation.Step ();
		// Logged in afresh with the id as the password, reading the saved user.
		Assert.NotSame (old, ParseUser.CurrentUser);
		Assert.Equal (700, ParseUser.CurrentUser.Get<int> ("LV3"));
		NoScriptErrors ();
	}

	/// <summary>
	/// Signs up one backend user for a Facebook friend. The Facebook id serves as both username and
	/// FBUserID, with a fixed password, a name, an unlocked-level count and an LV3 score.
	/// </summary>
	static void Backenduser (string fbId, string name, int unlocked, int lv3)
	{
		ParseUser u = new ParseUser () { Username = fbId, Password = "pw" };
		u["FBUserID"] = fbId;
		u["myname"] = name;
		u[Upgradepage.Levelsunlocked] = unlocked;
		u["LV3"] = lv3;
		u.SignUpAsync ();
	}

	[Fact]
	public void FriendsProgressReadsTheBackendAndLoggedOutClearsTheScoreStrip ()
	{
		Backenduser ("f1", "Ann", 7, 900);
		Backenduser ("f2", "Bob", 2, 1500);
		// f9 is on the backend but not among the friend ids, so it must not appear below.
		Backenduser ("f9", "Stranger", 9, 3000);
		parseScoreLoaderScript loader = Make ("ScoreLoader", typeof (parseScoreLoaderScript)).GetComponent<parseScoreLoaderScript> ();
		SliderControlHorizontal strip = Make ("LevelSlider", typeof (SliderControlHorizontal)).GetComponent<SliderControlHorizontal> ();
		// One step runs the loader's and the strip's setup.
		Simulation.Step ();

		// The friends' ids a login reads; the player is on level 5.
		FBMainMenu.AppFriendIds.AddRange (new[] { "f1", "f2" });
		parseScoreLoaderScript.PlayerCurrentLevel = 5;
		// The list keeps the friends' order and ends with an entry that has no id for the player.
		// For this data that is f1 on level 7, f2 on 2, then the player on 5.
		loader.SetAppFriendsArray ();
		List<AppFriends> friends = parseScoreLoaderScript.CurrentPlayingFriends;
		Assert.Equal (new[] { "f1:7", "f2:2", ":5" }, friends.Select (f => f.FBUserID + ":" + f.CurrentLevel));

		// The strip shows the scores of an earlier load, one entry per user.
		ParseUser.Query.WhereContainedIn ("FBUserID", new[] { "f1", "f2" }).OrderByDescending ("LV3").FindAsync ().ContinueWith (t => strip.usersList = t.Result);
		strip.totalButtons = 2;
		strip.levelNumber = 3;
		strip.createStoredLevels ();
		Assert.Equal (new[] { "Bob\n1500", "Ann\n900" }, Entries (strip));

		// Logged out of Facebook, a new load clears the strip and loads nothing.
		loader.getAllScoresFromParse (3);
		// One second gives the clearing time to take effect before the strip is read.
		Seconds (1);
		Assert.Empty (Entries (strip));
		Assert.False (loader.callSlider || loader.visibleList);
		NoScriptErrors ();
	}

	/// <summary>
	/// Reads the strip's children in order. Each child must carry a TextMesh, or GetComponent
	/// returns null and reading .text throws.
	/// </summary>
	static string[] Entries (SliderControlHorizontal strip)
	{
		var texts = new List<string> ();
		foreach (Transform entry in strip.transform) texts.Add (entry.GetComponent<TextMesh> ().text);
		return texts.ToArray ();
	}

	[Fact]
	public void NotificationsScheduleFullEnergyAndRemindersPushGivesEnergyAndTheSettingSwitchesThemOff ()
	{
		MainCamera ();
		Make ("GameConfigs2015", typeof (GameConfigs2015));
		// Both notification scripts sit on one object, and the schedule is read from the
		// LocalNotifications list of PushNotificationsAndroid.
		PushNotificator push = Make ("Push", typeof (PushNotificationsAndroid), typeof (PushNotificator)).GetComponent<PushNotificator> ();
		Match3LikePopups popups = Make ("Popups", typeof (Match3LikePopups)).GetComponent<Match3LikePopups> ();
		Simulation.Step ();
		List<PushNotificationsAndroid.LocalNotification> pending = push.GetComponent<PushNotificationsAndroid> ().LocalNotifications;
		// After the first step the notification setting is on (1).
		Assert.Equal (1, PlayerPrefs.GetInt (Match3LikePopups.NotifKey));
		// The reminders are copied before scheduling, so the comparison below uses the texts as
		// they were.
		string[] reminders = (string[])push.localNotifList.Clone ();

		// ShowLocalNotificationNew(1200) leaves five entries: the full-energy one at 1200 s with
		// localNotifText, then reminders every 3 days (259200 s = 3 × 86400) up to 12 days. The
		// 500 s daily one is not among them.
		push.ShowDailyNotification (500);
		push.ShowLocalNotificationNew (1200);
		Assert.Equal (new[] { 1200, 259200, 518400, 777600, 1036800 }, pending.Select (n => n.Seconds));
		Assert.Equal (push.localNotifText, pending[0].Message);
		// The reminders are compared sorted, so their order in the schedule does not matter.
		Assert.Equal (reminders.OrderBy (s => s), pending.Skip (1).Select (n => n.Message).OrderBy (s => s));
		// A call with 10 s leaves nothing pending.
		push.ShowLocalNotificationNew (10);
		Assert.Empty (pending);

		// A push whose custom field is fulllives stores GivenLives and sets unlimited lives on
		// GameConfigs2015.mee. The claim button then fills lives from 2 to CountTimer.Maxlives.
		push.onPushMessage ("{\"userdata\":{\"custom\":\"fulllives\"}}");
		Assert.True (PlayerPrefs.HasKey ("GivenLives"));
		Assert.True (GameConfigs2015.mee.GotUnlimitedLives);
		PlayerPrefs.SetInt ("GameLifes", 2);
		Press (Shared ("freeLivesClaim"));
		Assert.Equal (CountTimer.Maxlives, PlayerPrefs.GetInt ("GameLifes"));

		// The notifications are scheduled again so that switching off can be seen to clear them.
		push.ShowLocalNotificationNew (1200);
		// Off stores 0 under NotifKey, empties the pending list and swaps the on and off images.
		// On stores 1 and shows the on image.
		popups.Notific_Off ();
		Assert.Equal (0, PlayerPrefs.GetInt (Match3LikePopups.NotifKey));
		Assert.Empty (pending);
		Assert.True (popups.Notific_off.activeSelf && !popups.Notific_on.activeSelf);
		popups.Notific_On ();
		Assert.Equal (1, PlayerPrefs.GetInt (Match3LikePopups.NotifKey));
		Assert.True (popups.Notific_on.activeSelf);
		NoScriptErrors ();
	}

	[Fact]
	public void UpdatePopupCancelHidesItUpdateOpensTheStorePage ()
	{
		MainCamera ();
		// Only its name ties this object to the cancel button, and its hiding is seen through
		// activeSelf.
		GameObject popup = new GameObject ("UpdatePopup");
		Press (Shared ("CancelBT"));
		Assert.False (popup.activeSelf);

		Press (Shared ("UpdateBT", 2));
		// Both checks match a prefix or a substring, so the app id and the other event fields may
		// take any value.
		Assert.Contains (Debug.Messages, m => m.StartsWith ("OpenURL: market://details?id="));
		Assert.Contains (Debug.Messages, m => m.StartsWith ("ParseAnalytics event renlatia:") && m.Contains ("etype=updating"));
		NoScriptErrors ();
	}
}
