/*
 * Handles two extras on the level-selection screen: an optional rating popup and Facebook friends'
 * icons on the level map. Checkrating opens the rate popup only on configured levels, and only
 * when the player has not rated and the rating reward is above zero. ShowFriendsProfiles clones
 * the CustomProfile template once per distinct friend and moves each clone to that friend's
 * current level. The clones are kept in frndsObjs so the next call can destroy them first. Start
 * stores the instance in the static mee for other scripts.
 */
using Facebook.MiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LsCam : MonoBehaviour
{
	public GameObject CustomProfile;
	public static LsCam mee;
	
	private List<GameObject> frndsObjs = new List<GameObject>();
	
	private void Start()
	{
		LsCam.mee = this;
	}
	

	public void Checkrating()
	{
		print ("Checkrating ..lvl "+Levelselection.Selectedlevel);
		// The else below pairs with the inner if, so the "already rated" log prints only on listed
		// levels where the prefs or reward check fails; other levels do nothing.
		if(gameConfigs.mee.ratingPopupInThisLevels.Contains(Levelselection.Selectedlevel))
		if(PlayerPrefs.GetString("rated")=="false"&&gameConfigs.mee&&gameConfigs.mee.rate_coins>0)
		{
			print("balatm showing rating2");
			// Both flags must be clear, so a popup that is already open or already shown is not
			// opened again.
			if (Levelselection.Mee.Israteopen == false && !Levelselection.Isratepopupshowned) {
				Levelselection.Mee.Ratepopupopen();
			}
		}
		else
		{
		 print("mirono tm already rated..");
		}
	}
	
	public void ShowFriendsProfiles()
	{
		if (!FB.IsLoggedIn)
		{
			return;
		}
		// Clones from the previous call are removed first, so calling this again does not stack
		// duplicate icons.
		if (this.frndsObjs.Count > 0)
		{
			foreach (GameObject current in this.frndsObjs)
			{
				UnityEngine.Object.Destroy(current);
			}
			this.frndsObjs.Clear();
		}
		List<AppFriends> myAppFriendsList = parseScoreLoaderScript.CurrentPlayingFriends;
		List<string> shownFriendIds = new List<string>();
		UnityEngine.Debug.Log("AppFriends details=" + myAppFriendsList);
		if (myAppFriendsList == null)
		{
			return;
		}
		UnityEngine.Debug.Log("AppFriendsCount=" + myAppFriendsList.Count);
		for (int i = 0; i < myAppFriendsList.Count; i++)
		{
			// Your own entry and repeated IDs are skipped, so shownFriendIds keeps one icon per friend.
			if (myAppFriendsList[i] != null && myAppFriendsList[i].FBUserID != FB.UserId)
			{
				if (!shownFriendIds.Contains(myAppFriendsList[i].FBUserID))
				{
					shownFriendIds.Add(myAppFriendsList[i].FBUserID);
					GameObject profileIcon = UnityEngine.Object.Instantiate(this.CustomProfile) as GameObject;
					// The clone goes under the template's own parent, so it shares the template's
					// container.
					profileIcon.transform.parent = this.CustomProfile.transform.parent;
					this.frndsObjs.Add(profileIcon);
					profileIcon.GetComponent<FBFriendLevelSelection>().ProfilePic.material.mainTexture = FBMainMenu.Instance.GetProfilePic(myAppFriendsList[i].FBUserID);
					UnityEngine.Debug.Log("appFriends [i]=" + myAppFriendsList[i].FBUserID);
					// The friend's CurrentLevel is passed for both level arguments.
					Levelselection.Mee.MoveIcon(profileIcon, myAppFriendsList[i].CurrentLevel, myAppFriendsList[i].CurrentLevel, 0.11f);
				}
				else
				{
					UnityEngine.Debug.Log("--- friend Id already exited so dont create " + myAppFriendsList[i].FBUserID + " " + shownFriendIds);
				}
			}
		}
	}
}
