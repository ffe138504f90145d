/*
 * Loads Facebook friends' Parse user records on background threads and hands the results to the
 * Unity main thread through flags that Update polls. SetAppFriendsArray builds the ID array with
 * the player first, then starts a query that fills the list of friends' unlocked levels.
 * getAllScoresFromParse queries one level's score field for those IDs, keeps the results and their
 * count, and then raises callSlider and visibleList. Update sees both flags, clears callSlider and
 * runs createSlider, which passes the count, the level and the results to the slider.
 * SetAppFriendsArray must run before either query, because both do nothing while the ID array is
 * null or empty.
 */
using System;
using UnityEngine;
using Parse;
using System.Collections.Generic;

public class parseScoreLoaderScript : MonoBehaviour
{
    /// <summary>
    /// This is the number of records in the latest score query. The background callback writes it
    /// and createSlider reads it.
    /// </summary>
    int noOfItems;
 
    /// <summary>
    /// The query callback sets this flag and Update clears it, so each completed load builds the
    /// slider only once.
    /// </summary>
    public bool callSlider;
    IEnumerable<ParseUser> results;
    public GameObject LoadProgress;
    int LevelNo;
    /// <summary>
    /// Awake stores the latest instance here so that other scripts can reach it without a scene
    /// lookup.
    /// </summary>
    public static parseScoreLoaderScript obj;
    public bool visibleList;
    static string[] AppFriendsIDAry;
    public static int PlayerCurrentLevel;
    static List<AppFriends> currentPlayingFriends;
    void Awake()
    {
        obj = this;
    }

    // Use this for initialization
    void Start() {

	}

	// Update is called once per frame
	void Update() {
        if (callSlider && visibleList)
        {
            callSlider = false;
            // The call runs from Update on the main thread, so the slider's Unity objects are
            // touched here and not inside the background callback.
            base.Invoke("createSlider", 0);
            LoadProgress.SetActive(false);
        }
	}

    //add appfriends to Array
    public void SetAppFriendsArray()
    {
        List<string> tempFBID = new List<string>();
        // The player's own ID goes in first, so both queries also return the player's record.
        tempFBID.Add(FB.UserId);
        foreach (string str in FBMainMenu.AppFriendIds)
        {
            tempFBID.Add(str);
        }
        AppFriendsIDAry = tempFBID.ToArray();
        GetPlayersIDWithLevel();
    }

    //CurrentPlayingFriends
    public static List<AppFriends> CurrentPlayingFriends
    {
        get {
            if (currentPlayingFriends == null)
            {
                // The getter only starts a new query. This call still returns null, and the list
                // appears after the callback finishes.
                GetPlayersIDWithLevel();
                Debug.Log("No Friends are playing this game");
            }
            return currentPlayingFriends;
        }
    }

    //GetPlayersIDWithLevel
    public static void GetPlayersIDWithLevel()
    {
        if (AppFriendsIDAry != null && AppFriendsIDAry.Length > 0)
        {
            var query = ParseUser.Query
              .WhereContainedIn("FBUserID", AppFriendsIDAry)
              .WhereExists(Upgradepage.Levelsunlocked);
            query.FindAsync().ContinueWith(t =>
            {
                // A failed query leaves the list unloaded, so the next request asks again.
                if (t.IsFaulted)
                {
                    return;
                }
                InitializeParseUser.dataLoaded=true;
                addingAppPlayers(t.Result);
            });
        }
    }

    //adding app players
    static void addingAppPlayers(IEnumerable<ParseUser> friends)
    {
        // Filled apart and shown to readers on other threads only when complete.
        List<AppFriends> playing = new List<AppFriends>();
        AppFriends item;
        foreach (var user in friends)
        {
            int tempLevel = user.Get<int>(Upgradepage.Levelsunlocked);
            string tempId = user.Get<string>("FBUserID");
            // Suppose the player is on level 5: a friend on 5 is left out and a friend on 7 is
            // kept. The player's record is skipped here and added below with PlayerCurrentLevel
            // instead.
            if (PlayerCurrentLevel != tempLevel && tempId != FB.UserId)
            {
                item = new AppFriends();
                item.CurrentLevel = tempLevel;
                item.FBUserID = tempId;
                playing.Add(item);
            }
        }
        item = new AppFriends();
        item.CurrentLevel = PlayerCurrentLevel;
        item.FBUserID = FB.UserId;
        playing.Add(item);
        currentPlayingFriends = playing;
    }

    public void showLoadFrnds()
    {
        if (Application.loadedLevelName == "LevelSelection")
        {
            Match3LikePopups.obj.loadingFrndsTxt.SetActive(true);
        }
        else if (Application.loadedLevelName == "InGame")
        {
            Match3LikePopups.obj.loadingFrndsTxt.SetActive(true);
        }
    }

    public void getAllScoresFromParse(int missionNo)
    {
        SliderControlHorizontal.mee.destroyObjects();
        if(!FB.IsLoggedIn){
        	return;
        }
        SliderControlHorizontal.IsForcedHide = false;
        LevelNo = missionNo;
        ParseQuery<ParseUser> query = null;
        if (FB.IsLoggedIn)
        {
            if (AppFriendsIDAry != null && AppFriendsIDAry.Length > 0)
            {
                showLoadFrnds();
                // For mission 3 the field is "LV3". The query keeps only users who have that field
                // and sorts them from the highest score down.
                query = ParseUser.Query
               .WhereExists("LV" + missionNo)
               .WhereContainedIn("FBUserID", AppFriendsIDAry)
               .OrderByDescending("LV" + missionNo);
            }
            else
            {
                return;
            }
        }
        else
        {
            query = ParseUser.Query.WhereExists("LV" + missionNo).OrderByDescending("LV" + missionNo).Limit(10);
        }
        query.FindAsync().ContinueWith(t =>
		{
            // A failed query ends the load with an empty list, so the loading text is hidden.
            results = t.IsFaulted ? new List<ParseUser>() : t.Result;
            // The count is reset on every load, so it always matches the current results.
            noOfItems = 0;
            foreach (var user in results)
            {
                int userScore = user.Get<int>("LV" + missionNo);
                
                if (user.ContainsKey("myname"))
                {
                    string value = user.Get<string>("myname");
                }
                else
                {
                    Debug.Log("result doesNot contain my name");
                }
                if (FB.IsLoggedIn)
                {
                    string value = user.Get<string>("FBUserID");
                }
                noOfItems++;
            }
            // Update acts only when both flags are set.
            visibleList = true;
            callSlider = true;
		});
	}
    public void createSlider()
    {
        CancelInvoke("showLoadFrnds");
        SliderControlHorizontal.mee.hideFrndsLoadingTxt();
        SliderControlHorizontal ScriptRef = GameObject.Find("LevelSlider").GetComponent<SliderControlHorizontal>();
        ScriptRef.totalButtons = noOfItems;
        ScriptRef.levelNumber = LevelNo;
        ScriptRef.usersList = results;
        // Stored levels are built only when Showgroup is "Levelcomplete". In any other case the
        // slider just receives the data.
        if (Checklevelstatus.Showgroup == "Levelcomplete")
        {
            ScriptRef.createStoredLevels();
        }
    }
}
