/*
 * Holds the Play Games leaderboard id, the achievement ids and saved progress counters in static
 * fields, and turns counter values into achievement unlocks. Start loads objCollectList from
 * PlayerPrefsX, or saves the zeroed default on first run. The check methods compare counter slots
 * with thresholds and unlock ids at computed offsets. CheckAchievments unlocks one given index,
 * and only when gameConfigs.ForMobile is set. ShowAchievements and ShowLeaderBoard open the native
 * screens when signed in, and otherwise set a GameConfigs2015 flag and start sign-in.
 */
using UnityEngine;

public class GSConfig : MonoBehaviour {
		static GSConfig obj;
		static public string LeaderBoardID="LEADERBOARD_ID";
		/// <summary>
		/// Thirty ids, indexed 0 to 29; the check methods reach them through offsets added to their
		/// loop index.
		/// </summary>
		static public string[] Achievements =  { "ACHIEVEMENT_ID_01","ACHIEVEMENT_ID_02","ACHIEVEMENT_ID_03",
		"ACHIEVEMENT_ID_04","ACHIEVEMENT_ID_05","ACHIEVEMENT_ID_06",
		"ACHIEVEMENT_ID_07","ACHIEVEMENT_ID_08","ACHIEVEMENT_ID_09",
		"ACHIEVEMENT_ID_10","ACHIEVEMENT_ID_11","ACHIEVEMENT_ID_12",
		"ACHIEVEMENT_ID_13","ACHIEVEMENT_ID_14","ACHIEVEMENT_ID_15","ACHIEVEMENT_ID_16",
		"ACHIEVEMENT_ID_17","ACHIEVEMENT_ID_18","ACHIEVEMENT_ID_19","ACHIEVEMENT_ID_20",
		"ACHIEVEMENT_ID_21","ACHIEVEMENT_ID_22","ACHIEVEMENT_ID_23","ACHIEVEMENT_ID_24",
		"ACHIEVEMENT_ID_25","ACHIEVEMENT_ID_26","ACHIEVEMENT_ID_27", "ACHIEVEMENT_ID_28",
		"ACHIEVEMENT_ID_29","ACHIEVEMENT_ID_30"};
		static public bool isSignG=false;
		
		//achievements	
		
		static public int[] objCollectList=new int[18];
		/// <summary>
		/// Level milestones to be compared with GameConfigs2015.LastLevelPlayedStatic.
		/// </summary>
		static public int[] UnlockAchievementLevel ={5,10,20,40,50,75,90,101,125,150};
		/// <summary>
		/// Slot i of objCollectList is checked against entry i and unlocks Achievements[i]; e.g.
		/// slot 0 reaching 50 unlocks Achievements[0].
		/// </summary>
		static public int[] UnlockAchievementPowerups ={50,75,50,5,75};
		/// <summary>
		/// Used against slots 5 to 9, unlocking Achievements[15] to [19]; e.g. slot 6 at 3 unlocks
		/// Achievements[16].
		/// </summary>
		static public int[] UnlockAchievementUseBoosters ={1,3,4,1,4};

	void Awake ()
	{
		obj = this;
	}
	// Use this for initialization
	void Start () {
		Debug.Log("------- GSCOnfig start::"+objCollectList.Length);
		print("------- GSCOnfig start 11::"+objCollectList.Length);
		// A non-empty saved array replaces the default, and its length becomes the array length;
		// otherwise the 18 zeros are stored.
		if(PlayerPrefsX.GetIntArray("objCollectedCount").Length>0)
		{
			Debug.Log("--GSConfig already have data");
			objCollectList=PlayerPrefsX.GetIntArray("objCollectedCount");

		}
		else
		{
			Debug.Log("--GSConfig don't have data");
			PlayerPrefsX.SetIntArray("objCollectedCount",objCollectList);
		}
		print("------- GSCOnfig start 22::"+objCollectList.Length);
	}
	// Update is called once per frame
	void Update()
	{
	}
	
	void OnDisable() {
	}
	
	private void authenticationSucceededEvent(string param)
	{
	isSignG=true;
	}
	private void HandleAuthenticationFailedEvent(string param)
	{
	Debug.Log("Sign in failed GPG");	
	isSignG=false;
	}
	/// <summary>
	/// Achievementnumber indexes Achievements directly; off mobile the call does nothing.
	/// </summary>
	static public void CheckAchievments(int Achievementnumber)
	{
		if(gameConfigs.ForMobile)
		{
			Unfinishedachievements(Achievementnumber);
		}
	}				
	static void Unfinishedachievements(int Achno)
	{
	Prime31.PlayGameServices.unlockAchievement(Achievements[Achno],true);
	}
	
	static void checkLevelsBasedAchievements()
	{
	for (int i = 0; i < UnlockAchievementLevel.Length; i++)
	 {
		if(GameConfigs2015.LastLevelPlayedStatic==UnlockAchievementLevel[i])
		{
		}
	}
	}
	
	static void checkPowerUpAchievements()
	{
		for (int i = 0; i < UnlockAchievementPowerups.Length; i++) 
		{
			if(objCollectList[i]>=UnlockAchievementPowerups[i])
			{
				Prime31.PlayGameServices.unlockAchievement(Achievements[i],true);
			}
		}
	}
	
	static void checkUseBoostersAchievements()
	{
		for (int i = 0; i < UnlockAchievementUseBoosters.Length; i++)
		{
			if(objCollectList[i+5]>=UnlockAchievementUseBoosters[i])
			{
				Prime31.PlayGameServices.unlockAchievement(Achievements[i+15],true);
			}
		}
	}
	
	static void checkBlockersAchievements()
	{
		// Slots 10 to 13 each need 50 and unlock Achievements[20] to [23]; e.g. slot 12 at 50
		// unlocks Achievements[22].
		for (int i = 0; i < 4; i++)
		{
			if(objCollectList[i+10]>=50)
			{
				Prime31.PlayGameServices.unlockAchievement(Achievements[i+20],true);
			}
		}
	}
	static void checkResqueAndBlockersAchievements()
	{
		// Combined goals: slot 11 at 100 plus slots 14 and 15 at 10 unlocks index 24.
		if(objCollectList[11]>=100 && objCollectList[14]>=10 && objCollectList[15]>=10)
		{
			Prime31.PlayGameServices.unlockAchievement(Achievements[24],true);
		}
		if(objCollectList[12]>=100 && objCollectList[16]>=10)
		{
			Prime31.PlayGameServices.unlockAchievement(Achievements[25],true);
		}
		if(objCollectList[13]>=100 && objCollectList[17]>=10)
		{
			Prime31.PlayGameServices.unlockAchievement(Achievements[26],true);
		}
		// Separate ifs, so slot 14 at 25 unlocks indices 27, 28 and 29 in one call.
		if(objCollectList[14]>=5)
		{
			Prime31.PlayGameServices.unlockAchievement(Achievements[27],true);
		}
		if(objCollectList[14]>=10)
		{
			Prime31.PlayGameServices.unlockAchievement(Achievements[28],true);
		}
		if(objCollectList[14]>=25)
		{
			Prime31.PlayGameServices.unlockAchievement(Achievements[29],true);
		}
	}

	static public void PushLeaderBoardScore(long score)
	{
		Prime31.PlayGameServices.submitScore(LeaderBoardID,score,string.Empty);
	}

	static public void ShowAchievements()
	{
			// When signed out, the flag is set and authentication starts instead of showing
			// anything; a direct show clears the flag.
			if(Prime31.PlayGameServices.isSignedIn())
			{
				GameConfigs2015.ShowAchievementsOnSignIn=false;
				Prime31.PlayGameServices.showAchievements();
			}
			else
			{
				GameConfigs2015.ShowAchievementsOnSignIn=true;
				Prime31.PlayGameServices.authenticate();
			}
	}
	static public void ShowLeaderBoard()
	{
		if(Prime31.PlayGameServices.isSignedIn())
		{
			GameConfigs2015.ShowLeaderBoardsOnSignIn=false;
			Prime31.PlayGameServices.showLeaderboard(LeaderBoardID);
		}
		else
	    {
			GameConfigs2015.ShowLeaderBoardsOnSignIn=true;
			Prime31.PlayGameServices.authenticate();
	    }
	}
	
}
