using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// The game's Facebook wrapper. What needs a Facebook login does nothing while nobody is logged
/// in; the share buttons open their share address with the text and link they are given.
/// </summary>
public class FBMainMenu : MonoBehaviour {
	public static FBMainMenu Instance;
	public static bool IsFBPopupOpened;
	// Set when a share was asked for while logged out, so the share follows a login.
	public static bool IsShareOnLoggedIn;
	public static bool ShoouldShowScores;
	// The Facebook ids of the player's friends who play the game, read after a login.
	public static List<string> AppFriendIds = new List<string>();

	const string FBPageaddress = "http://links.example/unfinishedmission/fbpage";
	const string Sharelink = "http://links.example/unfinishedmission/fb";

	void Awake()
	{
		Instance = this;
		FB.Init(Oninitcomplete);
	}

	void Oninitcomplete()
	{
		Debug.Log("FB initialised, logged in " + FB.IsLoggedIn);
	}

	public void LoginEventHandler()
	{
		FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends" }, Loginresult);
	}

	void Loginresult(ILoginResult result)
	{
		if (!FB.IsLoggedIn)
		{
			Debug.Log("FB login failed: " + result.Error);
			return;
		}
		ShoouldShowScores = true;
		if (InitializeParseUser.mee)
		{
			InitializeParseUser.mee.StartCoroutine(InitializeParseUser.mee.LinkFacebookUser(1));
		}
		if (IsShareOnLoggedIn)
		{
			IsShareOnLoggedIn = false;
			ShareLevelComplete();
		}
	}

	/// <summary>
	/// Shares the completed level as the logged-in player.
	/// </summary>
	public void ShareLevelComplete()
	{
		if (!FB.IsLoggedIn)
		{
			Debug.Log("FB share: not logged in, nothing shared");
			return;
		}
		string text = "I completed level " + Levelselection.Selectedlevel + " of Unfinished Mission!";
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(Sharelink) + "&quote=" + Uri.EscapeDataString(text));
	}

	/// <summary>
	/// Opens the friends popup to invite friends from the exit page; it needs a login.
	/// </summary>
	public void InviteFriendsOnExitPage()
	{
		if (!FB.IsLoggedIn)
		{
			Debug.Log("FB invite: not logged in, nothing to invite from");
			return;
		}
		OpenPopup();
	}

	public void OpenPopup()
	{
		IsFBPopupOpened = true;
	}

	public static void LikeONFB()
	{
		Application.OpenURL(FBPageaddress);
	}

	/// <summary>
	/// Stores the player's Facebook name on the backend user; it needs a login.
	/// </summary>
	public static void FindNameAndSetToParse(string fbUserId)
	{
		if (!FB.IsLoggedIn)
		{
			return;
		}
		// The name is read from the Facebook profile, which the Facebook service here cannot be
		// asked for.
		Debug.Log("FB name of " + fbUserId + " not available");
	}

	public void TwitterShare(string text, string link)
	{
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text) + "&url=" + Uri.EscapeDataString(link));
	}

	public void FBMessangerShare(string text, string link)
	{
		Application.OpenURL("fb-messenger://share?link=" + Uri.EscapeDataString(link) + "&text=" + Uri.EscapeDataString(text));
	}

	public void WhatsappShare(string text, string link)
	{
		Application.OpenURL("whatsapp://send?text=" + Uri.EscapeDataString(text + " " + link));
	}
}
