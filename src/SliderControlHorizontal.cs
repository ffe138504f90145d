using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;

/// <summary>
/// The friends' score strip: one entry per user, side by side, with the user's name and score
/// for the level. parseScoreLoaderScript hands it the users the backend returned.
/// </summary>
public class SliderControlHorizontal : MonoBehaviour {
	public static SliderControlHorizontal mee;
	// The strip's height: 0.5 in a level, 0.1 on the other screens.
	public static float ScoreScrollerY;
	// Set when the strip is hidden; a load that ends after that builds nothing.
	public static bool IsForcedHide;
	public int totalButtons;
	public int levelNumber;
	public IEnumerable<ParseUser> usersList;
	public float Buttonspacing = 1.5f;
	List<GameObject> Entries = new List<GameObject>();

	void Awake()
	{
		mee = this;
	}

	/// <summary>
	/// Builds one entry per stored user (at most totalButtons), named after the user's Facebook
	/// id and showing "myname" and the score under "LV" plus the level number.
	/// </summary>
	public void createStoredLevels()
	{
		destroyObjects();
		if (IsForcedHide || usersList == null)
		{
			return;
		}
		Vector3 pos = transform.localPosition;
		pos.y = ScoreScrollerY;
		transform.localPosition = pos;
		int i = 0;
		foreach (ParseUser user in usersList)
		{
			if (i >= totalButtons)
			{
				break;
			}
			string username = string.Empty;
			if (user.ContainsKey("myname"))
			{
				username = user.Get<string>("myname");
			}
			string fbUserId = string.Empty;
			if (user.ContainsKey("FBUserID"))
			{
				fbUserId = user.Get<string>("FBUserID");
			}
			int score = user.Get<int>("LV" + levelNumber);
			GameObject entry = new GameObject(fbUserId);
			entry.transform.parent = transform;
			entry.transform.localPosition = new Vector3(i * Buttonspacing, 0, 0);
			TextMesh text = entry.AddComponent<TextMesh>();
			text.text = username + "\n" + score;
			Entries.Add(entry);
			i++;
		}
	}

	public void destroyObjects()
	{
		foreach (GameObject entry in Entries)
		{
			Destroy(entry);
		}
		Entries.Clear();
	}

	public void HideMe()
	{
		IsForcedHide = true;
		foreach (GameObject entry in Entries)
		{
			entry.SetActive(false);
		}
	}

	public void hideFrndsLoadingTxt()
	{
		if (Match3LikePopups.obj)
		{
			Match3LikePopups.obj.loadingFrndsTxt.SetActive(false);
		}
	}
}
