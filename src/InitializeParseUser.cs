/*
 * Sets up a Parse account for this device, links it to Facebook, and writes player fields back to
 * it. Start creates a device-derived username and stored password, signs up, then logs in.
 * LinkFacebookUser links the account and raises FacebookLinkParse from the task callbacks. Update
 * then syncs unlocked levels, the push tag and the Facebook id, and can reload scores. Field
 * writes go through saveUserDataToParse, which saves the whole current user unless asked to defer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Parse;
using Facebook;

public class InitializeParseUser : MonoBehaviour {

    public static string Username = string.Empty;
    public ParseUser user;
    public static InitializeParseUser mee;
    [HideInInspector]
    public string userId;
    public static bool isTester_Parse = false;
    bool FacebookLinkParse;

    public static bool unlockLvlsWithFB;
    public static bool Maxlevelplayed = false;

    public static Texture UserTexture;
    public static Texture FriendTexture;
    public static bool dataLoaded = false;

    void Start() {

        mee = this;

        //----- Parse Login
        string uuid = PlayerPrefs.GetString("userID", string.Empty);
        // An empty id means this device has no stored account yet.
        if (uuid.Length == 0) {
            uuid = SystemInfo.deviceUniqueIdentifier;
            string suid = "T" + uuid;
            // The id is "T" followed by the first 14 characters of the device identifier, for 15
            // characters in all.
            uuid = suid.Substring(0, 15);
            PlayerPrefs.SetString("userID", uuid);
            // A new account gets a random password kept on the device, as its id can be derived.
            PlayerPrefs.SetString("userPassword", Convert.ToBase64String(System.Security.Cryptography.RandomNumberGenerator.GetBytes(16)));
        }
        userId = PlayerPrefs.GetString("userID");
        // An account made before the password was kept has its id as its password.
        string password = PlayerPrefs.GetString("userPassword", userId);

        Debug.Log("Renlatia Parse userId=" + userId);
        user = new ParseUser() { Username = userId, Password = password };
        // Sum of three draws from 0–99, so it ranges from 0 to 297.
        int rnds = UnityEngine.Random.Range(0, 100) + UnityEngine.Random.Range(0, 100) + UnityEngine.Random.Range(0, 100);
        // The sign-up result is not checked, so login follows whether sign-up succeeded or not,
        // for example when the username already exists.
        user.SignUpAsync().ContinueWith(t => {
            ParseUser.LogInAsync(userId, password).ContinueWith(tt => {
                if (ParseUser.CurrentUser == null) {
                    Debug.LogWarning("Renlatia Parse User is Null");
                    return;
                }
                // An existing display name on the account is left unchanged.
                if (!ParseUser.CurrentUser.ContainsKey("myname")) {
                    ParseUser.CurrentUser["myname"] = userId;
                }
                
                // rndm and Android are only set on the local object here; they are stored by the
                // next SaveAsync, such as the referrer save just below.
                ParseUser.CurrentUser["rndm"] = rnds;
                ParseUser.CurrentUser["Android"] = true; 

                // A referrer of two characters or fewer is ignored.
                if (GameConfigs2015.myrefff.Length > 2) {
                    this.saveReferrer(GameConfigs2015.myrefff);
                }
            });
        });
       
    }

    public void saveReferrer(string refff) {
        saveUserDataToParse("myreferrer" , refff);
    }

    void Update() {
        // The Parse callbacks only raise this flag, so the follow-up work runs here in Update on
        // Unity's main thread; it is cleared first so it runs once per raise.
        if (FacebookLinkParse) {
            FacebookLinkParse = false;
            SetUnlockedLevels();

            if (Match3LikePopups.obj && Match3LikePopups.obj.GetSaved_Notificationtatus() && mee && !string.IsNullOrEmpty(PushNotificator.PushTag) && PushNotificator.PushTag.Length>2 ) {
                ParseUser.CurrentUser["pnid"] = PushNotificator.PushTag;
            }

            saveUserDataToParse("FBUserID", FB.UserId);
            if (FBMainMenu.ShoouldShowScores) {
                FBMainMenu.ShoouldShowScores = false;
                if (Application.loadedLevelName == "InGame") {
                    SliderControlHorizontal.ScoreScrollerY = 0.5f;
                } else {
                    SliderControlHorizontal.ScoreScrollerY = 0.1f;
                }
                // Once scores are requested, the ShoouldShowScores flag is cleared, so this
                // request does not repeat.
                parseScoreLoaderScript.obj.getAllScoresFromParse(Levelselection.Selectedlevel);
            }
        }
    }

    /// <summary>
    /// Keeps the higher of the local and server unlocked levels: local 5 and server 8 makes
    /// PlayerPrefs 8, while local 8 and server 5 changes nothing on either side.
    /// </summary>
    void SetUnlockedLevels() {
      int UnlockedLevel = PlayerPrefs.GetInt(Upgradepage.Levelsunlocked, 1);
        Debug.Log("Set unlocked : " + UnlockedLevel);
      if (ParseUser.CurrentUser.ContainsKey(Upgradepage.Levelsunlocked)) {
          int OldLevel  =  ParseUser.CurrentUser.Get<int>(Upgradepage.Levelsunlocked);
          if (OldLevel > UnlockedLevel) {
             PlayerPrefs.SetInt(Upgradepage.Levelsunlocked, OldLevel);
             Maxlevelplayed = false;
          }
      } else {
          // The server has no value yet, so the local level is uploaded.
          saveUserDataToParse(Upgradepage.Levelsunlocked, UnlockedLevel);
      }
    }

    public IEnumerator LinkFacebookUser(float f) {
        // The delay in seconds is set by the caller.
        yield return new WaitForSeconds(f);
        if (FB.IsLoggedIn) {
            if (!ParseFacebookUtils.IsLinked(user)) {

                if (FBMainMenu.ShoouldShowScores) {
                    parseScoreLoaderScript.obj.LoadProgress.SetActive(true);
                }
                // FacebookLinkParse is raised once after linking and again after the Facebook
                // login, so Update may run its work twice.
                ParseFacebookUtils.LinkAsync(ParseUser.CurrentUser, FB.UserId, FB.AccessToken, FB.AccessTokenExpiresAt).ContinueWith(t => {
                    ParseFacebookUtils.LogInAsync(FB.UserId, FB.AccessToken, FB.AccessTokenExpiresAt).ContinueWith(tt => {
                        getOldUser();
                        FacebookLinkParse = true;
                    }); 
                    FacebookLinkParse = true;
                });
            } else {
                Debug.Log("Already linked with facebook parse...");
                getOldUser();
            }

            // Saved right away, without waiting for the link tasks above to finish.
            saveUserDataToParse("FBUserID", FB.UserId);

            FBMainMenu.FindNameAndSetToParse(FB.UserId);

            // After 6 seconds, the name lookup runs again for this Facebook id.
            Invoke("saveFBIDnName", 6);
        }
    }

    public void saveFBIDnName() {
        Debug.Log("-------------- saveFBIDnName 0000");
        if (FB.IsLoggedIn) {
            Debug.Log("saveFBIDnName");
            Debug.Log("------------- LinkFBUser save fb id and myname::" + Username);
            FBMainMenu.FindNameAndSetToParse(FB.UserId);
        }
    }

    public void getOldUser() {
        ParseUser OldUser = ParseUser.CurrentUser;
        var query = ParseUser.Query.WhereEqualTo("FBUserID", FB.UserId);
        query.FindAsync().ContinueWith(t => {
            foreach (ParseUser p in t.Result) {
                OldUser = p;
            }
        });
    }

    /// <summary>
    /// The value is set on the local user before any save. With dontsave true, the change waits for
    /// a later SaveAsync. Otherwise the whole user is saved and then fetched again from the server.
    /// </summary>
    public void saveUserDataToParse(string key, object value , bool dontsave=false) {
        if (ParseUser.CurrentUser == null) {
            Debug.LogWarning("Renlatia Parse User is Null");
            return;
        }
        ParseUser.CurrentUser[key] = value;

        // Until dataLoaded is set, each write made while logged in to Facebook also requests
        // player ids.
        if (FB.IsLoggedIn && !dataLoaded) {
            parseScoreLoaderScript.GetPlayersIDWithLevel();
        }
        if(dontsave){
            return;
        }
        ParseUser.CurrentUser.SaveAsync().ContinueWith(t => {
            ParseUser.CurrentUser.FetchAsync();
        } );
    }

    public static void storeAnlyticsDataNew(string keyyy) {
        // Each event carries the selected level and the event type under the name "renlatia".
        IDictionary<string, string> dataaa = new Dictionary<string, string>
                                {
                                    { "LV", Levelselection.Selectedlevel.ToString () },//whatever data you want to send as key value pair
                                    { "etype", keyyy }//whatever data you want to send as key value pair
                                };
        ParseAnalytics.TrackEventAsync("renlatia", dataaa);
    }

    static int getDateFromParse() {
        string dateString = ParseUser.CurrentUser.UpdatedAt.ToString();
        string[] dateParts = dateString.Split('/');
        // Returns the second part of the slash-separated update time, so "3/14/2015 10:00:00 AM"
        // gives 14.
        return int.Parse(dateParts[1]);
    }

}
