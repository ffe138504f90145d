using UnityEngine;
using System.Collections;

/// <summary>
/// One friend's entry on the friends' progress strip: the friend's Facebook id and the level the
/// friend has reached, as parseScoreLoaderScript reads them from the backend.
/// </summary>
public class AppFriends {
	public int CurrentLevel;
	public string FBUserID;
}
