/*
 * Drives the end-of-level screen: it reads the static `Showgroup` flag set before the scene loads
 * and either plays a victory popup or a fail panel. On a win, `Start` shows the victory page.
 * Tapping `Levelcontinue` hides it and runs `Showcomplete`, which credits cash, unlocks the next
 * level and animates the reward panel. On a loss, `Showfail` fills in the fail statistics, offers
 * a paid skip of the newest level and shows a hint. `Update` raycasts each tap from this camera
 * and dispatches on the hit object's name. Every way out goes through `Gotolevel`, which cancels
 * pending invokes and loads the menu through the loading scene.
 */
using UnityEngine;

public class Checklevelstatus : MonoBehaviour
{
	public string Complete="******************", Fail="*********************";
	public static string Showgroup="Level";
	/// <summary>
	/// Run results read by this screen. Within this class only `Cash` and `Scoretoshow` are
	/// written. `Cash` is reset in `Start` and later holds the saved balance after the reward is
	/// added.
	/// </summary>
	public static int Noofheadshots=0, Noofkilled=0, remainingDuration=0, Totalaccuracy=0, Totaltimebonus=0, Totallevelscore=0, Cash=0, Scoretoshow=0;
	public GameObject Cam, Completegroup, Failgroup, Cashbtn, Bg, Showbg, Pop2, Reward, Bonus, Character, Eliminatedimg;
	public GameObject Continue, Fbshare, Fbconnectbtn, Fbconnectbtn1;
	public GameObject Killedstar, Durationstar, Accuracystar, Timebonusstar, Headshotstar, Mr1, Mr2, Patch1, Patch2, Patch3, Patch4, Patch5;
	public GameObject Stampsound, Typesound, Moneysound1, Moneysound2;
	public TextMesh Completetext, Rewardstitle, Bonustitle, Statisticstitle, Killedtext, Durationtext, Accuracytext;
	public TextMesh Headshottext, Timebonustext, Assignkilledtext, Assigndurationtext, Assignaccuracytext, Assignheadshottext, Assigntimebonustext;
	public TextMesh Assignrewardtext, Assignbonustext, Missiontext;
	public GameObject FBg, FShowbg, FCharacter, FContinue, FMr1, FMr2, FPatch1, FPatch2, FPatch3, FPatch4, Fskip, Fpendingimg, Fquit;
	public TextMesh FCompletetext, FStatisticstitle, FKilledtext, FDurationtext, FAccuracytext, FHeadshottext;
	public TextMesh FAssignkilledtext, FAssigndurationtext, FAssignaccuracytext, FAssignheadshottext;
	public TextMesh Assignamounttoskip, Fmissiontext;
	/// <summary>
	/// Per-level tables. Reward, bonus and time-bonus are read at `Indexvalue`, which is the level
	/// number minus one. `Skipcostalloted` is read at the level number itself.
	/// </summary>
	public float[] Rewardalloted, Bonusalloted, Skipcostalloted, Timebonusalloted;
	/// <summary>
	/// `Levelobjectiveimg` is read at a slot 0 to 24 within a 25-level cycle. `Eliminateimgsgrp` is
	/// read at `Imageindex`, which `Checkeliminateimg` sets to 0 to 3.
	/// </summary>
	public Sprite[] Levelobjectiveimg, Eliminateimgsgrp;
	/// <summary>
	/// Levels whose fail hint swaps the default armour hint. The two lists share no level, so at
	/// most one override applies.
	/// </summary>
	static System.Collections.Generic.List<int> silencerLvls = new System.Collections.Generic.List<int>() { 4, 8, 19, 25 };
	static System.Collections.Generic.List<int> upgradeWeaponLvs = new System.Collections.Generic.List<int>() { 5, 7 };
	/// <summary>
	/// `Indexvalue` is set once in `Start`. `Imageindex` is rewritten by each `Checkeliminateimg`
	/// call just before it is used.
	/// </summary>
	int Indexvalue, Imageindex;
	AudioSource[] Allaudio;

	/// <summary>
	/// Set from the level number and the share tick boxes; this class does not read it.
	/// </summary>
	public bool shareOnNextBtn;
	public GameObject shareTickMark, shareUnTickMark;

	void Awake()
	{
		// Static handle to the instance; the most recent `Awake` wins if more than one exists.
		Obj = this;
		// Every child of the three panels is faded to alpha 0 almost instantly, so their later
		// `FadeTo` calls to alpha 1 can reveal them.
		foreach (Transform child in Victoryset.transform)
		{
			iTween.FadeTo(child.gameObject, iTween.Hash("a", 0, "time", 0.001));
		}
		foreach (Transform child in Completegroup.transform)
		{
			iTween.FadeTo(child.gameObject, iTween.Hash("a", 0, "time", 0.001));
		}
		foreach (Transform child in Failgroup.transform)
		{
			iTween.FadeTo(child.gameObject, iTween.Hash("a", 0, "time", 0.001));
		}
		// For 0.25 s the camera draws nothing farther than one unit away, giving the instant fades
		// time to apply. `Enablecammask` then restores the far plane to 1000.
		GetComponent<Camera>().farClipPlane = 1;
		Invoke("Enablecammask", 0.25f);
	}

	void Enablecammask()
	{
		GetComponent<Camera>().farClipPlane = 1000;
	}

	void Start()
	{
		// Cleared again only by the Quit button, before leaving.
		Upgradepage.Isfromlevel = true;
		Time.timeScale = 1;
		Completegroup.SetActive(false);
		Failgroup.SetActive(false);
		Cash = 0;
		// Level 1 maps to index 0 of the reward tables.
		Indexvalue = Levelselection.Selectedlevel - 1;
		// Any value other than "Levelcomplete" takes the fail path.
		if (Showgroup == "Levelcomplete")
		{

			shareOnNextBtn = false;
			shareTickMark.SetActive(false);
			shareUnTickMark.SetActive(true);

			// Every fifth level starts with the share box ticked. `Showcomplete` later re-applies
			// it by the tenth-level rule, so level 15 ends up unticked once the reward panel
			// opens.
			if (Levelselection.Selectedlevel % 5 == 0)
			{
				shareTickMark.SetActive(true);
				shareUnTickMark.SetActive(false);
				shareOnNextBtn = true;


			}
			Victoryset.SetActive(true);
			Showvictorypage();
			Completegroup.SetActive(true);
			// A win resets the saved consecutive-fail counter, and each fail below adds one to it.
			PlayerPrefs.SetInt(Upgradepage.Failcount, 0);
			if (Victoryset.GetComponent<AudioSource>() && !Pausescreen.Ismute)
			{
				Victoryset.GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			Failgroup.SetActive(true);
			PlayerPrefs.SetInt(Upgradepage.Failcount, PlayerPrefs.GetInt(Upgradepage.Failcount) + 1);
			Showfail();
		}
		if (Pausescreen.Ismute)
		{
			// Mutes the sources that exist at this moment, including the victory or fail sound
			// just started above.
			Allaudio = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			for (int i = 0; i < Allaudio.Length; i++)
			{
				Allaudio[i].mute = true;
			}
		}
		// Shows the saved balance before any reward is added; `Showcomplete` refreshes it after
		// crediting.
		Cashbtn.transform.FindChild("Cashtext").GetComponent<TextMesh>().text = string.Empty + PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		CheckUnlockallbuttons();
	}

	void Delayaddcomplete()
	{
		
	}

	void Delayaddfail()
	{

	}

	public GameObject Beatset, Beatbg, Beatpopupbg, User1, User2, Sharebtn, Beatclose, Unlockallguns, Unlockalllevels;
	public TextMesh user1name, User1score, User2name, User2score;
	public GameObject Victoryset, Victorypopupbg, Gun1, Gun2, Gun3, Gun4, Gun5, Gun6, Levelcontinue, Vicortylevelbg;
	public Sprite[] Levelthemes;
	public bool Isvictoryshow;
	/// <summary>
	/// Sets the victory art from the level and starts a timed popup. The background scales from 7
	/// down to 1 at 0.35 s. The six guns fade in, then slide to mirrored x positions at 0.7, 0.8
	/// and 0.9 s. The camera shakes at 2 s. The continue button drops to y = −1 at 2.15 s and fades
	/// in at 2.5 s.
	/// </summary>
	void Showvictorypage()
	{
		Isvictoryshow = true;
		Checkeliminateimg();
		Eliminatedimg.GetComponent<SpriteRenderer>().sprite = Eliminateimgsgrp[Imageindex];
		Vicortylevelbg.GetComponent<SpriteRenderer>().sprite = Levelthemes[Levelselection.Selectedthemenumber];
		// Maps the level to a slot in a 25-level cycle: level 26 gives 26 % 25 − 1 = 0, and levels
		// 25 and 50 give the last slot, 24.
		int Selectedindex = 1;
		if (Levelselection.Selectedlevel % 25 != 0)
		{
			Selectedindex = Levelselection.Selectedlevel % 25 - 1;
		}
		else
		{
			Selectedindex = 24;
		}
		Character.GetComponent<SpriteRenderer>().sprite = Levelobjectiveimg[Selectedindex];

		iTween.ScaleTo(Victorypopupbg.gameObject, iTween.Hash("x", 7, "y", 7, "time", 0.01, "delay", 0, "easetype", "easeoutbounce"));
		iTween.ScaleTo(Victorypopupbg.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.25, "delay", 0.35, "easetype", "easeoutbounce"));
		iTween.FadeTo(Victorypopupbg, iTween.Hash("a", 1, "time", 0.25, "delay", 0.25));
		iTween.FadeTo(Gun1, iTween.Hash("a", 1, "time", 0.25, "delay", 0.35));
		iTween.FadeTo(Gun2, iTween.Hash("a", 1, "time", 0.25, "delay", 0.35));
		iTween.FadeTo(Gun3, iTween.Hash("a", 1, "time", 0.25, "delay", 0.35));
		iTween.FadeTo(Gun4, iTween.Hash("a", 1, "time", 0.25, "delay", 0.35));
		iTween.FadeTo(Gun5, iTween.Hash("a", 1, "time", 0.25, "delay", 0.35));
		iTween.FadeTo(Gun6, iTween.Hash("a", 1, "time", 0.25, "delay", 0.35));
		iTween.FadeTo(Levelcontinue, iTween.Hash("a", 1, "time", 0.5, "delay", 2.5));
		iTween.MoveTo(Levelcontinue, iTween.Hash("y", -1, "time", 0.05, "delay", 2.15));

		iTween.MoveTo(Gun1, iTween.Hash("x", -2.79, "time", 0.25, "delay", 0.7, "easetype", iTween.EaseType.easeInBounce));
		iTween.MoveTo(Gun2, iTween.Hash("x", -2.95, "time", 0.25, "delay", 0.8, "easetype", iTween.EaseType.easeInBounce));
		iTween.MoveTo(Gun3, iTween.Hash("x", -3.08, "time", 0.25, "delay", 0.9, "easetype", iTween.EaseType.easeInBounce));
		iTween.MoveTo(Gun4, iTween.Hash("x", 2.79, "time", 0.25, "delay", 0.7, "easetype", iTween.EaseType.easeInBounce));
		iTween.MoveTo(Gun5, iTween.Hash("x", 2.95, "time", 0.25, "delay", 0.8, "easetype", iTween.EaseType.easeInBounce));
		iTween.MoveTo(Gun6, iTween.Hash("x", 3.08, "time", 0.25, "delay", 0.9, "easetype", iTween.EaseType.easeInBounce));
		iTween.FadeTo(Victorypopupbg, iTween.Hash("a", 1, "time", 0.25, "delay", 0.25));

		iTween.ShakePosition(gameObject, iTween.Hash("x", 0.25, "y", 0.25, "time", 0.5, "delay", 2, "easetype", "easeoutbounce"));

		iTween.FadeTo(Character.gameObject, iTween.Hash("a", 1, "time", 0.2, "delay", 0.5, "easetype", "Linear"));
		// The eliminated stamp starts at seven times size, fades in at 1.5 s, then bounces down to
		// 0.7 at 1.85 s.
		iTween.ScaleTo(Eliminatedimg.gameObject, iTween.Hash("x", 7, "y", 7, "time", 0.01, "delay", 0, "easetype", "easeoutbounce"));
		iTween.FadeTo(Eliminatedimg.gameObject, iTween.Hash("a", 1, "time", 0.5, "delay", 1.5, "easetype", "Linear"));
		iTween.ScaleTo(Eliminatedimg.gameObject, iTween.Hash("x", 0.7, "y", 0.7, "time", 0.5, "delay", 1.85, "easetype", "easeoutbounce"));
	}

	/// <summary>
	/// Clears `Isvictoryshow` at once, so further `Levelcontinue` taps are ignored. The fades start
	/// at 0.15 s, and the whole set moves up to y = 30 at 0.25 s.
	/// </summary>
	void Hidevictorypage()
	{
		Isvictoryshow = false;
		iTween.MoveTo(Victoryset, iTween.Hash("y", 30, "time", 0.15, "delay", 0.25));
		iTween.FadeTo(Victorypopupbg, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15));
		iTween.FadeTo(Gun1, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15));
		iTween.FadeTo(Gun2, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15));
		iTween.FadeTo(Gun3, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15));
		iTween.FadeTo(Gun4, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15));
		iTween.FadeTo(Gun5, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15));
		iTween.FadeTo(Gun6, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15));
		iTween.FadeTo(Character, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15));
		iTween.FadeTo(Eliminatedimg, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15));
		iTween.FadeTo(Levelcontinue, iTween.Hash("a", 0, "time", 0.15, "delay", 0.15));
		iTween.MoveTo(Levelcontinue, iTween.Hash("y", -10, "time", 0.15, "delay", 0.15));
	}

	void Update()
	{
		// Arrow keys change the selected level and refresh the art, with the 25-level wrap of
		// Showvictorypage (level 0 gives the last slot).
		if (Input.GetKeyUp(KeyCode.UpArrow))
		{
			Levelselection.Selectedlevel += 1;
			Character.GetComponent<SpriteRenderer>().sprite = Levelobjectiveimg[(Levelselection.Selectedlevel + 24) % 25];
			Checkeliminateimg();
			Eliminatedimg.GetComponent<SpriteRenderer>().sprite = Eliminateimgsgrp[Imageindex];
		}

		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			Levelselection.Selectedlevel -= 1;
			Character.GetComponent<SpriteRenderer>().sprite = Levelobjectiveimg[(Levelselection.Selectedlevel + 24) % 25];
			Checkeliminateimg();
			Eliminatedimg.GetComponent<SpriteRenderer>().sprite = Eliminateimgsgrp[Imageindex];
		}

		if (Input.GetKeyDown(KeyCode.Space))
		{
			Beatpopupopen();
		}
		if (!Input.GetKeyDown(KeyCode.Backspace) && Input.GetKeyDown(KeyCode.Escape))
		{

		}

		if (Input.GetMouseButtonDown(0))
		{
			// A tap that lands on a canvas UI element is left to the UI and not raycast into the
			// scene.
			if(Checkforcanvasobjects.CheckForCanvasObjectsfunc()){
				return;
			}
			// Casts up to 1000 units from this camera. The result stays in the `hit` field, which
			// `CloseBeat` also reads.
			ray1 = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray1,out hit, 1000))
			{
				if (hit.transform.name == "Continue")
				{
					// Each button leaves through a one-second delayed `Gotolevel`, which lets the
					// press animation play. Repeated taps queue more calls, but `Gotolevel`
					// cancels the rest when the first one runs.
					Invoke("Gotolevel", 1);
				}
				if (hit.transform.name == "FContinue")
				{
					Buttonanim(hit.transform.gameObject);
					Invoke("Gotolevel", 1);
				}
				if (hit.transform.name == "Skip")
				{
					// The skip label reading "Next" is treated as an already-cleared level: the
					// result is switched to complete and the screen leaves without charging.
					if (Assignamounttoskip.text != "Next")
					{
						Skiplevel();
					}
					else
					{
						Showgroup = "Levelcomplete";
						Invoke("Gotolevel", 1);
					}
				}

				if (hit.transform.name == "Quit")
				{
					Buttonanim(hit.transform.gameObject);
					Upgradepage.Isfromlevel = false;
					Invoke("Gotolevel", 1);
				}
				if(hit.transform.name=="Beatclose") 
				{
					CloseBeat();
				}
				if (hit.transform.name == "Discountclose")
				{
					Discountpopupdown();
					Buttonanim(hit.transform.gameObject);
				}
				// Only while the victory page shows, so a second tap before it has left pays nothing twice.
				if (hit.transform.name == "Levelcontinue" && Isvictoryshow)
				{
					Hidevictorypage();
					Completegroup.SetActive(true);
					Showcomplete();
				}

				// The two boxes toggle each other: the tapped one hides and the other shows.
				// `FadeTo` makes the newly shown mark fully opaque, since it may have been faded
				// to alpha 0 by an earlier panel fade.
				if(hit.transform.name == "untickShareBox"){
					
					shareTickMark.SetActive(true);
					shareUnTickMark.SetActive(false);
					shareOnNextBtn = true;
					iTween.FadeTo(shareTickMark,iTween.Hash("a",1,"time",0.01));
				}
				if( hit.transform.name == "tickShareBox"){
					shareTickMark.SetActive(false);
					shareUnTickMark.SetActive(true);
					shareOnNextBtn = false;
					iTween.FadeTo(shareUnTickMark ,iTween.Hash("a",1,"time",0.01));
				}
				// The Boolean passed to `AdManager.BuyItem` is the same for both unlock buttons;
				// only the item number differs, 0 for levels and 1 for guns.
				if(hit.transform.name == "Unlockalllevls"){
					AdManager.instance.BuyItem(0,true);
				}
				if(hit.transform.name == "Unlockallguns"){
					AdManager.instance.BuyItem(1,true);

				}
				if(hit.transform.name == "shareFact"){
					AdManager.instance.FacebookShare(0);
				}
				if(hit.transform.name == "IappAlertclose"){
					if(InappAlert.Instance)
						InappAlert.Instance.Close();
				}
			}
		}
	}

	/// <summary>
	/// Animates whatever object the most recent raycast stored in `hit`, then leaves after one
	/// second like the other exit buttons.
	/// </summary>
	public void CloseBeat()
	{
		Buttonanim(hit.transform.gameObject);
		Invoke("Gotolevel", 1);
	}

	void Gotolevel()
	{
		// Cancels every pending `Invoke` on this behaviour, including other queued `Gotolevel`
		// calls, delayed sounds and the `Showfriends` repeat. The menu is then loaded through the
		// loading scene.
		CancelInvoke();
		Loading.Levelname = "Menu";
		Application.LoadLevelAsync("Loading");

	}

	Ray ray1;
	RaycastHit hit;
	/// <summary>
	/// Credits the level reward and bonus to the saved cash. It unlocks the next level when this
	/// was the newest, fills the statistics, and runs a staggered reveal from 0.5 s to about 3.5 s.
	/// It is reached only from a `Levelcontinue` tap while the victory page shows.
	/// </summary>
	void Showcomplete()
	{
		// The total is rounded up once after adding: a reward of 150.5 and a bonus of 20 credit
		// 171, while the labels below show the unrounded 150.5 and 20.
		int rew=Mathf.CeilToInt(Rewardalloted[Indexvalue]+Bonusalloted[Indexvalue]);

		Cash=PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		Cash+=rew;
		PlayerPrefs.SetInt(Upgradepage.Earnedcash,Cash);
		// The "accuracy" figure is derived from time left: 45 seconds remaining shows 100 × 45 +
		// 100 = 4600.
		Scoretoshow=(100*remainingDuration)+100;
		if(Cashbtn.transform.FindChild("Cashtext")){
			Cashbtn.transform.FindChild("Cashtext").GetComponent<TextMesh>().text=string.Empty+PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		}
		Assignrewardtext.text=string.Empty+Rewardalloted[Indexvalue];
		Assignbonustext.text=string.Empty+Bonusalloted[Indexvalue];
		Assignheadshottext.text=string.Empty+Noofheadshots;
		Assignkilledtext.text=string.Empty+Noofkilled;
		Assigntimebonustext.text=string.Empty+Timebonusalloted[Indexvalue];
		Assignaccuracytext.text=string.Empty+Scoretoshow;
		// Minutes and seconds, with no zero padding: 125 seconds shows "2 : 5".
		Assigndurationtext.text=string.Empty+Mathf.Abs(remainingDuration/60)+" : "+Mathf.Abs(remainingDuration%60);
		
		iTween.MoveTo(Completegroup,iTween.Hash("y",0,"time",0.01));
		iTween.FadeTo(Bg,iTween.Hash("a",1,"time",0.01,"delay",0.5,"easetype","Linear"));

		iTween.FadeTo(Mr1.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.65,"easetype","Linear"));
		iTween.FadeTo(Mr2.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.65,"easetype","Linear"));
		iTween.FadeTo(Completetext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.6,"easetype","Linear"));
		iTween.FadeTo(Pop2,iTween.Hash("a",1,"time",0.01,"delay",0.8,"easetype","Linear"));
		iTween.FadeTo(Rewardstitle.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.85,"easetype","Linear"));
		iTween.FadeTo(Bonustitle.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.85,"easetype","Linear"));
		iTween.ScaleTo(Reward.gameObject,iTween.Hash("x",3,"y",3,"time",0.01,"delay",0,"easetype","easeoutbounce"));
		iTween.ScaleTo(Bonus.gameObject,iTween.Hash("x",3,"y",3,"time",0.01,"delay",0,"easetype","easeoutbounce"));
		iTween.FadeTo(Reward.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.95,"easetype","Linear"));
		iTween.ScaleTo(Reward.gameObject,iTween.Hash("x",1,"y",1,"time",0.2,"delay",0.95,"easetype","Linear"));
		iTween.FadeTo(Bonus.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.95,"easetype","Linear"));
		iTween.ScaleTo(Bonus.gameObject,iTween.Hash("x",1,"y",1,"time",0.2,"delay",0.95,"easetype","Linear"));
		iTween.FadeTo(Assignrewardtext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1,"easetype","Linear"));
		iTween.FadeTo(Assignbonustext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1,"easetype","Linear"));
		iTween.FadeTo(Statisticstitle.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.2,"easetype","Linear"));
		iTween.FadeTo(Showbg,iTween.Hash("a",1,"time",0.2,"delay",1.25,"easetype","Linear"));
		iTween.FadeTo(Patch1.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.3,"easetype","Linear"));
		iTween.FadeTo(Patch2.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.45,"easetype","Linear"));
		iTween.FadeTo(Patch3.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.6,"easetype","Linear"));
		iTween.FadeTo(Patch4.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.75,"easetype","Linear"));
		iTween.FadeTo(Patch5.gameObject,iTween.Hash("a",1,"time",0.2,"delay",2,"easetype","Linear"));
		
		iTween.FadeTo(Headshottext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.5,"easetype","Linear"));
		iTween.FadeTo(Killedtext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.65,"easetype","Linear"));
		iTween.FadeTo(Durationtext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.8,"easetype","Linear"));
		iTween.FadeTo(Accuracytext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.95,"easetype","Linear"));
		iTween.FadeTo(Timebonustext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",2.1,"easetype","Linear"));

		iTween.FadeTo(Assignheadshottext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.55,"easetype","Linear"));
		iTween.FadeTo(Assignkilledtext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.7,"easetype","Linear"));
		iTween.FadeTo(Assigndurationtext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.85,"easetype","Linear"));
		iTween.FadeTo(Assignaccuracytext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",2,"easetype","Linear"));
		iTween.FadeTo(Assigntimebonustext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",2.15,"easetype","Linear"));

		// Each star is set to ten times its size almost at once. It then bounces back to size 1
		// while fading in and turning a full −360° about z, with each star 0.1 to 0.15 s after the
		// one before.
		iTween.ScaleTo(Headshotstar.gameObject,iTween.Hash("x",10,"y",10,"time",0.01,"delay",0,"easetype","Linear"));
		iTween.ScaleTo(Killedstar.gameObject,iTween.Hash("x",10,"y",10,"time",0.01,"delay",0,"easetype","Linear"));
		iTween.ScaleTo(Durationstar.gameObject,iTween.Hash("x",10,"y",10,"time",0.01,"delay",0,"easetype","Linear"));
		iTween.ScaleTo(Accuracystar.gameObject,iTween.Hash("x",10,"y",10,"time",0.01,"delay",0,"easetype","Linear"));
		iTween.ScaleTo(Timebonusstar.gameObject,iTween.Hash("x",10,"y",10,"time",0.01,"delay",0,"easetype","Linear"));
		
		iTween.ScaleTo(Headshotstar.gameObject,iTween.Hash("x",1,"y",1,"time",0.5,"delay",1.6,"easetype","easeoutbounce"));
		iTween.ScaleTo(Killedstar.gameObject,iTween.Hash("x",1,"y",1,"time",0.5,"delay",1.7,"easetype","easeoutbounce"));
		iTween.ScaleTo(Durationstar.gameObject,iTween.Hash("x",1,"y",1,"time",0.5,"delay",1.85,"easetype","easeoutbounce"));
		iTween.ScaleTo(Accuracystar.gameObject,iTween.Hash("x",1,"y",1,"time",0.5,"delay",2,"easetype","easeoutbounce"));
		iTween.ScaleTo(Timebonusstar.gameObject,iTween.Hash("x",1,"y",1,"time",0.5,"delay",2.15,"easetype","easeoutbounce"));

		iTween.FadeTo(Headshotstar.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.6,"easetype","Linear"));
		iTween.FadeTo(Killedstar.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.7,"easetype","Linear"));
		iTween.FadeTo(Durationstar.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.85,"easetype","Linear"));
		iTween.FadeTo(Accuracystar.gameObject,iTween.Hash("a",1,"time",0.2,"delay",2,"easetype","Linear"));
		iTween.FadeTo(Timebonusstar.gameObject,iTween.Hash("a",1,"time",0.2,"delay",2.15,"easetype","Linear"));

		iTween.RotateAdd(Headshotstar,iTween.Hash("z",-360,"time",0.5,"delay",1.65,"easetype","Linear"));
		iTween.RotateAdd(Killedstar,iTween.Hash("z",-360,"time",0.5,"delay",1.75,"easetype","Linear"));
		iTween.RotateAdd(Durationstar,iTween.Hash("z",-360,"time",0.5,"delay",1.9,"easetype","Linear"));
		iTween.RotateAdd(Accuracystar,iTween.Hash("z",-360,"time",0.5,"delay",2.05,"easetype","Linear"));
		iTween.RotateAdd(Timebonusstar,iTween.Hash("z",-360,"time",0.5,"delay",2.2,"easetype","Linear"));

		iTween.FadeTo(Missiontext.gameObject,iTween.Hash("a",1,"time",0.5,"delay",2,"easetype","Linear"));
		iTween.FadeTo(Continue,iTween.Hash("a",1,"time",0.25,"delay",2.5,"easetype","Linear"));
		iTween.FadeTo(Unlockalllevels,iTween.Hash("a",1,"time",0.25,"delay",2.5,"easetype","Linear"));
		iTween.FadeTo(Unlockallguns,iTween.Hash("a",1,"time",0.25,"delay",2.5,"easetype","Linear"));

		// Each share child is collapsed to zero scale, then fades in at 2.75 s and pops to full
		// size at 3 s.
		foreach(Transform child in Fbshare.transform)
		{
			iTween.ScaleTo(child.gameObject,iTween.Hash("x",0,"y",0,"time",0.05,"delay",0,"easetype","easeoutbounce"));
			iTween.FadeTo(child.gameObject,iTween.Hash("a",1,"time",0.5,"delay",2.75,"easetype","Linear"));
			iTween.ScaleTo(child.gameObject,iTween.Hash("x",1,"y",1,"time",0.5,"delay",3,"easetype","easeoutbounce"));
		}
		iTween.FadeTo(Fbconnectbtn.gameObject,iTween.Hash("a",1,"time",0.5,"delay",2.75,"easetype","Linear"));
		iTween.ScaleTo(Fbconnectbtn.gameObject,iTween.Hash("x",0,"y",0,"time",0.05,"delay",0,"easetype","easeoutbounce"));
		iTween.ScaleTo(Fbconnectbtn.gameObject,iTween.Hash("x",0.7,"y",0.7,"time",0.5,"delay",3,"easetype","easeoutbounce"));
		iTween.MoveTo(Cashbtn,iTween.Hash("x",UIResolutionSet.newPosX(4.61f),"time",0.5,"delay",3,"easetype","Linear"));
		
		if(Completegroup.GetComponent<AudioSource>())
		{
			Completegroup.GetComponent<AudioSource>().Play();
		}
		// Sounds are timed to the reveal: the money sounds at 0.15 s and 0.2 s, and the typing
		// sound at 0.75 s.
		Invoke("Playtypesound",0.75f);
		Invoke("Moneysoundfunc1",0.15f);
		Invoke("Moneysoundfunc2",0.2f);
		CountTimer.Instance.AddLives(1);
		// Only finishing the newest unlocked level unlocks more. With 7 unlocked, clearing level 7
		// saves 8, while clearing level 3 changes nothing.
		if (Levelselection.Selectedlevel >= PlayerPrefs.GetInt(Upgradepage.Levelsunlocked))
		{
			PlayerPrefs.SetInt(Upgradepage.Levelsunlocked, PlayerPrefs.GetInt(Upgradepage.Levelsunlocked) + 1);
		}
		// Lifetime totals read from saved prefs. Only kills is passed on, to the ad manager; the
		// rest go to the debug print.
		int Kills=PlayerPrefs.GetInt(Upgradepage.Totalkills);
		int headshots=PlayerPrefs.GetInt(Upgradepage.Totalheadshots);
		int silentkills=PlayerPrefs.GetInt(Upgradepage.Totalsilentkills);
		int bombs=PlayerPrefs.GetInt(Upgradepage.Totalbombkills );
		int meele=PlayerPrefs.GetInt(Upgradepage.Totalmeleeunlocked);
		print("Totalcount "+Kills+" "+headshots+" "+silentkills+" "+bombs);
		
		if (Kills >= 20 && Kills < 50)
		{
		}
		if (Kills >= 50)
		{
		}
		if (Kills >= 75)
		{
		}
		if (headshots >= 10)
		{
		}
		if (headshots >= 20)
		{
		}
		if (headshots >= 35)
		{
		}
		if ( bombs>= 30)
		{
		}
		if (Upgradepage.Selectedsnipergun<=10 && Upgradepage.Selectedassaultgun>3)
		{
		}
		if (meele >= 2)
		{
		}
		if (silentkills>= 20)
		{
		}
		if(AdManager.instance)
			AdManager.instance.RunActions(AdManager.PageType.LC,Levelselection.Selectedlevel,Kills);
		// Every tenth level leaves the share box ticked; any other level unticks it, overriding
		// the choice made in `Start`.
		if(Levelselection.Selectedlevel%10 == 0){
			shareTickFunctonSetup(true);
		}else{
			shareTickFunctonSetup(false);
		}
		
	}

	/// <summary>
	/// Fills the fail panel and runs its staggered fade-in from 0.5 s to about 2.75 s. It then
	/// picks a hint, reports the fail to the ad manager, and counts fail visits for the in-app
	/// alert.
	/// </summary>
	void Showfail()
	{
		Debug.Log("Devtm Levefail");
		
		// The fail panel reuses the victory reward text objects. The reward and the headshot bonus
		// are added as numbers before they become text.
		Assignrewardtext.text=string.Empty+(Rewardalloted[Indexvalue]+UIcontrol.Extrabonus);
		Assignbonustext.text=string.Empty+Bonusalloted[Indexvalue];
		FAssignheadshottext.text=string.Empty+Noofheadshots;
		FAssignkilledtext.text=string.Empty+Noofkilled;
		// The accuracy figure is a random whole number from 55 to 69, because the int overload of
		// `Random.Range` excludes its upper bound.
		FAssignaccuracytext.text=string.Empty+Random.Range(55,70)+"%";
		FAssigndurationtext.text=string.Empty+Mathf.Abs(remainingDuration/60)+" : "+Mathf.Abs(remainingDuration%60);
		
		// Same 25-level cycle mapping as in `Showvictorypage`.
		int Selectedindex=1;
		if(Levelselection.Selectedlevel%25!=0)
		{
			Selectedindex=Levelselection.Selectedlevel%25-1;
		}
		else
		{
			Selectedindex=24;
		}
		FCharacter.GetComponent<SpriteRenderer>().sprite=Levelobjectiveimg[Selectedindex];        
		iTween.FadeTo(FBg,iTween.Hash("a",1,"time",0.01,"delay",0.5,"easetype","Linear"));
		iTween.FadeTo(FMr1.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.65,"easetype","Linear"));
		iTween.FadeTo(FMr2.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.65,"easetype","Linear"));
		iTween.FadeTo(FCompletetext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.6,"easetype","Linear"));
		
		iTween.FadeTo(FCharacter.gameObject,iTween.Hash("a",1,"time",0.2,"delay",0.8,"easetype","Linear"));
		iTween.FadeTo(FStatisticstitle.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1,"easetype","Linear"));
		iTween.FadeTo(FShowbg,iTween.Hash("a",1,"time",0.2,"delay",1.1,"easetype","Linear"));
		iTween.FadeTo(FPatch1.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.15,"easetype","Linear"));
		iTween.FadeTo(FPatch2.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.3,"easetype","Linear"));
		iTween.FadeTo(FPatch3.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.45,"easetype","Linear"));
		iTween.FadeTo(FPatch4.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.6,"easetype","Linear"));
		iTween.FadeTo(FHeadshottext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.2,"easetype","Linear"));
		iTween.FadeTo(FKilledtext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.35,"easetype","Linear"));
		iTween.FadeTo(FDurationtext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.5,"easetype","Linear"));
		iTween.FadeTo(FAccuracytext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.65,"easetype","Linear"));
		
		iTween.FadeTo(FAssignheadshottext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.25,"easetype","Linear"));
		iTween.FadeTo(FAssignkilledtext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.5,"easetype","Linear"));
		iTween.FadeTo(FAssigndurationtext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.65,"easetype","Linear"));
		iTween.FadeTo(FAssignaccuracytext.gameObject,iTween.Hash("a",1,"time",0.2,"delay",1.8,"easetype","Linear"));
		iTween.FadeTo(FContinue,iTween.Hash("a",1,"time",0.25,"delay",2,"easetype","Linear"));
		iTween.FadeTo(Fskip,iTween.Hash("a",1,"time",0.25,"delay",2.25,"easetype","Linear"));
		iTween.FadeTo(Fquit,iTween.Hash("a",1,"time",0.25,"delay",2.25,"easetype","Linear"));
		
		iTween.ScaleTo(Fpendingimg.gameObject,iTween.Hash("x",4,"y",4,"time",0.01,"delay",0,"easetype","easeoutbounce"));
		iTween.FadeTo(Fpendingimg.gameObject,iTween.Hash("a",1,"time",0.5,"delay",1.25,"easetype","Linear"));
		iTween.ScaleTo(Fpendingimg.gameObject,iTween.Hash("x",1,"y",1,"time",0.5,"delay",1.5,"easetype","easeoutbounce"));
		iTween.FadeTo(Fmissiontext.gameObject,iTween.Hash("a",1,"time",0.5,"delay",1.5,"easetype","Linear"));
		iTween.FadeTo(Unlockalllevels,iTween.Hash("a",1,"time",0.25,"delay",2.5,"easetype","Linear"));
		iTween.FadeTo(Unlockallguns,iTween.Hash("a",1,"time",0.25,"delay",2.5,"easetype","Linear"));
		iTween.FadeTo(Fbconnectbtn1.gameObject,iTween.Hash("a",1,"time",0.5,"delay",2.75,"easetype","Linear"));
		iTween.ScaleTo(Fbconnectbtn1.gameObject,iTween.Hash("x",0,"y",0,"time",0.05,"delay",0,"easetype","easeoutbounce"));
		iTween.ScaleTo(Fbconnectbtn1.gameObject,iTween.Hash("x",0.7,"y",0.7,"time",0.5,"delay",2,"easetype","easeoutbounce"));
		iTween.MoveTo(Cashbtn,iTween.Hash("x",UIResolutionSet.newPosX(4.61f),"time",0.5,"delay",2,"easetype","Linear"));
		// Skipping is offered only on the newest unlocked level. Any earlier level hides the
		// button, so it cannot be tapped.
		if(Levelselection.Selectedlevel==PlayerPrefs.GetInt(Upgradepage.Levelsunlocked))
		{
			iTween.FadeTo(Fskip,iTween.Hash("a",1,"time",0.5,"delay",0.95,"easetype","Linear"));
			// The cost text always differs from "Next", so a skip tap on this label goes to
			// `Skiplevel`.
			Assignamounttoskip.text=string.Empty+Skipcostalloted[Levelselection.Selectedlevel]+
				" to skip this mission." ;
		}
		else
		{
			Fskip.SetActive(false);
		}

		if (Failgroup.GetComponent<AudioSource>())
		{
			Failgroup.GetComponent<AudioSource>().Play();
		}
		// Stamp sound at 1.7 s to match the pending image, and typing at 0.35 s.
		Invoke("Playstampsound", 1.7f);
		Invoke("Playtypesound", 0.35f);

		CheckForLevelSugession ();
		if(AdManager.instance)
			AdManager.instance.RunActions(AdManager.PageType.LF,Levelselection.Selectedlevel,0);
		// The static counter grows on each fail. The alert first shows on the third fail (1, 2,
		// then 3 > 2) and on every fail after that.
		InappAlert.levelFailVisits += 1;
		Debug.Log("--LFVisits "+InappAlert.levelFailVisits);
		if(InappAlert.levelFailVisits>2){
			if(InappAlert.Instance)
				InappAlert.Instance.Show();
		}
	}

	public SpriteRenderer hintImage;
	public TextMesh hintTxt;
	/// <summary>
	/// Shows the armour hint unless the level is in one of the two override lists. It fades the
	/// hint group in at 2.5 s and loops the image between its scale and 1.2 times it, using
	/// ping-pong with no end.
	/// </summary>
	void CheckForLevelSugession(){
		Debug.Log("Selectedlevel.. "+Levelselection.Selectedlevel);
		iTween.FadeTo(hintImage.transform.parent.gameObject,iTween.Hash("a",1,"time",0.25,"delay",2.5,"easetype","Linear"));
		hintImage.sprite = LCHint.Instance.armour;
		hintTxt.text = LCHint.discriptions[1];
		if (silencerLvls.Contains (Levelselection.Selectedlevel)) {
			hintImage.sprite = LCHint.Instance.silencer;
			hintTxt.text = LCHint.discriptions[0];
		}

		if (upgradeWeaponLvs.Contains (Levelselection.Selectedlevel)) {
			hintImage.sprite = LCHint.Instance.bombBarel;
			hintTxt.text = LCHint.discriptions[2];
		}

		iTween.ScaleTo (hintImage.gameObject, iTween.Hash ("scale", hintImage.transform.localScale * 1.2f, "time", 1, "loopType", iTween.LoopType.pingPong, "easeType", iTween.EaseType.linear));
	}

	int Availableamount, Skipcost;
	/// <summary>
	/// Pays the skip cost from saved cash and unlocks the next level. If cash is short, it opens
	/// the store's coin pack when a store instance exists.
	/// </summary>
	void Skiplevel()
	{
		Availableamount=PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		// The float cost goes through its text form into `int.Parse`, so costs are expected to be
		// whole numbers such as 500, whose text is "500".
		Skipcost=int.Parse(Skipcostalloted[Levelselection.Selectedlevel].ToString());
		// Equal cash is enough: 500 against a cost of 500 leaves 0.
		if(Availableamount>=Skipcost)
		{
			Availableamount=Availableamount-Skipcost;
			PlayerPrefs.SetInt(Upgradepage.Earnedcash,Availableamount);
			
			// Dims the button to 0.3 alpha and disables its collider, so the same skip cannot be
			// bought twice from this screen.
			iTween.FadeTo(Fskip,iTween.Hash("a",0.3,"time",0.3,"easetype","Linear"));
			Fskip.GetComponent<BoxCollider>().enabled=false;
			int LevelUnlocked=PlayerPrefs.GetInt(Upgradepage.Levelsunlocked);
			LevelUnlocked++;
			PlayerPrefs.SetInt(Upgradepage.Levelsunlocked,LevelUnlocked);
			Cashbtn.transform.FindChild("Cashtext").GetComponent<TextMesh>().text=string.Empty+PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		}else{
			if(Storepage.Mee)
				Storepage.Mee.ShowHighestcoinpack();
		}

	}


	/// <summary>
	/// Chooses the stamp image from the level's place in the 25-level cycle. Remainders 5, 9, 14
	/// and 24 give 1; 16 and 23 give 2; 11 and 18 give 3; every other remainder gives 0. For
	/// example, level 30 has remainder 5 and gets 1, while level 50 has remainder 0 and gets 0.
	/// </summary>
	void Checkeliminateimg()
	{
		int selRemainder=Levelselection.Selectedlevel%25;
		if(selRemainder!=0)
		{
			if(selRemainder==5||
				selRemainder==9||
				selRemainder==14||selRemainder==24)
			{
				Imageindex=1;
			}                         
			else if(selRemainder==16
				||selRemainder==23)
			{
				Imageindex=2;
			}
			else if(selRemainder==11
				||selRemainder==18
				)
			{
				Imageindex=3;
			}
			else
			{
				Imageindex=0;
			}

		}
		else
		{
			Imageindex=0;
		}
	}
	void Buttonanim(GameObject obj)
	{
		// A negative punch briefly squeezes the button and springs back over 0.75 s.
		iTween.PunchScale(obj,iTween.Hash("x",-0.25,"y",-0.25,"time",0.75,"easetype","Linear"));
	}
	#region Shareoptions
	/// <summary>
	/// Keeps the flag and the two marks in step: exactly one mark is active, and it matches the
	/// flag.
	/// </summary>
	void shareTickFunctonSetup(bool isTick =true){
		shareOnNextBtn = isTick;
		shareTickMark.SetActive(isTick);
		shareUnTickMark.SetActive(!isTick);
	}
	#endregion
	
	#region Beatpopup
	[HideInInspector]
	public bool Isbeatscoreopen=false;
	/// <summary>
	/// Slides the score set down to y = 0 and fades its parts in between 0.3 and 0.5 s, while the
	/// complete panel fades out.
	/// </summary>
	void Beatpopupopen()
	{
		Isbeatscoreopen=true;
		iTween.MoveTo(Beatset,iTween.Hash("y",0,"time",0.5,"delay",0.25,"easetype","Linear"));
		iTween.FadeTo(Beatbg,iTween.Hash("a",1,"time",0.25,"delay",0.3));
		iTween.FadeTo(Beatpopupbg,iTween.Hash("a",1,"time",0.25,"delay",0.35));
		iTween.FadeTo(User1,iTween.Hash("a",1,"time",0.25,"delay",0.4));
		iTween.FadeTo(User2,iTween.Hash("a",1,"time",0.25,"delay",0.45));
		iTween.FadeTo(Sharebtn,iTween.Hash("a",1,"time",0.25,"delay",0.5));
		iTween.FadeTo(Beatclose,iTween.Hash("a",1,"time",0.25,"delay",0.5));
		iTween.FadeTo(Completegroup,iTween.Hash("a",0,"time",0.25,"delay",0.15));
	}
	
	/// <summary>
	/// Reverses the open: fades the parts out, moves the set to y = 50 at 0.5 s, and fades the
	/// complete panel back in.
	/// </summary>
	void Beatpopupclose()
	{
		Isbeatscoreopen=false;
		iTween.MoveTo(Beatset,iTween.Hash("y",50,"time",0.25,"delay",0.5,"easetype","Linear"));
		iTween.FadeTo(Beatbg,iTween.Hash("a",0,"time",0.15,"delay",0.15));
		iTween.FadeTo(Beatpopupbg,iTween.Hash("a",0,"time",0.15,"delay",0.15));
		iTween.FadeTo(User1,iTween.Hash("a",0,"time",0.15,"delay",0.05));
		iTween.FadeTo(User2,iTween.Hash("a",0,"time",0.15,"delay",0.05));
		iTween.FadeTo(Sharebtn,iTween.Hash("a",0,"time",0.15,"delay",0.15));
		iTween.FadeTo(Beatclose,iTween.Hash("a",0,"time",0.15,"delay",0.15));
		iTween.FadeTo(Completegroup,iTween.Hash("a",1,"time",0.15,"delay",0.15));
	}
	
	void Showfriends()
	{
		// Calls `Checkfbbeated` every second after a one-second wait, until `Gotolevel`'s
		// `CancelInvoke` stops it.
		InvokeRepeating("Checkfbbeated",1,1);
	}
	
	void Checkfbbeated()
	{
		
	}
	#endregion
	#region Sounds
	void Playstampsound()
	{
		// Each sound method checks that an `AudioSource` is attached before playing, so an object
		// without one stays silent.
		if (Stampsound.GetComponent<AudioSource>())
		{
			Stampsound.GetComponent<AudioSource>().Play();
		}
	}
	
	void Playtypesound()
	{
		if (Typesound.GetComponent<AudioSource>())
		{
			Typesound.GetComponent<AudioSource>().Play();
		}
	}
	
	void Moneysoundfunc1()
	{
		if (Moneysound1.GetComponent<AudioSource>())
		{
			Moneysound1.GetComponent<AudioSource>().Play();
		}
	}
	
	void Moneysoundfunc2()
	{
		if (Moneysound2.GetComponent<AudioSource>())
		{
			Moneysound2.GetComponent<AudioSource>().Play();
		}
	}
	#endregion

	#region Discountpopup
	public GameObject Discountset, Discountbg, Disountpopupbg, Discountgunimg, Buydiscount, Discountclose;
	[HideInInspector]
	public bool Isdiscountopen=false;
	/// <summary>
	/// Hides every child instantly, then fades the parts in from 0.25 s. The set itself only jumps
	/// to y = 0 at 1.25 s, so the fades have started before it arrives.
	/// </summary>
	void Discountpopupopen()
	{
		Isdiscountopen=true;
		foreach(Transform child in Discountset.transform)
		{
			iTween.FadeTo(child.gameObject,iTween.Hash("a",0,"time",0.01));
		}
		iTween.MoveTo(Discountset,iTween.Hash("y",0,"time",0.05,"delay",0.25+1f));
		iTween.FadeTo(Discountbg,iTween.Hash("a",1,"time",0.25,"delay",0.25));
		iTween.FadeTo(Disountpopupbg,iTween.Hash("a",1,"time",0.25,"delay",0.3));
		iTween.FadeTo(Discountgunimg,iTween.Hash("a",1,"time",0.25,"delay",0.4));
		iTween.FadeTo(Buydiscount,iTween.Hash("a",1,"time",0.25,"delay",0.45));
		iTween.FadeTo(Discountclose,iTween.Hash("a",1,"time",0.25,"delay",0.5));
	}
	
	/// <summary>
	/// Fades the parts out from 0.25 s, then moves the set up to y = 30 at 0.5 s.
	/// </summary>
	void Discountpopupdown()
	{
		Isdiscountopen=false;
		iTween.MoveTo(Discountset,iTween.Hash("y",30,"time",0.15,"delay",0.5));
		iTween.FadeTo(Discountbg,iTween.Hash("a",0,"time",0.15,"delay",0.25));
		iTween.FadeTo(Disountpopupbg,iTween.Hash("a",0,"time",0.15,"delay",0.25));
		iTween.FadeTo(Discountgunimg,iTween.Hash("a",0,"time",0.15,"delay",0.25));
		iTween.FadeTo(Buydiscount,iTween.Hash("a",0,"time",0.15,"delay",0.25));
		iTween.FadeTo(Discountclose,iTween.Hash("a",0,"time",0.15,"delay",0.25));
	}
	#endregion


	/// <summary>
	/// Hides each unlock-all button once its purchase is no longer useful: levels at 100 or more
	/// unlocked, or guns at 12 or more unlocked. Either button is also hidden when its saved
	/// purchase flag is "true".
	/// </summary>
	public void CheckUnlockallbuttons()
	{
		if(PlayerPrefs.GetInt(Upgradepage.Levelsunlocked)>=100 || PlayerPrefs.GetString(Upgradepage.Puchasealllevels)=="true")
		{
			Unlockalllevels.SetActive(false);
		}
		int numberofguns=0;
		// Counts '1' characters across the sniper and assault unlock strings. For example, "1100"
		// and "10100000" give 4, which is below 12, so the guns button stays.
		foreach(char c in PlayerPrefs.GetString(Upgradepage.Snippergunsunlocked).ToCharArray())
		{
			if(c=='1')
			{
				numberofguns++;
			}
		}
		foreach(char c in PlayerPrefs.GetString(Upgradepage.Assaultgunsunlocked).ToCharArray())
		{
			if(c=='1')
			{
				numberofguns++;
			}
		}
		if(numberofguns>=12 || PlayerPrefs.GetString(Upgradepage.Puchaseallguns)=="true")
		{
			Unlockallguns.SetActive(false);
		}
	}
	#region
	public static Checklevelstatus Obj;
	#endregion
}
