/*
 * Runs the level-selection map. It shows and hides the page, scrolls the level strip by horizontal
 * drag, and opens a popup for a tapped level using per-level arrays indexed on 25- and 50-level
 * cycles. Play, upgrade and back buttons each start a chain of Invoke calls: the popup closes at
 * 0.25 s and the page hides at 0.75 s, then Shownow dispatches on showcount to the next screen.
 * The unlocked-level count in PlayerPrefs drives sprites, initial scroll and the auto-opened
 * popup. Other scripts reach the single instance through the static Mee. Showlevelpage must run
 * before StandOnLevel or MoveIcon, because it fills allButtons.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Linq;
using UnityEngine.UI;
using Stores;
using UnityEngine.Advertisements;
public class Levelselection : MonoBehaviour {
    public string Levelselectpopup = "****************";
    public GameObject Levels, Levelset, Levelselpopupobj, Bg, Character1, Character2, Popupclosebtn, Location, Textbg, Cashicon, Skillicon, Snipergun, Assaultgun, Playbtn, Locationicon, Upgradebtn1, Upgradebbtn2, Backbtn, Energy, Levelnumberset, Storebtn, Levelsbackground, Levelselected, Highlighcamera;
    public GameObject Levelbarobj, Leveldotlinces, Leveldotlincesvertical, Leveldot2, LeveldotV2, Helicopter1, Helicopter2, Profilepic, Cloudsimg;
    public GameObject Ratepopupset, Rateblackbg, Ratepopup, Ratecharacter, Ratepatch1, Ratepatch2, Ratestar1, Ratestar2, Ratestar3, Ratestar4, Ratestar5, Ratego, Rateclose;
    public GameObject Unlockalllevelsbtn, Unlockalllevelspopup;
    public Sprite Locked, Unlocked;
    /// <summary>
    /// Isopened is true while the level popup is up, and it stops the drag smoothing in Update.
    /// Isshowing gates all map input in Update. It becomes true one second after Showlevelpage and
    /// false in Hidelevelpage.
    /// </summary>
    bool Isopened, Isshowing;
    public int Levelnumber;
    /// <summary>
    /// Rounded from Selectedtheme for the opened level's slot in the 25-level cycle and kept static
    /// so it outlives this page.
    /// </summary>
    public static int Selectedthemenumber;
    /// <summary>
    /// Indexed by Showlevelnumber, so it needs at least 25 entries, one per slot of the cycle.
    /// </summary>
    public float[] Selectedtheme;
	public TextMesh Locationtext1, Locationtext2, Killtarget, Findtext, Cashtext, Skilltext, Rewardtext , Ratetext;
	/// <summary>
	/// Both position arrays, like the icon and location arrays below, are indexed by
	/// Showlevelnumber (0 to 24).
	/// </summary>
	public Vector3[] Enemyiconpositions1, Enemyiconpositions2;
	public Sprite[] Assingememyicon1, Assingenemyicon2, Assignlocationicon; 
	/// <summary>
	/// Assignfindtext and Assignkilltext are indexed by Assigntextnumber (0 to 49).
	/// Assignrewardamount is indexed by Selectedlevel - 1, so it needs an entry for every level
	/// number that can be opened.
	/// </summary>
	public string[] Assignlocationname, Assignkilltext, Assignfindtext, Assignrewardamount;
	/// <summary>
	/// Rest position of the selection marker, captured in Start and restored by Levelselpopdown.
	/// </summary>
	private Vector3 Startpos;
	/// <summary>
	/// Assigned in Awake, so Start methods on other objects can already use it.
	/// </summary>
	public static Levelselection Mee;
	GameObject Levelsel1, Levelsel2;
	public GameObject Discountset;
	
	/// <summary>
	/// Mask of every layer except layer 14, used only by the back-button raycast on press.
	/// </summary>
	int layerMasknew;
	Ray ray;
	RaycastHit hit;
	/// <summary>
	/// Pos1 is the world x at press and Pos2 the current x. Diff keeps its value after release,
	/// where it decides between tap and drag.
	/// </summary>
	float Pos1 = 0f, Pos2 = 0f, Diff;
	Vector3 Initialpos, Currentpos;
	/// <summary>
	/// Isreleased is false while the strip should still glide toward the drag target. Maleisrelase
	/// sets it back to true one second after a drag ends.
	/// </summary>
	bool Isreleased, Stopnow;
	[HideInInspector]
	public float Minlimit;
	[HideInInspector]
	public float Maxlimit;
	public bool Islevelopened;
	Vector3 pos;
	float projectionvalue;
	public string Isfromnavigated = "Menu";
	string Presenscene = "Levelselection000";
	/// <summary>
	/// Level number of the last opened popup, also used for the reward text index and the ad call
	/// in CheckUnlockallbutton.
	/// </summary>
	public static int Selectedlevel = 0;
	void Awake()
	{
		Mee = this;
	}
	void Start ()
	{
		// Sets locked and unlocked sprites before anything is shown.
		Checklevels();
		Minlimit =  -185;
		Maxlimit = 0;
		Startpos = Levelselected.transform.position;
		// Every popup element starts fully transparent so Levelselpopup can fade it in and
		// Levelselpopdown can fade it out.
		iTween.ColorTo(Bg, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Character1, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Character2, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Popupclosebtn, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Locationicon, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Location, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Killtarget.gameObject, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Findtext.gameObject, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Cashicon, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Skillicon, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Upgradebtn1, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Upgradebbtn2, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Snipergun, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Assaultgun, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Rewardtext.gameObject, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Playbtn, iTween.Hash("a", 0, "time", 0.01));
		iTween.ColorTo(Textbg, iTween.Hash("a", 0, "time", 0.01));

		// When the page is reached from a level, the top bar slides in after 0.5 s instead of 5.5
		// s.
		if (!Upgradepage.Isfromlevel) {
			iTween.MoveTo (Energy, iTween.Hash ("y", 3.67, "time", 0.5, "delay", 5.5, "easetype", "Linear"));
			iTween.MoveTo (Levelnumberset, iTween.Hash ("y", 3.63, "time", 0.5, "delay", 5.5, "easetype", "Linear"));
			iTween.MoveTo (Storebtn, iTween.Hash ("y", 3.67, "time", 0.5, "delay", 5.5, "easetype", "Linear"));
		} else {
			iTween.MoveTo (Energy, iTween.Hash ("y", 3.67, "time", 0.5, "delay", 0.5, "easetype", "Linear"));
			iTween.MoveTo (Levelnumberset, iTween.Hash ("y", 3.63, "time", 0.5, "delay", 0.5, "easetype", "Linear"));
			iTween.MoveTo (Storebtn, iTween.Hash ("y", 3.67, "time", 0.5, "delay", 0.5, "easetype", "Linear"));
		}
		// Starts with the page off-screen and Isshowing false, so no map input is handled until
		// Showlevelpage.
		Hidelevelpage();
        // Bit 14 is set and then inverted, giving a mask that includes all layers but 14.
        layerMasknew = 1 << 14;
        layerMasknew = ~layerMasknew;
        // The marker must have children named exactly Levelselected1 and Levelselected2. These are
        // the two rings pulsed by Scalein and Scaleout.
        Levelsel1 = Levelselected.transform.FindChild("Levelselected1").gameObject;
		Levelsel2 = Levelselected.transform.FindChild("Levelselected2").gameObject;
		iTween.ColorTo(Levelsel1, iTween.Hash("a", 0, "time", 0, "easetype","Linear"));
		iTween.ColorTo(Levelsel2, iTween.Hash("a", 0, "time", 0, "easetype","Linear"));
		Upgradepage.Mee.Levelnumtext.text = "" + PlayerPrefs.GetInt(Upgradepage.Levelsunlocked);
		// Converts the unlocked count to a 0-based slot in the 25-level cycle. For example, 27
		// gives 27 % 25 = 2, so slot 1. A multiple of 25 such as 50 gives remainder 0, so slot 24.
		Showlevelnumber = PlayerPrefs.GetInt(Upgradepage.Levelsunlocked);
		if (Showlevelnumber % 25 != 0)
		{
			Showlevelnumber = Showlevelnumber % 25 - 1;
		}
		else
		{
			Showlevelnumber = 24;
		}

		//Unlock all levels settings
		Unlockalllevelsbtn.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
		// Keyboard shortcuts open and close the rate popup directly, independent of Isshowing.
		if (Input.GetKeyDown(KeyCode.Space))
		{
			Ratepopupopen();
		}
		if (Input.GetKeyDown(KeyCode.C))
		{
			Ratepopupdown();
		}
		if (Isshowing)
		{
			// A press is ignored while the store or the unlock-all popup is showing, and also when
			// a canvas UI element lies under the pointer.
			if (Input.GetMouseButtonDown(0) && Storepage.Mee && !Storepage.Mee.Isshowing && !Unlockalllevelspopup.activeSelf)
			{
				if (Checkforcanvasobjects.CheckForCanvasObjectsfunc())
				{
					return;
				}
				// Requires a Camera on this same GameObject. Drag distance is measured in world
				// units along x.
				Pos1 = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition).x;
				// The drag target is computed from where the strip was at press, not from where it
				// is each frame.
				Initialpos = Levelset.transform.position;
				Isreleased = true;
				ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition); 
				// The back button is detected on press rather than release. The raycast excludes
				// layer 14.
				if (Physics.Raycast(ray, out hit, 1000f, layerMasknew) && hit.transform.name == "Backbtn")
				{
					// Back sequence: popup down at 0.25 s, page hidden at 0.75 s, loading
					// immediately, then Shownow at 1.5 s with showcount 2, which calls
					// Menupage.Menuup.
					Invoke("Levelselpopdown", 0.25f);
					Invoke("Hidelevelpage", 0.75f);
					showcount = 2;
					Invoke("Showloadingnow", 0.0f);
					Invoke("Shownow", 1.5f);
					// The popup StandOnLevel schedules must not open over the main menu.
					CancelInvoke("Shownowpopup");
					Buttonanim(hit.transform.gameObject);
					Menusounds.Mee.Stopall(2f);
					Menusounds.Mee.Menu2();
					Menusounds.Mee.Playbuttonsound (3);

					Upgradepage.Mee.Levelnumtext.text = "" + PlayerPrefs.GetInt(Upgradepage.Levelsunlocked);
				}
			}
			if (Input.GetMouseButton(0) && Storepage.Mee && !Storepage.Mee.Isshowing)
			{
				// Once the pointer has moved more than 0.1 world units, the press counts as a
				// drag. Any pending Maleisrelase is cancelled so the strip keeps following.
				Pos2 = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition).x;
				Diff = Pos2 - Pos1;
				if (Mathf.Abs(Diff) > 0.1f)
				{
					Isreleased = false;
					CancelInvoke("Maleisrelase");
				}
			}
			if (Input.GetMouseButtonUp(0) && Storepage.Mee && !Storepage.Mee.Isshowing && !Unlockalllevelspopup.activeSelf)
			{
				if (Checkforcanvasobjects.CheckForCanvasObjectsfunc())
				{
					return;
				}
				// After a drag, the strip keeps gliding for one more second before Maleisrelase
				// stops it. A release within 0.1 units is a tap, raycast against all layers and
				// passed to Clickcontrol.
				if (Mathf.Abs(Diff) > 0.1f)
				{
					Invoke("Maleisrelase", 1f);
				}
				else
				{
					ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast(ray, out hit, 1000f))
					{
						Clickcontrol(hit.transform.gameObject);
					}
				}
			}
			// Smoothing runs while dragging and during the second after a drag, unless the popup
			// is open. The current x is first clamped to the limits.
			if ((!Isreleased) && !Isopened)
			{
				Currentpos = Levelset.transform.position;
				if (Currentpos.x < Minlimit)
				{
					Currentpos.x = Minlimit;
					Levelset.transform.position = Currentpos;
				}
				if (Currentpos.x > Maxlimit)
				{
					Currentpos.x = Maxlimit;
					Levelset.transform.position = Currentpos;
				}
				// The target is the press-time x plus twice the drag, clamped. For example,
				// Initialpos.x = -20 and Diff = 3 give -14. Lerping by 5 * deltaTime covers about
				// 8% of the remaining gap per frame at 60 fps.
				float value = Initialpos.x + (Diff * 2);
				value = Mathf.Clamp(value, Minlimit, Maxlimit);
				Levelset.transform.position = Vector3.Lerp(Levelset.transform.position, new Vector3(value, Initialpos.y, Initialpos.z), 5 * Time.deltaTime);
			}
		}
	}
	void Storeclose()
	{
		Storepage.Mee.Storedown();
	}
	void Maleisrelase()
	{
		Isreleased = true;
	}
	/// <summary>
	/// The first chain selects the action by object name. Background, close, energy and cash taps
	/// close the popup.
	/// </summary>
	void Clickcontrol(GameObject obj)
	{
        if (obj.name == "Bg" || obj.name == "Popclose" || obj.name == "Energybtn" || obj.name == "Cashbtn")
        {
            Islevelopened = false;
            Levelselpopdown();
        }
        else if (obj.transform.name.Contains("Level") && obj.transform.parent.name == Levels.name)
        {
            // While a popup is open, tapping any level only closes it. A second tap is then needed
            // to open another level.
            if (Islevelopened)
            {
                Levelselpopdown();
                Islevelopened = false;
            }
            else
            {
                // Substring(5) skips the five letters of Level, and int.Parse throws if the
                // remainder is not a whole number. Unlocked levels open the popup. Locked ones
                // open the store's unlock-all offer. Both cancel the pending automatic popup.
                Levelnumber = int.Parse(obj.transform.name.Substring(5));
                if (Levelnumber <= PlayerPrefs.GetInt(Upgradepage.Levelsunlocked))
                {
                    CancelInvoke("Shownowpopup");
                    Showlevelpopup(obj);
                }
                else if (Storepage.Mee)
                {
                    CancelInvoke("Shownowpopup");
                    Storepage.Mee.Unlockalllevls();
                }
            }
        }
        else if (obj.name == "Play")
        {
            // Play uses showcount 1. Shownow then calls Gotoupgradepage, which starts a second
            // chain ending in the sniper upgrade view.
            Invoke("Levelselpopdown", 0.25f);
            Invoke("Hidelevelpage", 0.75f);
            showcount = 1;
            Invoke("Showloadingnow", 0.5f);
            Invoke("Shownow", 1.25f);
            Currentupgradespage.Mee.Isinupgrade = "Menu";
            Menupage.Previousscene = "Levelselection";
        }
        else if (obj.name == "Upgradesniper")
        {
            Invoke("Levelselpopdown", 0.25f);
            Invoke("Hidelevelpage", 0.75f);
            showcount = 3;
            Invoke("Showloadingnow", 0.5f);
            Invoke("Shownow", 1.25f);
            Menupage.Previousscene = "Levelselection";
            Menusounds.Mee.Playbuttonsound(1);
        }
        else if (obj.name == "Upgradeassault")
        {
            Invoke("Levelselpopdown", 0.25f);
            Invoke("Hidelevelpage", 0.75f);
            showcount = 4;
            Invoke("Showloadingnow", 0.5f);
            Invoke("Shownow", 1.25f);
            Menupage.Previousscene = "Levelselection";
            Menusounds.Mee.Playbuttonsound(2);
        }


        // This section reads the hit field from Update's last raycast. When called from Update,
        // that is the same object as obj. Background taps get no punch animation or sound.
        if (hit.transform.name == "Bg" || hit.transform.name == "Levelpopupbg")
        {

        }
        else if (hit.transform.name == "Popclose" || hit.transform.name == "Play" || hit.transform.name == "Upgradeassault" || hit.transform.name == "Upgradesniper")
        {
            Buttonanim(hit.transform.gameObject);
            Menusounds.Mee.Playbuttonsound(0);
        }
		
		if(hit.transform.name == "Rateclose"){			
			Ratepopupdown();
			Buttonanim(hit.transform.gameObject);
		}
		
		// Stores the rated flag in PlayerPrefs. AddReward then refreshes the cash display and
		// closes the popup 0.6 s later.
		if(hit.transform.name == "Ratego"){
			PlayerPrefs.SetString("rated", "true");
			Invoke("AddReward", 0.6f);
			
		}
		if(hit.transform.name == "Discountclose"){
			// Stops the repeating Hideautopopup that Ratepopupopen started before closing the
			// discount page.
			CancelInvoke("Hideautopopup");
			if(Discountset.GetComponent<Discountpage>()){
				Discountset.GetComponent<Discountpage>().Discountclose();
			}
		}
	}

	/// <summary>
	/// Refreshes the cash text from the stored Earnedcash value; it does not change the stored
	/// amount itself.
	/// </summary>
	void AddReward(){
		if(Upgradepage.Mee.Totalcash){
			Upgradepage.Mee.Totalcash.text = "" + PlayerPrefs.GetInt(Upgradepage.Earnedcash);
		}
		Ratepopupdown();
	}
	/// <summary>
	/// iTween onupdate callback from Showlevelpopup. It receives values running from 3 to 2.5 and
	/// applies each as the highlight camera's orthographic size.
	/// </summary>
	void Smoothvalue(float value)
	{
		projectionvalue = value;
		Highlighcamera.GetComponent<Camera>().orthographicSize = projectionvalue;
	}
	void Showloadingnow()
	{
		Menupage.Mee.Showloading();
	}
	/// <summary>
	/// Dispatches on showcount, which each caller sets just before scheduling. If chains overlap,
	/// the last value written wins.
	/// </summary>
	void Shownow()
	{
		if (showcount == 1) {
			// Play path: the loading screen is shown again and Gotoupgradepage sets showcount 3
			// and reschedules this method. So Play finishes in the same state as the sniper
			// upgrade button.
			Invoke ("Showloadingnow", 0.5f);
			Gotoupgradepage ();
		} else if (showcount == 2) {
			Menupage.Mee.Menuup ();
		} else if (showcount == 3) {
			// Branches 3 and 4 differ only in the upgrade panel raised and the clickedposy value
			// passed to Upgradepage.
			Upgradepage.Mee.Upgradeup ();
			Upgradepage.Mee.Sniperupgradeup ();
			Upgradepage.Mee.clickedposy = 2.33f;
			Upgradepage.Mee.Sidebuttonsup ();
			Upgradepage.Mee.Bg.GetComponent<SpriteRenderer> ().sprite = Currentupgradespage.Mee.Bgs [1];
			Currentupgradespage.Mee.Box1.SetActive (true);
			Currentupgradespage.Mee.Box2.SetActive (true);
		} else if (showcount == 4) {
			Upgradepage.Mee.Upgradeup ();
			Upgradepage.Mee.Assaultup ();
			Upgradepage.Mee.clickedposy = 1.369f;
			Upgradepage.Mee.Sidebuttonsup ();
			Upgradepage.Mee.Bg.GetComponent<SpriteRenderer> ().sprite = Currentupgradespage.Mee.Bgs [1];
			Currentupgradespage.Mee.Box1.SetActive (true);
			Currentupgradespage.Mee.Box2.SetActive (true);
		}
	}
    /// <summary>
    /// Besides the upgrade chain, this counts upgrade visits in InappAlert's static counter. From
    /// the third visit on, the alert is shown on every visit while InappAlert.Instance exists.
    /// </summary>
    public void Gotoupgradepage()
    {
        Invoke("Levelselpopdown", 0.25f);
        Invoke("Hidelevelpage", 0.75f);
        showcount = 3;
        Invoke("Shownow", 1.25f);
        Menupage.Previousscene = "Levelselection";
        Menusounds.Mee.Playbuttonsound(1);
        InappAlert.upgradeVisits++;
        Debug.Log("--upgradeVisits " +InappAlert.upgradeVisits);
        if (InappAlert.upgradeVisits >= 3 && InappAlert.Instance)
        {
            InappAlert.Instance.Show();
        }

        GiftsPopUp.Instance.SetInUpgradePos();
    }
    /// <summary>
    /// Every child of Levels must be named Level&lt;n&gt;. A level shows the Unlocked sprite when n
    /// is at most the stored unlocked count.
    /// </summary>
    public void Checklevels ()
	{
		foreach (Transform child in Levels.transform) 
		{
			int tempchild = int.Parse(child.name.Substring(5));
			if (tempchild <= PlayerPrefs.GetInt(Upgradepage.Levelsunlocked))
			{
				child.transform.GetComponent<SpriteRenderer>().sprite = Unlocked;
			}
			else
			{
				child.transform.GetComponent<SpriteRenderer>().sprite = Locked;
			}
		}
	}
	/// <summary>
	/// Showlevelnumber is the 0-based slot in the 25-level cycle. Assigntextnumber is the slot in
	/// the 50-level cycle used for the text arrays.
	/// </summary>
	public int Showlevelnumber, Assigntextnumber;
	/// <summary>
	/// Fills the popup from the Showlevelnumber, Assigntextnumber and Selectedlevel fields, which
	/// Showlevelpopup sets before calling.
	/// </summary>
	void Assignvalues(int Levelnum){
		Levelnum--;
		Findtext.text = Assignfindtext[Assigntextnumber];
		Locationtext2.text = Assignlocationname[Showlevelnumber];
		Cashtext.text = Assignrewardamount[Selectedlevel-1];
		Location.GetComponent<SpriteRenderer>().sprite = Assignlocationicon[Showlevelnumber];
		Killtarget.text = Assignkilltext[Assigntextnumber];
		Character1.transform.localPosition = Enemyiconpositions1[Showlevelnumber];
		Character2.transform.localPosition = Enemyiconpositions2[Showlevelnumber];
		// An empty sprite entry clears the character, so a previous level's enemy does not remain
		// visible.
		if(Assingememyicon1[Showlevelnumber])
			Character1.GetComponent<SpriteRenderer>().sprite = Assingememyicon1[Showlevelnumber];
		else
			Character1.GetComponent<SpriteRenderer>().sprite = null;
		
		if(Assingenemyicon2[Showlevelnumber])
			Character2.GetComponent<SpriteRenderer>().sprite = Assingenemyicon2[Showlevelnumber];
		else
			Character2.GetComponent<SpriteRenderer>().sprite = null;
		
	}
	void Showlevelpopup(GameObject obj)
	{
		// Places the selection marker 0.31 units below the tapped button.
		Vector3 tempvector3 = obj.transform.position;
        tempvector3.y = tempvector3.y - 0.31f;
        Levelselected.transform.position = tempvector3;
		// For example, level 26 gives 26 % 25 = 1, so slot 0. Level 25 gives remainder 0, so slot
		// 24.
		Showlevelnumber = Levelnumber % 25;
		if (Showlevelnumber != 0) 
		{
			Showlevelnumber = Showlevelnumber - 1;
		} 
		else 
		{
			Showlevelnumber = 24;
		}
		// Same wrap on a 50-level cycle. Level 50 maps to 49, and level 51 maps to 0.
		Assigntextnumber = Levelnumber % 50;
		if (Assigntextnumber != 0) 
		{
			Assigntextnumber = Assigntextnumber - 1;
		} 
		else 
		{
			Assigntextnumber = 49;
		}
		// The level name and Selectedlevel are set here, before the Play tap that loads the level.
		Loading.Levelname = "LEVEL" + Levelnumber;
		Selectedlevel = Levelnumber;
		Selectedthemenumber = Mathf.RoundToInt(Selectedtheme[Showlevelnumber]);
		Assignvalues(Showlevelnumber);
		Levelselpopup();
		Vector3 tempvector3new = obj.transform.position;
		Vector3 tempcamerapos = Highlighcamera.transform.position;
		tempcamerapos.x = tempvector3new.x;
		tempcamerapos.y = tempvector3new.y;
		// The highlight camera is enabled and zooms from 3 to 2.5 over 0.5 s through Smoothvalue
		// while it moves onto the button.
		Highlighcamera.SetActive(true);
		projectionvalue = 3.95f;
		iTween.ValueTo(Highlighcamera, iTween.Hash("from", 3, "to", 2.5, "time", 0.5, "onupdatetarget", this.gameObject, "onupdate", "Smoothvalue", "easetype", "Linear"));
		// Only x is passed through UIResolutionSet.checkPosition for screen adjustment. y comes
		// straight from the button.
		Vector3 tempselected = UIResolutionSet.checkPosition(new Vector3(tempcamerapos.x,1f,1f));
		iTween.MoveTo(Highlighcamera, iTween.Hash("x",tempselected.x, "y",tempcamerapos.y, "time",0.5, "easetype","easeoutexpo"));
		Islevelopened = true;
		Vector3 prifilepos = obj.transform.position;
		// Profile picture sits half a unit above the opened level's button.
		Profilepic.transform.position = new Vector3(prifilepos.x,prifilepos.y+0.5f,prifilepos.z);
		Menusounds.Mee.Levelpopupopen.GetComponent<AudioSource>().Play();
		Upgradepage.Mee.Levelnumtext.text = "" + Selectedlevel;
	}
	/// <summary>
	/// Entry point when the map becomes visible. It fades the page in and fills allButtons from the
	/// child named Levels, in child order. MoveIcon assumes index n - 1 is level n, so children
	/// must be ordered by level.
	/// </summary>
	public void Showlevelpage()
	{
		iTween.MoveTo(Upgradepage.Mee.Storebtn, iTween.Hash("y", 3.67, "time", 0.15, "delay", 0.6, "easetype", "Linear"));
		iTween.FadeTo(Levelsbackground, iTween.Hash("a", 0, "time", 0.01));
		iTween.FadeTo(Levelsbackground, iTween.Hash("a", 1, "time", 0.5, "delay", 0.25));
		int childcount = 0;
		foreach (Transform child in Levelset.transform)
		{
			iTween.FadeTo(child.gameObject,iTween.Hash("a",0.01,"time",0.01));
			iTween.FadeTo(child.gameObject, iTween.Hash("a",1,"time",0.5, "delay",1));
			if(child.gameObject.name=="Levels")
			{
				// Rebuilt on every show, so buttons added or reordered in the scene are picked up.
				allButtons = new GameObject[child.transform.childCount];
				foreach (Transform childLvl in child.transform){
					allButtons[childcount] = childLvl.gameObject;
					childcount++;
				}
			}
		}
		// Brings Levelset back from y = 10, where Hidelevelpage leaves it.
		iTween.MoveTo(Levelset, iTween.Hash("y",0,"time",0.01, "delay",0.25));
		Vector3 tempback = UIResolutionSet.checkPosition(new Vector3(-6f,1f,1f));
		tempback.x=UIResolutionSet.newPosX(-6.26f);
		iTween.ScaleTo(Backbtn, iTween.Hash("x",1, "y",1, "time", 0.01, "delay", 0, "easetype", "Linear"));
		iTween.MoveTo(Backbtn, iTween.Hash("x", tempback.x, "time", 0.01, "delay", 0.5, "easetype", "Linear"));

		//Unlock all  button to 
		tempback.x=UIResolutionSet.newPosX(5f);
		iTween.MoveTo(Unlockalllevelsbtn, iTween.Hash("x", tempback.x, "time", 0.01, "delay", 0.5, "easetype", "Linear"));

		// Map input starts one second after the page appears, during the fade-in.
		Invoke("Showtrue",1);
		Levelbarobj.SetActive(true);
		Leveldotlinces.SetActive(true);
		Leveldotlincesvertical.SetActive(true);
		Leveldot2.SetActive(true);
		LeveldotV2.SetActive(true);
		Helicopter1.SetActive(true);
		Helicopter2.SetActive(true);
		// Ambient loops each reschedule themselves. Hidelevelpage cancels all of them.
		Moveline();
		Invoke("Movebar",5);
		Movehelicopter1();
		Invoke("Movehelicopter2",7);
		Vector3 tempx = Levelset.transform.position;
		Levelnumber = PlayerPrefs.GetInt(Upgradepage.Levelsunlocked);
		Localunloked = PlayerPrefs.GetInt(Upgradepage.Levelsunlocked);
		Cloudsimg.SetActive(true);
		// Initial scroll puts the latest level in view. With 20 unlocked, x = -33 and Initialpos.x
		// matches, so a drag continues from there. With 7 or fewer unlocked, the strip stays at 0.
		float tempfloat = -(Localunloked * 1.65f);
		if (Localunloked > 7f) {
			Initialpos.x = tempfloat;
		} else {
			tempfloat = 0f;
		}
		Levelset.transform.position = new Vector3(tempfloat,tempx.y,tempx.z);
        Presenscene = "Levelselection";
		// Both run three seconds later, after the fade-in. Hidelevelpage cancels them if the page
		// leaves first.
		Invoke("Checklevels" , 3);
		//for unlocking all buttons settings
		Invoke("CheckUnlockallbutton" , 3);
        Debug.Log("FB pic move leveNumber=" + Levelnumber);
        // Moves the marker icon from the previous level to the latest unlocked one. It then
        // schedules that level's popup.
        StandOnLevel(Levelnumber);
		Invoke("Discountopen",1.5f);
		// Static count of page shows, reset in CheckUnlockallbutton once it reaches 4 while the
		// unlock-all button is visible.
		++Levelcount;
    }
	int showcount;
	//setting UnlockAllbutton

	void CheckUnlockallbutton()
	{
		// Button stays visible only if the stored purchase flag is exactly "false" and fewer than
		// 100 levels are unlocked. The unlock-all popup is always closed here.
		Unlockalllevelsbtn.SetActive(true);
		if(PlayerPrefs.GetString(Upgradepage.Puchasealllevels) != "false" || PlayerPrefs.GetInt(Upgradepage.Levelsunlocked)>=100){
			Unlockalllevelsbtn.SetActive(false);
		}
		Unlockalllevelspopup.SetActive(false);
		if(Unlockalllevelsbtn.activeSelf && Levelcount >= 4){
			Levelcount = 0;
        }
        if (AdManager.instance)
        {
            // Ad actions for this page receive the last opened level number.
            AdManager.instance.RunActions(AdManager.PageType.LvlSelection, Selectedlevel, 0);
        }
		if(Upgradepage.Mee){
			Upgradepage.Mee.Unlockallguns.SetActive(false);
		}
	}
	public void CloseUnlockalllevelspopup(){
		Unlockalllevelspopup.SetActive(false);
	}
	public GameObject[] allButtons; //Array to holde all the elements we want to move, it holds all our GameObjects
	public GameObject MovingIcon1;
	public static int Levelcount;
	float Localunloked;

	#region Levelselection from levelSelected
	/// <summary>
	/// Moves from level no - 1 to no. For level 1, both indexes clamp to 1, so the icon stays on
	/// the first button.
	/// </summary>
	public void StandOnLevel(int no){
		Debug.Log("-- standOnLevel"+no);
		MoveIcon(MovingIcon1, no-1, no, 0.5f);
	}

	/// <summary>
	/// Level numbers are 1-based and allButtons is 0-based. Numbers beyond the array length throw,
	/// and the array must already be filled by Showlevelpage.
	/// </summary>
	public void MoveIcon(GameObject obj, int frm_no, int to_lno, float _space){
		if(frm_no <1){frm_no =1;}
		if(to_lno <1){to_lno =1;}

		// The icon snaps to the source button, then tweens in local space to an offset of (-0.45,
		// +0.25) from the target over 2 s after a 1 s delay.
		obj.transform.localPosition = allButtons[frm_no-1].transform.localPosition;
		Vector3 targtPos = allButtons[to_lno-1].transform.localPosition; //Get the target position

		Debug.Log("targtPos"+targtPos+"-name"+allButtons[frm_no-1].name);
		iTween.MoveTo(obj, iTween.Hash("x", targtPos.x-0.45f, "y", targtPos.y+0.25f, "time", 2, "delay", 1, "easeType",iTween.EaseType.easeOutSine,"isLocal",true));
		// The automatic popup fires at 3 s, just as the 1 s delay plus 2 s move ends. It is
		// skipped if a popup is already open.
		if (Islevelopened == false) {
			Invoke("Shownowpopup" , 3);
		}
	}

	void Shownowpopup()
	{
		// Looks up the button by the unlocked count, for example a count of 12 gives Level12. A
		// child with that name must exist under Levels.
		Showlevelpopup(Levels.transform.FindChild("Level"+ Localunloked).gameObject);
	}
	#endregion


	#region Levelselection from back HideLevelPage
	void Showtrue(){
		Isshowing = true;
	}

	// hide level page
	public void Hidelevelpage()
	{
		Isshowing = false;
		iTween.FadeTo(Levelsbackground, iTween.Hash("a", 0, "time", 0.5, "delay", 1));
		foreach (Transform child in Levelset.transform) {
			iTween.FadeTo(child.gameObject, iTween.Hash("a", 0, "time", 0.5, "delay", 0.5));
		}
		// Parks Levelset at y = 10. Showlevelpage moves it back to 0.
		iTween.MoveTo(Levelset, iTween.Hash("y", 10, "time", 0.1, "delay", 0.5));
		Vector3 tempbackpos=UIResolutionSet.checkPosition( new Vector3(-10f, 1f, 1f));
		iTween.MoveTo(Backbtn, iTween.Hash("x", tempbackpos.x, "time", 0.01, "delay", 0.3, "easetype", "Linear"));
		iTween.MoveTo(Unlockalllevelsbtn, iTween.Hash("x", 10, "time", 0.01, "delay", 0.3, "easetype", "Linear"));
		iTween.MoveTo(Upgradepage.Mee.Storebtn, iTween.Hash("y", 15, "time", 0.15, "delay", 0.4, "easetype", "Linear"));
		// Every self-rescheduling ambient loop and every delayed page task is cancelled, so
		// nothing fires while the page is gone.
		CancelInvoke("Movebar");
		CancelInvoke("Moveline");
		CancelInvoke("MovelineVertical");
		CancelInvoke("Movehelicopter1");
		CancelInvoke("Movehelicopter2");
		// What Showlevelpage scheduled for the page must not fire once it has left; it is scheduled
		// again when the page is shown.
		CancelInvoke("Shownowpopup");
		CancelInvoke("Checklevels");
		CancelInvoke("CheckUnlockallbutton");
		Levelbarobj.SetActive(false);
		Leveldotlinces.SetActive(false);
		Leveldot2.SetActive(false);
		LeveldotV2.SetActive(false);
		Leveldotlincesvertical.SetActive(false);
		Helicopter1.SetActive(false);
		Helicopter2.SetActive(false);
		Cloudsimg.SetActive(false);
		Presenscene = "Notlevelselection";

		//Hide unlockalllevels button
		Unlockalllevelsbtn.SetActive(false);
	}
	#endregion

	#region LevelPopup
	void Levelselpopup()
	{
		// Text longer than 60 characters gets one line break: the first space at index 50 or later
		// becomes a newline. For example, spaces at 48 and 53 in a 70-character text put the break
		// at 53.
		if(Findtext.text.Length>60){
			for(int i=0; i<Findtext.text.Length; i++){
				if(i>=50 && Findtext.text[i] == ' '){
					char[] array = Findtext.text.ToCharArray();
					array[i] = '\n';
					Findtext.text = new string(array);
					break;
				}
			}
		}
		// Set before the fades so drag smoothing stops at once.
		Isopened = true;
		iTween.MoveTo(Levelselpopupobj, iTween.Hash("y", 0, "time", 0.01, "delay", 0.01));
		// Fade-in delays step from 0.15 to 0.35 s so the elements appear in sequence.
		iTween.ColorTo(Bg, iTween.Hash("a", 1, "time", 0.1, "delay", 0.15, "easetype", "easeoutback"));
		iTween.ColorTo(Character1, iTween.Hash("a", 1, "time", 0.1, "delay", 0.15, "easetype", "easeoutback"));
		iTween.ColorTo(Character2, iTween.Hash("a", 1, "time", 0.1, "delay", 0.15, "easetype", "easeoutback"));
		iTween.ColorTo(Popupclosebtn, iTween.Hash("a", 1, "time", 0.1, "delay", 0.2, "easetype", "easeoutback"));
		iTween.ColorTo(Locationicon, iTween.Hash("a", 1, "time", 0.1, "delay", 0.2, "easetype", "easeoutback"));
		iTween.ColorTo(Location, iTween.Hash("a", 1, "time", 0.1, "delay", 0.2, "easetype", "easeoutback"));
		iTween.ColorTo(Killtarget.gameObject, iTween.Hash("a", 1, "time", 0.1, "delay", 0.25, "easetype", "easeoutback"));
		iTween.ColorTo(Textbg.gameObject, iTween.Hash("a", 1, "time", 0.1, "delay", 0.25, "easetype", "easeoutback"));
		iTween.ColorTo(Findtext.gameObject, iTween.Hash("a", 1, "time", 0.1, "delay", 0.25, "easetype", "easeoutback"));
		iTween.ColorTo(Cashicon, iTween.Hash("a", 1, "time", 0.1, "delay", 0.3, "easetype", "easeoutback"));
		iTween.ColorTo(Skillicon, iTween.Hash("a", 1, "time", 0.1, "delay", 0.3, "easetype", "easeoutback"));
		iTween.ColorTo(Rewardtext.gameObject, iTween.Hash("a", 1, "time", 0.1, "delay", 0.3, "easetype", "easeoutback"));
		iTween.ColorTo(Snipergun, iTween.Hash("a", 1, "time", 0.1, "delay", 0.35, "easetype", "easeoutback"));
		iTween.ColorTo(Assaultgun, iTween.Hash("a", 1, "time", 0.1, "delay", 0.35, "easetype", "easeoutback"));
		iTween.ColorTo(Upgradebtn1, iTween.Hash("a", 1, "time", 0.1, "delay", 0.35, "easetype", "easeoutback"));
		iTween.ColorTo(Upgradebbtn2, iTween.Hash("a", 1, "time", 0.1, "delay", 0.35, "easetype", "easeoutback"));
		iTween.ColorTo(Playbtn, iTween.Hash("a", 1, "time", 0.1, "delay", 0.35, "easetype", "easeoutback"));
        
        // Starts the alternating ring pulse that Levelselpopdown cancels.
        Scalein();
	}
	/// <summary>
	/// Fades everything out and moves the popup to y = 20 after 0.3 s. It restores the marker,
	/// turns off the highlight camera and stops the pulse. Callers reset Islevelopened themselves.
	/// </summary>
	public void Levelselpopdown()
	{
		Isopened = false;
		iTween.MoveTo(Levelselpopupobj, iTween.Hash("y", 20, "time", 0.25, "delay", 0.3));
		iTween.ColorTo(Bg, iTween.Hash("a", 0, "time", 0.25, "delay", 0.24, "easetype", "easeoutback"));
		iTween.ColorTo(Character1, iTween.Hash("a", 0, "time", 0.25, "delay", 0.24, "easetype", "easeoutback"));
		iTween.ColorTo(Character2, iTween.Hash("a", 0, "time", 0.25, "delay", 0.24, "easetype", "easeoutback"));
		iTween.ColorTo(Popupclosebtn, iTween.Hash("a", 0, "time", 0.25, "delay", 0.24, "easetype", "easeoutback"));
		iTween.ColorTo(Locationicon, iTween.Hash("a", 0, "time", 0.25, "delay", 0.23, "easetype", "easeoutback"));
		iTween.ColorTo(Location, iTween.Hash("a", 0, "time", 0.25, "delay", 0.23, "easetype", "easeoutback"));
		iTween.ColorTo(Killtarget.gameObject, iTween.Hash("a", 0, "time", 0.25, "delay", 0.22, "easetype", "easeoutback"));
		iTween.ColorTo(Findtext.gameObject, iTween.Hash("a", 0, "time", 0.25, "delay", 0.22, "easetype", "easeoutback"));
		iTween.ColorTo(Cashicon, iTween.Hash("a", 0, "time", 0.25, "delay", 0.22, "easetype", "easeoutback"));
		iTween.ColorTo(Skillicon, iTween.Hash("a", 0, "time", 0.25, "delay", 0.22, "easetype", "easeoutback"));
		iTween.ColorTo(Rewardtext.gameObject, iTween.Hash("a", 0, "time", 0.25, "delay", 0.21, "easetype", "easeoutback"));
		iTween.ColorTo(Textbg, iTween.Hash("a", 0, "time", 0.25, "delay", 0.2, "easetype", "easeoutback"));
		iTween.ColorTo(Snipergun, iTween.Hash("a", 0, "time", 0.25, "delay", 0.2, "easetype", "easeoutback"));
		iTween.ColorTo(Assaultgun, iTween.Hash("a", 0, "time", 0.25, "delay", 0.2, "easetype", "easeoutback"));
		iTween.ColorTo(Upgradebtn1, iTween.Hash("a", 0, "time", 0.25, "delay", 0.17, "easetype", "easeoutback"));
		iTween.ColorTo(Upgradebbtn2, iTween.Hash("a", 0, "time", 0.25, "delay", 0.17, "easetype", "easeoutback"));
		iTween.ColorTo(Playbtn, iTween.Hash("a", 0, "time", 0.25, "delay", 0.15, "easetype", "easeoutback"));
		Levelselected.transform.position = Startpos;
		Highlighcamera.SetActive(false);
		CancelInvoke("Scalein");
		CancelInvoke("Scaleout");
    }
	/// <summary>
	/// Repeats every 0.5 s while the rate popup is open, keeping the level popup closed and
	/// cancelling any scheduled automatic popup.
	/// </summary>
	void Hideautopopup()
	{
		CancelInvoke("Shownowpopup");
		Levelselpopdown();
	}
	#endregion

	#region Ratepopup buttons
	/// <summary>
	/// Israteopen tracks the rate popup. Isratepopupshowned is static and stays true once the popup
	/// has opened.
	/// </summary>
	public bool Israteopen;
	public bool Isdiscountopen;
	public static bool Isratepopupshowned;
	/// <summary>
	/// Cancels the discount popup and starts the Hideautopopup repeat. Each child starts
	/// transparent, and the children then fade in with staggered delays.
	/// </summary>
	public void Ratepopupopen(){
		CancelInvoke("Discountopen");
		InvokeRepeating("Hideautopopup",0f,0.5f);
		Israteopen = true;
		foreach (Transform child in Ratepopupset.transform) 
		{
			iTween.FadeTo(child.gameObject, iTween.Hash("a", 0, "time", 0));
		}
		iTween.MoveTo(Ratepopupset, iTween.Hash("y", 0, "time", 0.15, "delay", 0.25, "islocal", true, "easetype", "Linear"));
		iTween.FadeTo(Rateblackbg, iTween.Hash("a", 1, "time", 0.5, "delay", 0.25, "easetype", "Linear"));
		iTween.FadeTo(Ratepopup, iTween.Hash("a", 1, "time", 0.5, "delay", 0.35, "easetype", "Linear"));
		iTween.FadeTo(Ratecharacter, iTween.Hash("a", 1, "time", 0.5, "delay", 0.4, "easetype", "Linear"));
		iTween.FadeTo(Ratepatch1, iTween.Hash("a", 1, "time", 0.5, "delay", 0.45, "easetype", "Linear"));
		iTween.FadeTo(Ratepatch2, iTween.Hash("a", 1, "time", 0.5, "delay", 0.5, "easetype", "Linear"));
		iTween.FadeTo(Ratestar1, iTween.Hash("a", 1, "time", 0.5, "delay", 0.55, "easetype", "Linear"));
		iTween.FadeTo(Ratestar2, iTween.Hash("a", 1, "time", 0.5, "delay", 0.6, "easetype", "Linear"));
		iTween.FadeTo(Ratestar3, iTween.Hash("a", 1, "time", 0.5, "delay", 0.65, "easetype", "Linear"));
		iTween.FadeTo(Ratestar4, iTween.Hash("a", 1, "time", 0.5, "delay", 0.7, "easetype", "Linear"));
		iTween.FadeTo(Ratestar5, iTween.Hash("a", 1, "time", 0.5, "delay", 0.75, "easetype", "Linear"));
		iTween.FadeTo(Ratetext.gameObject, iTween.Hash("a", 1, "time", 0.5, "delay", 0.8, "easetype", "Linear"));
		iTween.FadeTo(Ratego, iTween.Hash("a", 1, "time", 0.5, "delay", 0.85, "easetype", "Linear"));
		
		//close button zoom extended from showpopup
		iTween.ScaleTo(Rateclose, iTween.Hash("x", 0, "time", 0.01));
		iTween.ScaleTo(Rateclose, iTween.Hash("x", 1, "time", 0.01, "delay", 5));
		iTween.FadeTo(Rateclose, iTween.Hash("a", 1, "time", 0.5, "delay", 5, "easetype", "Linear"));
		Isratepopupshowned = true;
	}
	
	/// <summary>
	/// Stops the Hideautopopup repeat and slides the popup to y = 30 while fading every element
	/// out.
	/// </summary>
	public void Ratepopupdown(){
		
		CancelInvoke("Hideautopopup");
		Israteopen = false;
		iTween.MoveTo(Ratepopupset, iTween.Hash("y", 30, "time", 0.5, "delay", 0.15, "islocal", true, "easetype", "Linear"));
		iTween.FadeTo(Rateblackbg, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratepopup, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratecharacter, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratepatch1, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratepatch2, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratestar1, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratestar2, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratestar3, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratestar4, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratestar5, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratetext.gameObject, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.FadeTo(Ratego, iTween.Hash("a", 0, "time", 0.5, "delay", 0.15, "easetype", "Linear"));
		iTween.ScaleTo(Rateclose, iTween.Hash("x", 0, "time", 0.01));
		iTween.ScaleTo(Rateclose, iTween.Hash("x", 1, "time", 0.01, "delay", 15));
		iTween.FadeTo(Rateclose, iTween.Hash("a", 0, "time", 0.5, "delay", 15, "easetype", "Linear"));
	}
	#endregion

	#region Extra Creature animations & stuff
	/// <summary>
	/// Moveline and MovelineVertical alternate every 8.25 s. Each scrolls its pair of dot lines for
	/// 8 s, snaps them back at 8.15 s and schedules the other.
	/// </summary>
	void Moveline()
	{
		iTween.MoveTo(Leveldotlinces, iTween.Hash("y", -15, "time", 8, "islocal", true, "easetype", "Linear"));
		iTween.MoveTo(Leveldotlinces, iTween.Hash("y", 0, "time", 0.01, "delay", 8.15, "islocal", true, "easetype", "Linear"));
		iTween.MoveTo(Leveldotlincesvertical, iTween.Hash("x", 10, "time", 8, "islocal", true, "easetype", "Linear"));
		iTween.MoveTo(Leveldotlincesvertical, iTween.Hash("x", -10, "time", 0.01, "delay", 8.15, "islocal", true, "easetype", "Linear"));
		Invoke("MovelineVertical", 8.25f);
	}
	void MovelineVertical()
	{
		iTween.MoveTo(Leveldot2, iTween.Hash("y", 0, "time", 8, "islocal", true, "easetype", "Linear"));
		iTween.MoveTo(Leveldot2, iTween.Hash("y", -15, "time", 0.01, "delay", 8.15, "islocal", true, "easetype", "Linear"));
		iTween.MoveTo(LeveldotV2, iTween.Hash("x", -10, "time", 8, "islocal", true, "easetype", "Linear"));
		iTween.MoveTo(LeveldotV2, iTween.Hash("x", 10, "time", 0.01, "delay", 8.15, "islocal", true, "easetype", "Linear"));
		Invoke("Moveline", 8.25f);
	}
	/// <summary>
	/// Scrolls the bar to x = -20 over 5 s and snaps it back at 5.5 s. The integer Random.Range
	/// repeats the cycle after 10 or 11 seconds.
	/// </summary>
	void Movebar()
	{
		iTween.MoveTo(Levelbarobj, iTween.Hash("x", -20, "time", 5, "islocal", true, "easetype", "Linear"));
		iTween.MoveTo(Levelbarobj, iTween.Hash("x", 0, "time", 0.01, "delay", 5.5, "islocal", true, "easetype", "Linear"));
		Invoke("Movebar", UnityEngine.Random.Range(10, 12));
	}
	/// <summary>
	/// Each pass picks a random start height and crosses in 8 s to a random y from -5 to 4. It
	/// snaps back at 8.5 s and repeats after 12 to 15 seconds.
	/// </summary>
	void Movehelicopter1()
	{
		Vector3 randompos = Helicopter1.transform.localPosition;
		randompos.y = UnityEngine.Random.Range(-4, -9);
		Helicopter1.transform.localPosition = randompos;
		iTween.MoveTo(Helicopter1, iTween.Hash("x", -10, "y", UnityEngine.Random.Range(-5, 5), "time", 8, "islocal", true, "easetype", "Linear"));
		iTween.MoveTo(Helicopter1, iTween.Hash("x", 10, "time", 0.01, "delay", 8.5, "islocal", true, "easetype", "Linear"));
		Invoke("Movehelicopter1", UnityEngine.Random.Range(12, 16));
	}
	/// <summary>
	/// Mirror of Movehelicopter1, crossing in the opposite direction from a higher start.
	/// </summary>
	void Movehelicopter2()
	{
		Vector3 randompos = Helicopter2.transform.localPosition;
		randompos.y = UnityEngine.Random.Range(3, 9);
		Helicopter2.transform.localPosition = randompos;
		iTween.MoveTo(Helicopter2, iTween.Hash("x", 10, "y", UnityEngine.Random.Range(-5, 5), "time", 8, "islocal", true, "easetype", "Linear"));
		iTween.MoveTo(Helicopter2, iTween.Hash("x", -10, "time", 0.01, "delay", 8.5, "islocal", true, "easetype", "Linear"));
		Invoke("Movehelicopter2", UnityEngine.Random.Range(12, 16));

	}
	/// <summary>
	/// Scalein and Scaleout call each other every 0.45 s. Each grows one ring from 0.05 to 0.3
	/// while fading it from opaque to clear, giving a continuous pulse around the selected level.
	/// </summary>
	void Scalein()
	{
		iTween.ScaleTo(Levelsel1, iTween.Hash("x", 0.05, "y", 0.05, "time", 0, "easetype", "Linear", "islocal", true));
		iTween.ScaleTo(Levelsel1, iTween.Hash("x", 0.3, "y", 0.3, "time", 0.5, "delay", 0.1, "easetype", "Linear", "islocal", true));
		iTween.ColorTo(Levelsel1, iTween.Hash("a", 1, "time", 0.01, "delay", 0, "easetype", "Linear", "islocal", true));
		iTween.ColorTo(Levelsel1, iTween.Hash("a", 0, "time", 0.8, "delay", 0.2, "easetype", "Linear", "islocal", true));
		Invoke("Scaleout", 0.45f);
		
	}
	void Scaleout()
	{
		iTween.ScaleTo(Levelsel2, iTween.Hash("x", 0.05, "y", 0.05, "time", 0.01, "easetype", "Linear", "islocal", true));
		iTween.ScaleTo(Levelsel2, iTween.Hash("x", 0.3, "y", 0.3, "time", 0.5, "delay", 0.1, "easetype", "Linear", "islocal", true));
		iTween.ColorTo(Levelsel2, iTween.Hash("a", 1, "time", 0.01, "delay", 0, "easetype", "Linear", "islocal", true));
		iTween.ColorTo(Levelsel2, iTween.Hash("a", 0, "time", 0.8, "delay", 0.2, "easetype", "Linear", "islocal", true));
		Invoke("Scalein", 0.45f);
	}
	/// <summary>
	/// Briefly shrinks and rebounds the pressed object as click feedback.
	/// </summary>
	void Buttonanim(GameObject obj)
	{
		iTween.PunchScale(obj,iTween.Hash("x",-0.25,"y",-0.25, "time", 0.75, "easetype", "Linear"));
	}
	#endregion

	// discountoffers setting
	void Discountopen()
	{
	}
}
