/*
 * Runs the weapon upgrade screen: the player browses six sniper and six assault guns, buys them,
 * equips one of each, and buys ammo, scope and silencer upgrades for owned guns, all kept in
 * PlayerPrefs. Ownership for each gun type is a string of '0'/'1' characters, one per gun index,
 * read and rewritten by Purchaseguns, Checkguns and the unlock methods; cash is an int under
 * Earnedcash. Update raycasts each tap and passes the hit object to Clickcontrol, which dispatches
 * on the object's name to show or hide panels, page through guns, purchase, equip or start a
 * mission. The Guntype, Snipercount/Assaultcount and hitCount fields hold which list is open and
 * which gun is shown, and Checkguns reads them to set the Buy label, after which Changetextnow
 * shows the matching 3D model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Upgradepage : MonoBehaviour
{
    /// <summary>
    /// Static PlayerPrefs key names shared with other screens; changing a value here makes saved
    /// progress under the old key unreachable.
    /// </summary>
    public static string Snippergunsunlocked = "Snippergunsunlocked";
    public static string Assaultgunsunlocked = "Assaultgunsunlocked";
    public static string Snippergunammo = "Snippergunammo";
    public static string Snippergunscope = "Snippergunscope";
    public static string Snippergunsilent = "Snippergunsilent";
    public static string Assalutgunammo = "Assalutgunammo";
    public static string Assalutgunscope = "Assalutgunscope";
    public static string Assalutgunsilent = "Assalutgunsilent";
    public static string Armorunlocked = "Armorunlocked";
    public static string Equipmentunlocked = "Equipmentunlocked";
    public static string Meleeunlocked = "Meleeunlocked";
    public static string Earnedcash = "Earnedcash";
    /// <summary>
    /// The stored key is "UnlockedL", not the field name.
    /// </summary>
    public static string Levelsunlocked = "UnlockedL";
    public static string Knifesavailable = "Knifesavailable";
    public static string Bombsavailable = "Bombsavailable";
    public static string Medikitavailable = "Medikitavailable";
    public static string Energyavailable = "Energyavailable";
    public static string Countertimer = "Countertimer";
    public static string Purchaseenergies = "Purchaseenergies";
    public static string Totalkills = "Totalkills";
    public static string Totalheadshots = "Totalheadshots";
    public static string Totalsilentkills = "Totalsilentkills";
    public static string Totalbombkills = "Totalbombkills";
    public static string Totalmeleeunlocked = "Totalmeleeunlocked";
    public static string Failcount = "Failcount";
    public static string Upgradevisitcount = "Upgradevisitcount";
    public static string Discountpurchased = "Discountpurchased";
    public const string ScoresArray = "ScoresArray";
    public static string Issoundmute = "Issoundmute";
    public static string Puchasealllevels = "Puchasealllevels";
    public static string Puchaseallguns = "Puchaseallguns";
    public static string Isshare = "Isshare";

    /// <summary>
    /// Shows the Earnedcash balance; refreshed after every purchase and by Checkcash.
    /// </summary>
    public TextMesh Totalcash;
    public TextMesh Levelnumtext;

    /// <summary>
    /// Clickable gun entries indexed like Snippercosts; Checkguns hides each entry's "Lock" child
    /// once owned, and ShowEquipSnipItem copies the sprite of its first child.
    /// </summary>
    public GameObject[] Sniperguns;

    public GameObject[] Assaultguns;

    /// <summary>
    /// 3D previews with the same index as Sniperguns; Changetextnow shows only the one at
    /// Snipercount.
    /// </summary>
    public GameObject[] Snipergun3d;

    public GameObject[] Assaultgun3d;

    public GameObject Buybtn;

    /// <summary>
    /// Highlight object that Sidebuttonsup moves to the y held in clickedposy beside the chosen
    /// category button.
    /// </summary>
    public GameObject Clickedbtn;

    public GameObject Sniperselect;
    public GameObject Assaultselect;

    public GameObject Gunselectedbyuser;

    /// <summary>
    /// Enabled when the shown gun changes and turned off again by Changetextnow 0.2 s after
    /// Checkguns.
    /// </summary>
    public GameObject Gunchangeparticle;

    public GameObject Allgunset;

    public GameObject Bodyarmors;

    public GameObject Divider;
    /// <summary>
    /// Which gun list is open: "Sniper", "Assault" or "Not". Checkguns, Changetextnow,
    /// Checkgunvalues and Purchaseguns treat anything other than "Sniper" as assault.
    /// </summary>
    private string Guntype;
    private int Guncount;
    private int Cashavailable;
    /// <summary>
    /// Zero-based index of the sniper or assault gun on screen; CheckSnipersNext and
    /// CheckAssultsNext set it to hitCount - 1, and Checkgunvalues resets both to 0.
    /// </summary>
    public int Snipercount;
    public int Assaultcount = 1;

    /// <summary>
    /// Equipped gun ids: Clickcontrol stores a sniper as index + 7 and an assault gun as index + 1,
    /// so sniper index 0 is 7 and assault index 0 is 1, the defaults Start sets.
    /// </summary>
    public static int Selectedsnipergun;
    public static int Selectedassaultgun = 1;

    public static bool Isfromlevel;
    public static bool Isfromhelplevel;

    /// <summary>
    /// Prices by gun index; Checkguns shows them on the Buy label for unowned guns and Purchaseguns
    /// deducts them, so each list has six buyable guns.
    /// </summary>
    float[] Snippercosts = new float[6] { 2000, 9000, 25000, 45000, 65000, 110000 };
    float[] Assaultcosts = new float[6] { 4000, 6500, 16500, 26500, 46500, 85000 };

    /// <summary>
    /// Single instance reference, assigned in Awake and used by other screens and by this class
    /// (Mee.Storebtn).
    /// </summary>
    public static Upgradepage Mee;

    public string[] Snipergunnames;
    public string[] Assaultgunnames;

    public TextMesh Gunnameobj;

    public GameObject Unlockallguns;
    public GameObject Unlockallgunspopup;

    /// <summary>
    /// Home position of the start-mission button, captured in Awake before ShowMissionStartBtn
    /// first moves it away.
    /// </summary>
    private Vector3 orgSMButtonPos;

    /// <summary>
    /// Raycast mask built in Start that excludes layer 14; used only for the second raycast in
    /// Update.
    /// </summary>
    int layerMasknew;
    RaycastHit hit;
    Ray ray;
    public GameObject Fbconnectbtn;
    public GameObject buyCashImg;
    public GameObject startMissionBtn;

    public GameObject Freecashpopup;
    public TextMesh Freecashtext;
    bool Isshareopen;


    private void Awake()
    {
        // Set first so other scripts reaching Mee during their own Start see this instance.
        Mee = this;
        Guncount = 0;
        Guntype = "Not";
        Totalcash.text = "" + PlayerPrefs.GetInt(Earnedcash);
        // With Guntype still "Not", every Checkguns call here takes the assault branch and reads
        // Assaultgunsunlocked for indices up to Sniperguns.Length, so that string needs at least
        // as many characters as there are sniper entries.
        for (int i = 0; i < Sniperguns.Length; i++)
        {
            if (Guntype == "Sniper")
            {
                // Both branches call Checkguns(i); each call removes the Lock child of an owned
                // gun and leaves Buytext for the last index.
                Checkguns(i);
            }
            else
            {
                Checkguns(i);
            }
        }
        // Resets both indices after the loop so browsing starts from the first gun.
        Snipercount = Assaultcount = 0;

        // The origin must be stored before the hide call below shifts the button 10 units right;
        // showing it later returns it here.
        orgSMButtonPos = startMissionBtn.transform.position;
        ShowMissionStartBtn(false, false);

        // Starts hidden: the gun upgrade set is deactivated and both selectors parked at y 15
        // without waiting.
        StartCoroutine(ShowGunUpgrade(false, 0));
        ShowEquipSilencer(false);
        ShowEquipAssultSilencer(false);

        
    }
    /// <summary>
    /// Shows or hides the start-mission button. Showing returns it to orgSMButtonPos, tweened over
    /// 1 s after a 1 s delay when needAnim is set. Hiding moves it 10 units right of wherever it is
    /// now, so each hide call adds another 10 units of offset.
    /// </summary>
    void ShowMissionStartBtn(bool status, bool needAnim)
    {
        if (startMissionBtn == null)
            return;

        if (status)
        {
            if (needAnim)

                iTween.MoveTo(startMissionBtn, iTween.Hash("position", orgSMButtonPos, "time", 1, "delay", 1));
            else
                startMissionBtn.transform.position = orgSMButtonPos;
        }
        else
        {
            if (needAnim)
                iTween.MoveTo(startMissionBtn, iTween.Hash("position", startMissionBtn.transform.position + Vector3.right * 10, "time", 1, "delay", 1));
            else
                startMissionBtn.transform.position = startMissionBtn.transform.position + Vector3.right * 10;

        }
    }
    /// <summary>
    /// Which panel is open, as a label: "Upgradedown", "Upgradeup", "Sniper", "Assault", "Melee",
    /// "Bodyarmor" or "Equipment".
    /// </summary>
    public string Upgradestatus = "Upgradedown";
    private string Presentscene = "Upgradepage000";
    void Start()
    {
        Upgradestatus = "Upgradedown";
        // Runs after a quarter second so the first gun's values and Buy label are refreshed once
        // the scene is set up.
        Invoke("Checkgunvalues", 0.25f);

        // Background starts fully transparent; Upgradeup fades it in and Upgradedown out.
        iTween.FadeTo(Bg, iTween.Hash("a", 0, "time", 0.01));
        Selectedsnipergun = 7;
        Selectedassaultgun = 1;
        // Sets bit 14 and then inverts, giving a mask that hits every layer except 14.
        layerMasknew = (1 << 14);
        layerMasknew = ~layerMasknew;

        // A second refresh of the first sniper and first assault gun after 2.5 s, through
        // Checkvaluesnow.
        Invoke("Checkvaluesnow", 2.5f);
        Unlockallguns.SetActive(false);
        Closeunlockallgunspopup();

        // The Next/Prev button fields stay null until this runs one second after Start;
        // CheckSnipersNext, CheckAssultsNext, Sniperupgradeup and Assaultup all use them.
        Invoke("GetAllNxtPrevBtns", 1);




    }
    /// <summary>
    /// Asks the first sniper and first assault gun entries to refresh their Gunupgradesetup values.
    /// </summary>
    private void Checkvaluesnow()
    {
        Sniperguns[0].GetComponent<Gunupgradesetup>().Checkvalues();
        Assaultguns[0].GetComponent<Gunupgradesetup>().Checkvalues();
    }
    /// <summary>
    /// Handles taps: the press only builds a ray, and all work happens on release, where the ray is
    /// rebuilt from the release position.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Storepage.Mee && !Storepage.Mee.Isshowing)
                ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Taps are ignored while the store is showing or the unlock-all popup is open.
            if (Storepage.Mee && !Storepage.Mee.Isshowing)
                if(!Unlockallgunspopup.activeSelf)
            {
                // A canvas element under the pointer takes the tap and stops both raycasts.
                if (Checkforcanvasobjects.CheckForCanvasObjectsfunc())
                    return;

                ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                // First raycast hits any layer within 1000 units; its object goes to Clickcontrol,
                // which also leaves the result in hit.
                if (Physics.Raycast(ray, out hit, 1000))
                {
                    Clickcontrol(Input.mousePosition, hit.transform.gameObject);
                }
                // Second raycast skips layer 14 and drives only button feedback and the free-cash
                // popup.
                if (Physics.Raycast(ray, out hit, 1000, layerMasknew))
                {
                    if (hit.transform.name == "Pausebg")
                    {
                        return;
                    }
                    
                    // Hits on objects whose parent is the Upgrade, Currentupgrades or Gunupgrades
                    // panel, or whose grandparent is Currentupgrades, get the punch-scale
                    // feedback.
                    if (hit.transform.parent.name == "Upgrade" || hit.transform.parent.name == "Currentupgrades" || hit.transform.parent.parent.name == "Currentupgrades" || hit.transform.parent.name == "Gunupgrades")
                    {
                        Buttonanim(hit.transform.gameObject);
                    }
                    else if (hit.transform.name == "Fbconnectbtn")
                    {
                    }
                    else if (hit.transform.name == "Fbsharefree")
                    {
                        // Moves the free-cash popup to y 30 after 0.15 s and clears Isshareopen.
                        iTween.MoveTo(Freecashpopup, iTween.Hash("y", 30, "time", 0.15, "delay", 0.15));

                        Isshareopen = false;
                    }
                    else if (hit.transform.name == "Freepopupclose")
                    {

                        iTween.MoveTo(Freecashpopup, iTween.Hash("y", 30f, "time", 0.15f));
                        Isshareopen = false;
                    }

                }
            }
        }
    }

    void Addcash()
    {
    }
    /// <summary>
    /// Puts the Fbconnectbtn in place of the Buy button, fading it in after 0.5 s, then switches
    /// back to Buy if sniper index 2 is already owned in Snippergunsunlocked.
    /// </summary>
    void UnlockonfbconnectSniper()
    {
        Cashavailable = PlayerPrefs.GetInt(Earnedcash);
        string snipergunsunlocked = PlayerPrefs.GetString(Snippergunsunlocked);
        char[] gunsunlocked = snipergunsunlocked.ToCharArray();
        Buybtn.SetActive(false);
        Fbconnectbtn.SetActive(true);
        iTween.Stop(Fbconnectbtn.gameObject);
        iTween.FadeTo(Fbconnectbtn, iTween.Hash("a", 1, "time", 0.15, "delay", 0.5));
        if (gunsunlocked[2] == '1')
        {
            Buybtn.SetActive(true);
            Fbconnectbtn.SetActive(false);
        }
    }
    /// <summary>
    /// Same swap for assault guns, keyed on index 1 of Assaultgunsunlocked.
    /// </summary>
    void UnlockonfbconnectAssault()
    {
        Cashavailable = PlayerPrefs.GetInt(Earnedcash);
        string assaultgunsunlocked = PlayerPrefs.GetString(Upgradepage.Assaultgunsunlocked);
        char[] gunsunlocked = assaultgunsunlocked.ToCharArray();
        Buybtn.SetActive(false);
        Fbconnectbtn.SetActive(true);
        iTween.Stop(Fbconnectbtn.gameObject);
        iTween.FadeTo(Fbconnectbtn, iTween.Hash("a", 1, "time", 0.15, "delay", 0.5));
        if (gunsunlocked[1] == '1')
        {
            Buybtn.SetActive(true);
            Fbconnectbtn.SetActive(false);
        }
    }
    /// <summary>
    /// Marks sniper index 2 as owned with no cash deducted, saves the string, then refreshes cash
    /// and the Buy label. The closing UnlockonfbconnectSniper call finds index 2 set and leaves Buy
    /// showing.
    /// </summary>
    public void Unlocksnipergun()
    {
        string snipergunsunlocked = PlayerPrefs.GetString(Snippergunsunlocked);
        char[] gunsunlocked = snipergunsunlocked.ToCharArray();
        // The saved string must have at least three characters for index 2 to exist.
        gunsunlocked[2] = '1';
        snipergunsunlocked = new string(gunsunlocked);
        PlayerPrefs.SetString(Snippergunsunlocked, snipergunsunlocked);
        Checkcash();
        Buybtn.SetActive(true);
        Fbconnectbtn.SetActive(false);
        Checkguns(2);

        UnlockonfbconnectSniper();
    }
    /// <summary>
    /// Marks assault index 1 as owned without charging cash, saves and reads back the string, then
    /// refreshes the display; UnlockonfbconnectAssault then keeps the Buy button shown.
    /// </summary>
    public void UnlockAssaultGun()
    {
        string assaultgunsunlocked = PlayerPrefs.GetString(Assaultgunsunlocked);
        char[] assaultgunsunlockedc = assaultgunsunlocked.ToCharArray();
        assaultgunsunlockedc[1] = '1';
        assaultgunsunlocked = new string(assaultgunsunlockedc);
        PlayerPrefs.SetString(Assaultgunsunlocked, assaultgunsunlocked);
        assaultgunsunlocked = PlayerPrefs.GetString(Assaultgunsunlocked);
        Debug.Log("--Assaultgunsunlocked--" + assaultgunsunlocked);

        Checkcash();
        Buybtn.SetActive(true);
        Fbconnectbtn.SetActive(false);
        Checkguns(1);

        UnlockonfbconnectAssault();
    }

    /// <summary>
    /// Waits so Checkguns has set Buytext, then hides the coin icon when the label reads "EQUIP"
    /// (gun owned) and shows it at full alpha when it shows a price.
    /// </summary>
    IEnumerator CheckToShowCashImage(float delay = 0.25f)
    {
        yield return new WaitForSeconds(delay);

        Debug.Log("+++Cost of slected= " + Buytext.text);

        if (Buytext.text == "EQUIP")
        {
            if (buyCashImg)
                buyCashImg.SetActive(false);
        }
        else
        {
            if (buyCashImg)
                buyCashImg.SetActive(true);

            Color col = buyCashImg.GetComponent<SpriteRenderer>().color;
            col.a = 1;
            buyCashImg.GetComponent<SpriteRenderer>().color = col;
        }
    }

    [HideInInspector]
    public GameObject NxtSniperBtn, PrevSniperBtn;
    [HideInInspector]
    public GameObject NxtAssultBtn, PrevAssultBtn;
    [HideInInspector]
    public GameObject NxtBArmBtn, PrevBArmBtn;
    [HideInInspector]
    public GameObject NxtSetBtn, PrevSetBtn;

    /// <summary>
    /// Looks up the Next/Prev buttons by child name inside the sniper and assault sets, and inside
    /// the first child of the armor and equipment sets held by Armorpage.Mee and Equipmentpage.Mee;
    /// a renamed child makes FindChild return null and the .gameObject access throw.
    /// </summary>
    void GetAllNxtPrevBtns()
    {
        //Snippers
        NxtSniperBtn = Snipergunset.transform.FindChild("NextBtn").gameObject;
        PrevSniperBtn = Snipergunset.transform.FindChild("PrevBtn").gameObject;

        //Assult
        NxtAssultBtn = Assaultgunset.transform.FindChild("NextBtn").gameObject;
        PrevAssultBtn = Assaultgunset.transform.FindChild("PrevBtn").gameObject;

        //Armor
        NxtBArmBtn = Armorpage.Mee.Armorset.transform.GetChild(0).transform.FindChild("ArmorNextBtn").gameObject;
        PrevBArmBtn = Armorpage.Mee.Armorset.transform.GetChild(0).transform.FindChild("ArmorPrevBtn").gameObject;

        //Equipments-child(0)

        NxtSetBtn = Equipmentpage.Mee.Equipmentset.transform.GetChild(0).FindChild("EquipmentNextBtn").gameObject;
        PrevSetBtn = Equipmentpage.Mee.Equipmentset.transform.GetChild(0).FindChild("EquipmentPrevBtn").gameObject;
    }

    public GameObject equippeddSniper;

    /// <summary>
    /// Puts the chosen sniper's sprite into the equipped slot with a highlight, then turns the
    /// silencer child on only when Snippergunsilent has '1' at that index. Together with the
    /// effects spawned inside ShowEquipSilencer, two or three equip effects appear per call.
    /// </summary>
    public void ShowEquipSnipItem(int val)
    {
        equippeddSniper.GetComponent<SpriteRenderer>().sprite = Sniperguns[val].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
        ShowHighlightEffect(equippeddSniper);

        ShowEquipSilencer(false);
        string snipergunsilent = PlayerPrefs.GetString(Snippergunsilent);
        // Indexes the silencer string by gun index, so it needs one character per sniper gun.
        if (snipergunsilent[val] == '1')
        {
            ShowEquipSilencer(true);
        }
        ShowEquippEffect(equippeddSniper.transform);
    }
    /// <summary>
    /// Toggles the first child of the equipped sniper slot, used as the silencer marker, and spawns
    /// an equip effect at the slot.
    /// </summary>
    public void ShowEquipSilencer(bool status)
    {
        if (equippeddSniper)
            equippeddSniper.transform.GetChild(0).gameObject.SetActive(status);

        ShowEquippEffect(equippeddSniper.transform);
    }

    public GameObject eqippedAsult;
    public void ShowEquipAssultSilencer(bool status)
    {
        if (eqippedAsult)
            eqippedAsult.transform.GetChild(0).gameObject.SetActive(status);
        ShowEquippEffect(eqippedAsult.transform);

    }

    /// <summary>
    /// Assault counterpart of ShowEquipSnipItem, reading Assalutgunsilent to decide the silencer
    /// marker.
    /// </summary>
    public void ShowEquipAssulItem(int val)
    {
        eqippedAsult.GetComponent<SpriteRenderer>().sprite = Assaultguns[val].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
        ShowHighlightEffect(eqippedAsult);

        ShowEquipAssultSilencer(false);
        string assalutgunsilent = PlayerPrefs.GetString(Upgradepage.Assalutgunsilent);
        if (assalutgunsilent[val] == '1')
        {
            ShowEquipAssultSilencer(true);
        }
        ShowEquippEffect(eqippedAsult.transform);
    }

    public GameObject equippedMelee;

    /// <summary>
    /// Copies the sprite from the first child of Meleeset's child at val into the melee slot.
    /// </summary>
    public void ShowEquipMeleeItem(int val)
    {
        equippedMelee.GetComponent<SpriteRenderer>().sprite = Meleeset.transform.GetChild(val).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
        ShowHighlightEffect(equippedMelee);
        ShowEquippEffect(equippedMelee.transform);
    }

    public GameObject equippedBArmour;

    /// <summary>
    /// Armor sprites sit one level deeper: the first child of Bodyarmors, then its child at val,
    /// then that child's first child.
    /// </summary>
    public void ShowEquipBArmourItem(int val)
    {
        equippedBArmour.GetComponent<SpriteRenderer>().sprite = Bodyarmors.transform.GetChild(0).transform.GetChild(val).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
        ShowHighlightEffect(equippedBArmour);
        ShowEquippEffect(equippedBArmour.transform);
    }

    /// <summary>
    /// Resets the material tint to white, then animates from double scale and from yellow back to
    /// the current values over half a second.
    /// </summary>
    void ShowHighlightEffect(GameObject gob) {

        gob.GetComponent<SpriteRenderer>().material.color = Color.white;
        iTween.ScaleFrom(gob, iTween.Hash("scale",gob.transform.localScale*2,"time",0.5f));
        iTween.ColorFrom(gob, iTween.Hash("color", Color.yellow, "time", 0.5f));
    }

    public GameObject equippedEffect;

    /// <summary>
    /// Spawns one copy of equippedEffect one unit along negative z from the target and destroys it
    /// after half a second.
    /// </summary>
    void ShowEquippEffect(Transform atObject)
    {
        GameObject temp = Instantiate(equippedEffect);
        temp.transform.position = atObject.transform.position + Vector3.back;
        Destroy(temp, 0.5f);

    }

    /// <summary>
    /// One-based position in the open gun list, shared by sniper and assault paging; each category
    /// button resets it to 1, and Clickcontrol refuses Prev at 1 and Next at Sniperguns.Length.
    /// </summary>
    private int hitCount = 1;
    /// <summary>
    /// Steps the sniper list: status true is Next, false is Prev. Example: at hitCount 1, Next
    /// gives hitCount 2 and Snipercount 1, shows Prev, and hides Next once hitCount reaches
    /// Sniperguns.Length; then the Buy label, Buy button and gun name follow the new index.
    /// </summary>
    void CheckSnipersNext(bool status)
    {

        // Particle and sound play only when the stored index differs from the one-based position
        // before the step.
        if (Snipercount != hitCount)
        {
            Gunchangeparticle.SetActive(true);
            Menusounds.Mee.Playbuttonsound(4);
        }

        if (status)
        {
            hitCount++;
            PrevSniperBtn.SetActive(true);
            if (hitCount >= Sniperguns.Length)
                NxtSniperBtn.SetActive(false);
        }
        else
        {
            hitCount--;
            NxtSniperBtn.SetActive(true);
            if (hitCount <= 1)
                PrevSniperBtn.SetActive(false);
        }
        Snipercount = hitCount - 1;
        Checkguns(Snipercount);

        Buybtn.SetActive(true);
        Fbconnectbtn.SetActive(false);

        // Reports step 2 to Purchasegun only while it exists and is in sniper mode.
        if (Purchasegun.Mee && Purchasegun.Mee.Issniper)
        {
            Purchasegun.Mee.Purchasesniper(2);
        }
        Gunnameobj.text = Snipergunnames[Snipercount];
    }

    /// <summary>
    /// Assault version of CheckSnipersNext; it also shrinks Allgunset to 0.4 over 0.2 s and grows
    /// it back over 0.1 s, and the Next button is hidden when hitCount reaches Sniperguns.Length,
    /// the same bound Clickcontrol uses for both lists.
    /// </summary>
    void CheckAssultsNext(bool status)
    {
        if (Assaultcount != hitCount)
        {
            Gunchangeparticle.SetActive(true);
            Menusounds.Mee.Playbuttonsound(4);
            iTween.ScaleTo(Allgunset, iTween.Hash("x", 0.4, "y", 0.4, "time", 0.2f, "easetype", "Linear"));
            iTween.ScaleTo(Allgunset, iTween.Hash("x", 1, "y", 1, "time", 0.1f, "delay", 0.2f, "easetype", "Linear"));

            Buybtn.SetActive(true);
            Fbconnectbtn.SetActive(false);
        }

        if (status)
        {
            hitCount++;
            PrevAssultBtn.SetActive(true);
            if (hitCount >= Sniperguns.Length)
                NxtAssultBtn.SetActive(false);
        }
        else
        {
            hitCount--;
            NxtAssultBtn.SetActive(true);
            if (hitCount <= 1)
                PrevAssultBtn.SetActive(false);
        }
        Assaultcount = hitCount - 1;
        Checkguns(Assaultcount);

        if (Purchasegun.Mee && !Purchasegun.Mee.Issniper)
        {
            Purchasegun.Mee.Purchaseassault(2);
        }
        Gunnameobj.text = Assaultgunnames[Assaultcount];
    }
    public void Closeunlockallgunspopup()
    {
        Unlockallgunspopup.SetActive(false);
    }

    /// <summary>
    /// Dispatches a tapped object by name. Each category button runs only when the 0.5 s Isclicked
    /// lock from Setclick is clear, hides the other panels, sets clickedposy for the highlight and
    /// resets hitCount. Upgrades and equipping need the Buy label to read "EQUIP", so they only act
    /// on an owned gun.
    /// </summary>
    void Clickcontrol(Vector3 Pos, GameObject Hitobj)
    {
            // Paging is handled only when the tapped object carries a Gunupgradesetup component.
            if (Hitobj.GetComponent<Gunupgradesetup>())
        {
            if (Hitobj.transform.name == "NextBtn")
            {
                // Guards repeat the bounds of CheckSnipersNext so a tap past either end changes
                // nothing.
                if(hitCount >= Sniperguns.Length)
                    return;
                if (Guntype == "Sniper")
                {
                    CheckSnipersNext(true);
                }
                else if (Guntype == "Assault")
                    CheckAssultsNext(true);
            }
            else if (Hitobj.transform.name == "PrevBtn")
            {
                if (hitCount <= 1)
                    return;
                if (Guntype == "Sniper")
                {
                    CheckSnipersNext(false);
                }
                else if (Guntype == "Assault")
                    CheckAssultsNext(false);
            }

            
            // After any tap on a Gunupgradesetup object, the current gun's upgrade values are
            // refreshed and the coin icon rechecked.
            if (Guntype == "Sniper")
            {
                Sniperguns[Snipercount].GetComponent<Gunupgradesetup>().Checkvalues();
            }
            else if (Guntype == "Assault")
                Assaultguns[Assaultcount].GetComponent<Gunupgradesetup>().Checkvalues();

            StartCoroutine(CheckToShowCashImage(0.1f));
        }

        // The "EQUIP" check limits ammo purchases to owned guns; a Guntype other than "Sniper"
        // falls to the assault gun at Assaultcount.
        if (Hitobj.name == "Ammoupgrade" && Buytext.text == "EQUIP")
        {
            if (Guntype == "Sniper")
            {
                if (Sniperguns[Snipercount].GetComponent<Gunupgradesetup>())
                    Sniperguns[Snipercount].GetComponent<Gunupgradesetup>().Purchasemagazines();
            }
            else if (Assaultguns[Assaultcount].GetComponent<Gunupgradesetup>())
                Assaultguns[Assaultcount].GetComponent<Gunupgradesetup>().Purchasemagazines();
            Totalcash.text = "" + PlayerPrefs.GetInt(Earnedcash);
            Menusounds.Mee.Playbuttonsound(3);
        }
        if (Hitobj.name == "Scopeupgrade" && Buytext.text == "EQUIP")
        {
            if (Guntype == "Sniper")
            {
                if (Sniperguns[Snipercount].GetComponent<Gunupgradesetup>())
                {
                    Sniperguns[Snipercount].GetComponent<Gunupgradesetup>().Purchasescopes();
                }
            }
            else if (Assaultguns[Assaultcount].GetComponent<Gunupgradesetup>())
                Assaultguns[Assaultcount].GetComponent<Gunupgradesetup>().Purchasescopes();

            Totalcash.text = "" + PlayerPrefs.GetInt(Earnedcash);
            Menusounds.Mee.Playbuttonsound(3);
        }

        if (Hitobj.name == "Silenceupgrade" && Buytext.text == "EQUIP")
        {
            if (Guntype == "Sniper")
            {
                if (Sniperguns[Snipercount].GetComponent<Gunupgradesetup>())
                {
                    Sniperguns[Snipercount].GetComponent<Gunupgradesetup>().Purchasesilencers();
                }
            }
            else if (Assaultguns[Assaultcount].GetComponent<Gunupgradesetup>())
                Assaultguns[Assaultcount].GetComponent<Gunupgradesetup>().Purchasesilencers();
            Totalcash.text = "" + PlayerPrefs.GetInt(Earnedcash);
            Menusounds.Mee.Playbuttonsound(3);
        }

        // Buy either purchases the gun on screen, when the label shows a price, or equips it, when
        // it reads "EQUIP".
        if (Hitobj.name == "Buy")
        {
            if (Buytext.text != "EQUIP")
            {
                if (Guntype == "Sniper")
                {
                    Purchaseguns(Snipercount);
                }
                else
                {
                    Purchaseguns(Assaultcount);
                }
                // Purchasegun hears step 3 after a purchase attempt and step 4 after equipping,
                // for whichever gun type it is set to.
                if (Purchasegun.Mee && !Purchasegun.Mee.Issniper)
                {
                    Purchasegun.Mee.Purchaseassault(3);
                }
                if (Purchasegun.Mee && Purchasegun.Mee.Issniper)
                {
                    Purchasegun.Mee.Purchasesniper(3);
                }
                Currentupgradespage.Mee.Isinupgrade = "Upgrade";

            }
            else
            {
                if (Guntype == "Sniper")
                {
                    // Example: equipping sniper index 2 stores 9, and ShowEquipSnipItem below
                    // receives 9 - 7 = 2.
                    Selectedsnipergun = Snipercount + 6 + 1;
                }
                else
                {
                    Selectedassaultgun = Assaultcount + 1;
                }
                if (Purchasegun.Mee && !Purchasegun.Mee.Issniper)
                {
                    Purchasegun.Mee.Purchaseassault(4);
                }
                if (Purchasegun.Mee && Purchasegun.Mee.Issniper)
                {
                    Purchasegun.Mee.Purchasesniper(4);
                }
                Setclick(Currentupgrades.transform.position);

                Debug.Log(" In Equip");
                if (Guntype == "Sniper")
                {
                    ShowEquipSnipItem(Selectedsnipergun-7);
                }
                else
                {
                    ShowEquipAssulItem(Selectedassaultgun - 1);
                }
            }
            Menusounds.Mee.Playbuttonsound(3);
        }

        // Skipped while the sniper list is already open, so a repeat tap doesn't replay the panel
        // animations.
        if (Hitobj.name == "Sniperbtn" || Hitobj.name == "Sniperupgrade")
        {
            if (Guntype != "Sniper")
                if (!Isclicked)
                {
                    Sniperupgradeup();
                    Assaultdown();
                    Meleesetdown();
                    Armorpage.Mee.Armordown();
                    Equipmentpage.Mee.Equipdown();
                    Setclick(Sniperbtn.transform.position);
                    Buttonanim(Clickedbtn);
                    // Local y for Clickedbtn next to the sniper button; each category sets its own
                    // value before Sidebuttonsup moves the highlight there.
                    clickedposy = 2.33f;
                    Sidebuttonsup();
                    Menusounds.Mee.Playbuttonsound(1);
                    Upgradestatus = "Sniper";
                    StartCoroutine(CheckToShowCashImage(0.25f));
                    hitCount = 1;

                }
        }
        if (Hitobj.name == "Assaultbtn" || Hitobj.name == "Assaultupgrade")
        {
            if (Guntype != "Assault")
                if (!Isclicked)
            {
                Assaultup();
                Sniperupgradedown();
                Meleesetdown();
                Armorpage.Mee.Armordown();
                Equipmentpage.Mee.Equipdown();
                Setclick(Assaultbtn.transform.position);
                Buttonanim(Clickedbtn);
                clickedposy = 1.32f;
                Sidebuttonsup();
                Menusounds.Mee.Playbuttonsound(2);
                Upgradestatus = "Assault";
                hitCount = 1;
                StartCoroutine(CheckToShowCashImage(0.2f));
            }
        }
        // Back hides the current-upgrade boxes and shows loading at once, then Goingback slides
        // the panels away 0.25 s later.
        if (Hitobj.name == "Upgradebackbtn")
        {
            if (!Isclicked)
            {
                Buttonanim(Backbtn);
                Levelselection.Mee.Isfromnavigated = "Upgrade";
                Menupage.Mee.Showloading();
                Invoke("Goingback", 0.25f);
                Currentupgradespage.Mee.Hidecurrentupgrades();
                Guntype = "Not";
                Currentupgradespage.Mee.Box1.SetActive(false);
                Currentupgradespage.Mee.Box2.SetActive(false);
                Menusounds.Mee.Playbuttonsound(3);
            }
        }
        // Melee is gated by Status rather than Guntype, since Meleesetup sets Status to "Meleeup".
        if (Hitobj.name == "Meleebtn" || Hitobj.name == "Meleeupgrade")
        {
            if (Status != "Meleeup")
            {
                if (!Isclicked)
                {
                    Guntype = "Not";
                    Meleesetup();
                    Sniperupgradedown();
                    Assaultdown();
                    Armorpage.Mee.Armordown();
                    Equipmentpage.Mee.Equipdown();
                    Setclick(Meleebtn.transform.position);
                    Buttonanim(Clickedbtn);
                    clickedposy = 0.3f;
                    Sidebuttonsup();
                    Menusounds.Mee.Playbuttonsound(3);
                    Upgradestatus = "Melee";
                    hitCount = 1;
                }
            }
        }
        if (Hitobj.name == "Bodyarmor" || Hitobj.name == "Armorupgrade")
        {
            if (!Isclicked)
            {
                Guntype = "Not";
                Armorpage.Mee.Armorup();
                Equipmentpage.Mee.Equipdown();
                Sniperupgradedown();
                Assaultdown();
                Meleesetdown();
                Setclick(Bodyarmorbtn.transform.position);
                Buttonanim(Clickedbtn);
                clickedposy = -0.73f;
                Sidebuttonsup();
                Menusounds.Mee.Playbuttonsound(3);
                Upgradestatus = "Bodyarmor";
                StartCoroutine(Armorpage.Mee.CheckToShowCashImage(0.3f));
                hitCount = 1;
            }
        }
        if (Hitobj.name == "Equipmentbtn")
        {
            if (!Isclicked)
            {
                Guntype = "Not";
                Armorpage.Mee.Armordown();
                Equipmentpage.Mee.Equipup();
                Sniperupgradedown();
                Assaultdown();
                Meleesetdown();
                Setclick(Hitobj.transform.position);
                Buttonanim(Clickedbtn);
                clickedposy = -1.74f;
                Sidebuttonsup();
                Menusounds.Mee.Playbuttonsound(3);
                Upgradestatus = "Equipment";
                StartCoroutine(Equipmentpage.Mee.CheckToShowCashImage(0.3f));

                hitCount = 1;
            }
        }
        if (Hitobj.name == "Currentupgrades")
        {
            if (!Isclicked)
            {
                Guntype = "Not";
                Buttonanim(Clickedbtn);
                Setclick(Hitobj.transform.position);
                Currentupgradespage.Mee.Showcurrentupgrades();
            }
        }
        // Knife, grenade and medikit buttons set Isclicked but never schedule Isclickfalse here;
        // the lock stays until something else clears it.
        if (Hitobj.name == "Knifeupgrade")
        {
            if (!Isclicked)
            {
                Buttonanim(Clickedbtn);
                Isclicked = true;
                Buyclick.Mee.Knifeup();
                Menusounds.Mee.Playbuttonsound(3);
            }
        }
        if (Hitobj.name == "Granadeupgrade")
        {
            if (!Isclicked)
            {
                Buttonanim(Clickedbtn);
                Isclicked = true;
                Buyclick.Mee.Bombup();
                Menusounds.Mee.Playbuttonsound(3);
            }
        }
        if (Hitobj.name == "Medikitupgrade")
        {
            if (!Isclicked)
            {
                Buttonanim(Clickedbtn);
                Isclicked = true;
                Buyclick.Mee.Medikitup();
                Menusounds.Mee.Playbuttonsound(3);
            }
        }
        if (Hitobj.name == "Startmission")
        {
            if (!Isclicked)
            {
                if (!Isgotolevel)
                {
                    // Needs at least one life; otherwise the energy panel opens instead.
                    if (Energuypage.Mee.Energycount > 0)
                    {
                        // Set at once, so a second tap within the delay neither takes another life
                        // nor loads twice.
                        Isgotolevel = true;
                        Menupage.Previousscene = "Upgrade";
                        Invoke("Gotolevel", 1f);
                        Menusounds.Mee.Playbuttonsound(0);
                        iTween.AudioTo(Menusounds.Mee.Levelselbg.gameObject, iTween.Hash("volume", 0, "time", 1, "delay", 0));

                        // Clears the per-session popup and visit flags, so the next upgrade visit
                        // counts again in Upgradevisitcount.
                        Levelselection.Isratepopupshowned = false;
                        Upgradepage.Isnativepopupshown = false;
                        Upgradepage.Isdiscountpopupshown = false;
                        Upgradepage.Isvisited = false;
                        CountTimer.Instance.DecreaseLive();
                        Energuypage.Mee.Checkbars(PlayerPrefs.GetInt("GameLifes"));
                    }
                    else
                    {
                        Energuypage.Mee.Energyup();
                    }
                }
            }
        }

        if(Hitobj.name == "Energybtn")
        {
            Energuypage.Mee.Energyup();
            Menusounds.Mee.Playbuttonsound(0);
        }
        // Closing the energy panel with fewer than one life left opens the free-game popup.
        if (Hitobj.name == "Energyclose")
        {
            Energuypage.Mee.Energydown();
            Menusounds.Mee.Playbuttonsound(0);
            Buttonanim(Hitobj);

            if (Energuypage.Mee.Energycount < 1)
            {
                Menupage.Mee.Freegamepopupopen();
            }
        }
        // hit still holds the first raycast's result here, because Update calls Clickcontrol
        // before the masked raycast.
        if (hit.transform.name == "Discountclose")
        {
            Discountpopupclose();
            Buttonanim(hit.transform.gameObject);
        }
    }
    public void Checkcash()
    {
        if (Totalcash)
            Totalcash.text = "" + PlayerPrefs.GetInt(Earnedcash);
    }

    /// <summary>
    /// Builds the scene name from the selected theme number, for example theme 3 gives "LEVEL3",
    /// hands it to Loading and loads the "Loading" scene asynchronously.
    /// </summary>
    void Gotolevel()
    {
        Isgotolevel = true;
        Loading.Levelname = "LEVEL" + Levelselection.Selectedthemenumber;
        Application.LoadLevelAsync("Loading");
    }
    /// <summary>
    /// Starts the shared half-second tap lock that Clickcontrol checks before most buttons.
    /// </summary>
    void Setclick(Vector3 Pos)
    {
        Isclicked = true;
        Invoke("Isclickfalse", 0.5f);
    }
    void Isclickfalse()
    {
        Isclicked = false;
    }
    /// <summary>
    /// Runs 0.25 s after Back: slides every upgrade panel away, returns to the level page and
    /// resets paging to the first position.
    /// </summary>
    void Goingback()
    {
        ShowMissionStartBtn(false, false);
        Upgradedown();
        Sniperupgradedown();
        EquippedWeaponsDown();
        Assaultdown();
        Meleesetdown();
        Armorpage.Mee.Armordown();
        Equipmentpage.Mee.Equipdown();
        Levelselection.Mee.Showlevelpage();
        hitCount = 1;

        GiftsPopUp.Instance.SetGiftOrgPos();

    }
    /// <summary>
    /// Set when a mission start is accepted; once true, further Startmission taps are ignored.
    /// </summary>
    private bool Isgotolevel;
    [HideInInspector]
    public bool Isclicked;

    public GameObject Bg;
    public GameObject Currentupgrades;
    public GameObject Sniperbtn;
    public GameObject Assaultbtn;
    public GameObject Meleebtn;
    public GameObject Equipbtn;
    public GameObject Bodyarmorbtn;
    public GameObject Snipergunset;
    public GameObject Assaultgunset;
    public GameObject Gunupgradeset;
    public GameObject Gundetailset;
    public GameObject Energy;
    public GameObject Backbtn;
    public GameObject Storebtn;
    public GameObject Levelnumberset;
    public GameObject Meleeset;
    public GameObject Currentupgradeset;
    public GameObject btnsBg;
    public GameObject EquippedItemsSet;
    public TextMesh Buytext;
    /// <summary>
    /// "Meleeup" or "Meleedown", set by Meleesetup and Meleesetdown; only the melee button reads
    /// it.
    /// </summary>
    private string Status;
    /// <summary>
    /// Counts Upgradeup calls; Checkunlockallbtn resets it to 0 once it reaches 4 while the
    /// unlock-all button is visible.
    /// </summary>
    public static int Upgradecount;
    [HideInInspector]
    public float clickedposy;

    /// <summary>
    /// Buys gun Gunnumber of the open type. Example: with 10000 cash, sniper index 1 costs 9000, so
    /// cash becomes 1000, character 1 of Snippergunsunlocked becomes '1', and both values are
    /// saved. With too little cash nothing is charged and the store's unlock-all offer opens.
    /// Checkguns runs either way to refresh the label.
    /// </summary>
    void Purchaseguns(int Gunnumber)
    {
        Cashavailable = PlayerPrefs.GetInt(Earnedcash);
        if (Guntype == "Sniper")
        {
            string snipergunsunlocked = PlayerPrefs.GetString(Snippergunsunlocked);
            char[] gunsunlocked = snipergunsunlocked.ToCharArray();
            if (Cashavailable >= Snippercosts[Gunnumber])
            {
                // The float price is turned into text and parsed as an int; whole prices such as
                // 9000 give 9000.
                Cashavailable -= int.Parse(Snippercosts[Gunnumber].ToString());
                gunsunlocked[Gunnumber] = '1';
                snipergunsunlocked = new string(gunsunlocked);
                PlayerPrefs.SetString(Snippergunsunlocked, snipergunsunlocked);
                PlayerPrefs.SetInt(Earnedcash, Cashavailable);
                Checkcash();
            }
            else
            {
                if (Storepage.Mee)
                    Storepage.Mee.UnlockallgunsFunc();
            }
        }
        else
        {
            // The local is named for snipers but holds the assault unlock string in this branch.
            string snipergunsunlocked = PlayerPrefs.GetString(Assaultgunsunlocked);
            char[] gunsunlocked = snipergunsunlocked.ToCharArray();
            if (Cashavailable >= Assaultcosts[Gunnumber])
            {
                Cashavailable -= int.Parse(Assaultcosts[Gunnumber].ToString());
                gunsunlocked[Gunnumber] = '1';
                snipergunsunlocked = new string(gunsunlocked);
                PlayerPrefs.SetString(Assaultgunsunlocked, snipergunsunlocked);
                PlayerPrefs.SetInt(Earnedcash, Cashavailable);
                Checkcash();
            }
            else
            {
                if (Storepage.Mee)
                    Storepage.Mee.UnlockallgunsFunc();
            }
        }
        Checkguns(Gunnumber);
    }
    /// <summary>
    /// Sets the Buy label for gun Gunnumber: "EQUIP" when its character is '1', and hides its Lock
    /// child if one is still active; otherwise the price, for example "45000" for sniper index 3.
    /// Changetextnow then swaps the 3D model 0.2 s later.
    /// </summary>
    void Checkguns(int Gunnumber)
    {
        if (Guntype == "Sniper")
        {
            string snipergunsunlocked = PlayerPrefs.GetString(Snippergunsunlocked);
            char[] gunsunlocked = snipergunsunlocked.ToCharArray();
            if (gunsunlocked[Gunnumber] == '1')
            {
                Buytext.text = "EQUIP";
                if (Sniperguns[Gunnumber].transform.FindChild("Lock"))
                    if (Sniperguns[Gunnumber].transform.FindChild("Lock").gameObject.activeSelf)
                        Sniperguns[Gunnumber].transform.FindChild("Lock").gameObject.SetActive(false);
                print("In sniper");
            }
            else
                Buytext.text = "" + Snippercosts[Gunnumber];
            Invoke("Changetextnow", 0.2f);
        }
        else
        {
            string snipergunsunlocked = PlayerPrefs.GetString(Assaultgunsunlocked);
            char[] gunsunlocked = snipergunsunlocked.ToCharArray();
            if (gunsunlocked[Gunnumber] == '1')
            {
                Buytext.text = "EQUIP";
                if (Assaultguns[Gunnumber].transform.FindChild("Lock"))
                    if (Assaultguns[Gunnumber].transform.FindChild("Lock").gameObject.activeSelf)
                        Assaultguns[Gunnumber].transform.FindChild("Lock").gameObject.SetActive(false);
                print("In Assault");
            }
            else
                Buytext.text = "" + Assaultcosts[Gunnumber];
            Invoke("Changetextnow", 0.2f);
        }
        Totalcash.text = "" + PlayerPrefs.GetInt(Earnedcash);
    }
    /// <summary>
    /// Shows only the 3D model at the current index of the open type and hides the others. Each
    /// loop indexes the other type's array with the same i, so Assaultgun3d and Snipergun3d need at
    /// least as many entries as each other.
    /// </summary>
    void Changetextnow()
    {
        if (Guntype == "Sniper")
        {
            for (int i = 0; i < Snipergun3d.Length; i++)
            {
                if (i == Snipercount)
                {
                    Snipergun3d[i].SetActive(true);
                }
                else
                {
                    Snipergun3d[i].SetActive(false);
                }
                Assaultgun3d[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < Assaultgun3d.Length; i++)
            {
                if (i == Assaultcount)
                {
                    Assaultgun3d[i].SetActive(true);
                }
                else
                {
                    Assaultgun3d[i].SetActive(false);
                }
                Snipergun3d[i].SetActive(false);
            }
        }
        Gunchangeparticle.SetActive(false);
    }
    /// <summary>
    /// Resets both indices to 0, restores the Buy button, and refreshes the first gun of the open
    /// type; it runs 0.2 s after a category opens, after the Checkguns loop, so the label ends on
    /// gun 0.
    /// </summary>
    void Checkgunvalues()
    {
        Snipercount = Assaultcount = 0;
        Fbconnectbtn.SetActive(false);
        Buybtn.SetActive(true);
        if (Guntype == "Sniper")
        {
            
            Sniperguns[Snipercount].GetComponent<Gunupgradesetup>().Checkvalues();
            Checkguns(Snipercount);
        }
        else
        {
            Assaultguns[Assaultcount].GetComponent<Gunupgradesetup>().Checkvalues();
            Checkguns(Assaultcount);
        }
    }
    /// <summary>
    /// Brings the upgrade screen in: places the back button, drops the header items to their y,
    /// fades in the background and starts the gun recoil loop through Scalein. Checkunlockallbtn is
    /// scheduled 1.5 s later, and Upgradedown cancels it if the screen closes first.
    /// </summary>
    public void Upgradeup()
    {
        // Position comes from UIResolutionSet and the back button's x is then replaced with
        // newPosX(-6.26).
        Vector3 Newpos = UIResolutionSet.checkPosition(new Vector3(-6f, 1, 1));
        Newpos.x = UIResolutionSet.newPosX(-6.26f);
        iTween.ScaleTo(Backbtn, iTween.Hash("x", 1, "y", 1, "time", 0.01f, "delay", 0.01f, "easetype", "Linear"));
        iTween.MoveTo(Backbtn, iTween.Hash("x", Newpos.x, "time", 0.01f, "delay", 0.4f, "easetype", "Linear"));

        iTween.MoveTo(Energy, iTween.Hash("y", 3.63, "time", 0.35f, "delay", 0.25f, "easetype", "easeoutback"));
        iTween.MoveTo(Levelnumberset, iTween.Hash("y", 3.67, "time", 0.35f, "delay", 0.25f, "easetype", "easeoutback"));
        iTween.MoveTo(Storebtn, iTween.Hash("y", 3.67, "time", 0.35f, "delay", 0.25f, "easetype", "easeoutback"));

        iTween.FadeTo(Bg, iTween.Hash("a", 1, "time", 0.2f));
        Newpos.x = UIResolutionSet.newPosX(5f);

        Scalein();

        Checkguns(0);
        Upgradestatus = "Upgradeup";
        Presentscene = "Upgradepage";
        Invoke("Checkunlockallbtn", 1.5f);
        Upgradecount++;
    }
    void Checkunlockallbtn()
    {
        Unlockallguns.SetActive(false);
        // Shows the unlock-all button only while the purchase flag is stored as "false" and not all
        // twelve guns are owned, the rule Sniperupgradeup and Checklevelstatus.CheckUnlockallbuttons
        // hide it by.
        if (PlayerPrefs.GetString(Puchaseallguns) == "false" && !CheckSniperandAssaultgunstats())
        {
            Unlockallguns.SetActive(true);
        }

        Unlockallgunspopup.SetActive(false);
        // The counter only resets on visits where the unlock-all button ends up shown.
        if (Unlockallguns.activeSelf && Upgradecount >= 4)
        {
            Upgradecount = 0;
        }

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.Upgrade, Levelselection.Selectedlevel, 0);
        }
    }

    public GameObject Discountset;
    public GameObject Discountbg;
    public GameObject Disountpopupbg;
    public GameObject Discountclose;
    public GameObject Discountgunimg;
    public GameObject Buydiscount;
    public static bool Isnativepopupshown;
    public static bool Isdiscountpopupshown;
    public static bool Isvisited;
    /// <summary>
    /// Snaps every child of the discount set to transparent, slides the set to y 0 after 1.25 s,
    /// then fades the background, popup, gun image, buy and close parts in with delays from 0.25 s
    /// to 0.5 s.
    /// </summary>
    public void Discountpopupopen()
    {
        foreach (Transform i in Discountset.transform)
        {
            iTween.FadeTo(i.gameObject, iTween.Hash("a", 0, "time", 0.01));
        }
        iTween.MoveTo(Discountset, iTween.Hash("y", 0, "time", 0.15, "delay", 1.25f));
        iTween.FadeTo(Discountbg, iTween.Hash("a", 1, "time", 0.25, "delay", 0.25f));
        iTween.FadeTo(Disountpopupbg, iTween.Hash("a", 1, "time", 0.25, "delay", 0.3f));
        iTween.FadeTo(Discountgunimg, iTween.Hash("a", 1, "time", 0.25, "delay", 0.4f));
        iTween.FadeTo(Buydiscount, iTween.Hash("a", 1, "time", 0.25, "delay", 0.45f));
        iTween.FadeTo(Discountclose, iTween.Hash("a", 1, "time", 0.25, "delay", 0.5f));

    }
    /// <summary>
    /// Slides the discount set to y 30 after 0.5 s and fades all its parts out after 0.25 s.
    /// </summary>
    public void Discountpopupclose()
    {
        iTween.MoveTo(Discountset, iTween.Hash("y", 30, "time", 0.15, "delay", 0.5f));
        iTween.FadeTo(Discountbg, iTween.Hash("a", 0, "time", 0.15, "delay", 0.25f));
        iTween.FadeTo(Disountpopupbg, iTween.Hash("a", 0, "time", 0.15, "delay", 0.25f));
        iTween.FadeTo(Discountgunimg, iTween.Hash("a", 0, "time", 0.15, "delay", 0.25f));
        iTween.FadeTo(Buydiscount, iTween.Hash("a", 0, "time", 0.15, "delay", 0.25f));
        iTween.FadeTo(Discountclose, iTween.Hash("a", 0, "time", 0.15, "delay", 0.25f));
    }

    /// <summary>
    /// Slides the five category buttons and their background into the left column at newPosX(-6.4),
    /// each 0.05 s after the previous, then moves Clickedbtn in local space to that x and
    /// clickedposy.
    /// </summary>
    public void Sidebuttonsup()
    {
        Vector3 Clickedupgradenewpos = UIResolutionSet.checkPosition(Sniperbtn.transform.position);
        Clickedupgradenewpos.x = UIResolutionSet.newPosX(-6.4f);
        iTween.MoveTo(Sniperbtn, iTween.Hash("x", Clickedupgradenewpos.x, "time", 0.35f, "delay", 0.5f, "easetype", "Linear"));
        iTween.MoveTo(Assaultbtn, iTween.Hash("x", Clickedupgradenewpos.x, "time", 0.35f, "delay", 0.55f, "easetype", "Linear"));
        iTween.MoveTo(Meleebtn, iTween.Hash("x", Clickedupgradenewpos.x, "time", 0.35f, "delay", 0.6f, "easetype", "Linear"));
        iTween.MoveTo(Equipbtn, iTween.Hash("x", Clickedupgradenewpos.x, "time", 0.35f, "delay", 0.65f, "easetype", "Linear"));
        iTween.MoveTo(Bodyarmorbtn, iTween.Hash("x", Clickedupgradenewpos.x, "time", 0.35f, "delay", 0.7f, "easetype", "Linear"));
        iTween.MoveTo(btnsBg, iTween.Hash("x", Clickedupgradenewpos.x, "time", 0.35f, "delay", 0.7f, "easetype", "Linear"));
        Clickedupgradenewpos = UIResolutionSet.checkPosition(new Vector3(-5.6f, 1, 1));
        Clickedupgradenewpos.x = UIResolutionSet.newPosX(-6.4f);
        iTween.MoveTo(Clickedbtn, iTween.Hash("x", Clickedupgradenewpos.x, "y", clickedposy, "time", 0.2f, "delay", 0.1f, "easetype", "Linear", "islocal", true));
    }
    /// <summary>
    /// Sends the category buttons, their background and the highlight to x -30 with an
    /// ease-in-back.
    /// </summary>
    public void Sidebuttonsdown()
    {
        iTween.MoveTo(Sniperbtn, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(Assaultbtn, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(Meleebtn, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(Equipbtn, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(Bodyarmorbtn, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(Clickedbtn, iTween.Hash("x", -30, "y", 2.03f, "time", 0.2f, "delay", 0.1f, "easetype", "easeinback"));
        iTween.MoveTo(btnsBg, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
    }
    /// <summary>
    /// Moves every upgrade screen control to x -30, fades the background out, and cancels a pending
    /// Checkunlockallbtn so the unlock-all button cannot reappear after the screen is gone.
    /// </summary>
    public void Upgradedown()
    {
        iTween.MoveTo(Currentupgrades, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback", "islocal", true));
        iTween.MoveTo(Sniperbtn, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(Assaultbtn, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(Meleebtn, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(Equipbtn, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(Bodyarmorbtn, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(btnsBg, iTween.Hash("x", -30, "time", 0.15f, "delay", 0.15f, "easetype", "easeinback"));
        iTween.MoveTo(Backbtn, iTween.Hash("x", -30, "time", 0.01f, "delay", 0.5f, "easetype", "Linear"));
        iTween.MoveTo(Clickedbtn, iTween.Hash("x", -30, "y", 2.03f, "time", 0.2f, "delay", 0.1f, "easetype", "easeinback"));
        iTween.FadeTo(Bg, iTween.Hash("a", 0, "time", 0.15f));
        Upgradestatus = "Upgradedown";
        Presentscene = "Notupgradepage";
        CancelInvoke("Checkunlockallbtn");
        Unlockallguns.SetActive(false);
    }
    /// <summary>
    /// Opens the sniper list: sets Guntype first so the later Checkguns calls and ShowGunUpgrade
    /// read "Sniper", fades each child of the sniper set in 0.2 s after the previous, and shows the
    /// equipped panel and start-mission button.
    /// </summary>
    public void Sniperupgradeup()
    {
        Guntype = "Sniper";
        iTween.MoveTo(Gundetailset, iTween.Hash("y", 1.87, "time", 0.01f, "delay", 0.3f));
        iTween.MoveTo(Snipergunset, iTween.Hash("y", 2.21, "time", 0.01f, "delay", 0.01f));
        foreach (Transform i in Snipergunset.transform)
        {
            iTween.ColorTo(i.gameObject, iTween.Hash("a", 0, "time", 0.01f));
        }
        Vector3 Newpos = UIResolutionSet.checkPosition(new Vector3(2.8f, 1, 1));
        StopCoroutine("ShowGunUpgrade");
        StartCoroutine(ShowGunUpgrade(true, 0.5f));
        EquippedWeaponsUp();
        float delay = 0.5f;
        foreach (Transform i in Snipergunset.transform)
        {
            iTween.ColorTo(i.gameObject, iTween.Hash("a", 1, "time", 0.5f, "delay", delay));
            delay += 0.2f;
        }
        Newpos = UIResolutionSet.checkPosition(new Vector3(Sniperguns[Snipercount].transform.localPosition.x, 1, 1));
        iTween.MoveTo(Allgunset, iTween.Hash("y", 0.1f, "time", 0.01f, "delay", 0.5f));
        iTween.MoveTo(Mee.Storebtn, iTween.Hash("y", 3.61, "time", 0.15f, "delay", 0.6f, "easetype", "Linear"));
        Invoke("Checkgunvalues", 0.2f);
        // Calls Checkguns for every sniper index so every owned gun loses its Lock marker; the
        // label this leaves is replaced 0.2 s later by Checkgunvalues.
        for (int i = 0; i < Sniperguns.Length; i++)
        {
            if (Guntype == "Sniper")
            {
                Checkguns(i);
            }
            else
            {
                Checkguns(i);
            }
        }
        if (Purchasegun.Mee && Purchasegun.Mee.Issniper)
        {
            Purchasegun.Mee.Purchasesniper(1);
        }
        Gunnameobj.text = Snipergunnames[Snipercount];


        // Counts at most one visit per session, since Isvisited is only cleared when a mission
        // starts.
        if (!Isvisited)
        {
            PlayerPrefs.SetInt(Upgradevisitcount, PlayerPrefs.GetInt(Upgradevisitcount) + 1);
            Isvisited = true;
        }
        // Every third counted visit, while Puchaseallguns is "false", sets Isnativepopupshown once
        // for the session.
        if (PlayerPrefs.GetInt(Upgradevisitcount) % 3 == 0 && !Isnativepopupshown && PlayerPrefs.GetString(Upgradepage.Puchaseallguns) == "false")
        {
            print("Native popup");
            Isnativepopupshown = true;
        }
        iTween.FadeTo(Divider, iTween.Hash("a", 0, "time", 0.01f));
        iTween.FadeTo(Divider, iTween.Hash("a", 1, "time", 0.25f, "delay", 0.25f));
        // Hides the unlock-all button when the pack is bought or all twelve guns are owned.
        if (PlayerPrefs.GetString(Puchaseallguns) != "false" || CheckSniperandAssaultgunstats())
        {
            Unlockallguns.SetActive(false);
        }
        StartCoroutine(CheckToShowCashImage(2f));
        ShowMissionStartBtn(true, true);
        Currentupgradespage.Mee.ShowKits();
        // Paging restarts at the first gun, so only the Next button shows.
        hitCount = 1;
        PrevSniperBtn.SetActive(false);
        NxtSniperBtn.SetActive(true);
    }
    /// <summary>
    /// Hides the sniper list: the upgrade set is turned off at once, the sniper children fade out
    /// after 0.25 s, and the sets drop out of view.
    /// </summary>
    public void Sniperupgradedown()
    {
        iTween.MoveTo(Gundetailset, iTween.Hash("y", -10, "time", 0.01f, "delay", 0.27f));
        StopCoroutine("ShowGunUpgrade");
        StartCoroutine(ShowGunUpgrade(false, 0));
        foreach (Transform i in Snipergunset.transform)
        {
            iTween.ColorTo(i.gameObject, iTween.Hash("a", 0, "time", 0.25f, "delay", 0.25f));
        }
        iTween.MoveTo(Snipergunset, iTween.Hash("y", -5, "time", 0.01f, "delay", 0.3f));
        iTween.MoveTo(Allgunset, iTween.Hash("y", 10, "time", 0.01f, "delay", 0f));
    }
    /// <summary>
    /// Slides the equipped-items panel to x 15, keeping the y and z from
    /// UIResolutionSet.checkPosition; does nothing when no panel is assigned.
    /// </summary>
    void EquippedWeaponsDown()
    {
        if (EquippedItemsSet == null)
            return;

        Vector3 Newpos = UIResolutionSet.checkPosition(EquippedItemsSet.transform.position);
        Newpos.x = 15f;
        iTween.MoveTo(EquippedItemsSet, iTween.Hash("x", Newpos.x, "time", 0.35f, "delay", 0.2f, "easetype", "Linear"));

    }
    /// <summary>
    /// Slides the equipped-items panel to x 5.3.
    /// </summary>
    void EquippedWeaponsUp()
    {
        if (EquippedItemsSet == null)
            return;

        Vector3 Newpos = UIResolutionSet.checkPosition(EquippedItemsSet.transform.position);
        Newpos.x = 5.3f;
        iTween.MoveTo(EquippedItemsSet, iTween.Hash("x", Newpos.x, "time", 0.35f, "delay", 0.2f, "easetype", "Linear"));

    }

    /// <summary>
    /// After the delay, turns the gun upgrade set on or off. On, it moves the selector of the open
    /// type onto its first gun over 0.5 s; off, it parks both selectors at y 15 using the first
    /// sniper's x.
    /// </summary>
    IEnumerator ShowGunUpgrade(bool state , float delay)
    {
        yield return new WaitForSeconds(delay);

        Gunupgradeset.SetActive(state);
        if (state)
        {
            if (Guntype == "Sniper")
            {
                iTween.MoveTo(Sniperselect, iTween.Hash("x", Sniperguns[0].transform.position.x, "y", Sniperguns[0].transform.position.y, "time", 0.5f));
            }
            else
                iTween.MoveTo(Assaultselect, iTween.Hash("x", Assaultguns[0].transform.position.x, "y", Assaultguns[0].transform.position.y, "time", 0.5f));
        }
        else
        {
            iTween.MoveTo(Sniperselect, iTween.Hash("x", Sniperguns[0].transform.position.x, "y", 15, "time", 0.01f));
            iTween.MoveTo(Assaultselect, iTween.Hash("x", Sniperguns[0].transform.position.x, "y", 15, "time", 0.01f));
        }
    }
    /// <summary>
    /// Assault counterpart of Sniperupgradeup; all assault children fade in together after 0.8 s,
    /// and the unlock-all button is hidden here only by the Puchaseallguns flag.
    /// </summary>
    public void Assaultup()
    {
        Guntype = "Assault";
        iTween.MoveTo(Assaultgunset, iTween.Hash("y", 2.21, "time", 0.01f, "delay", 0.3f));
        iTween.MoveTo(Gundetailset, iTween.Hash("y", 1.87, "time", 0.01f, "delay", 0.3f));
        Vector3 Newpos = UIResolutionSet.checkPosition(new Vector3(2.8f, 1, 1));
        StopCoroutine("ShowGunUpgrade");
        StartCoroutine(ShowGunUpgrade(true ,0.5f));
        foreach (Transform i in Assaultgunset.transform)
        {
            iTween.ColorTo(i.gameObject, iTween.Hash("a", 0, "time", 0.01f));
        }
        foreach (Transform i in Assaultgunset.transform)
        {
            iTween.ColorTo(i.gameObject, iTween.Hash("a", 1, "time", 0.5f, "delay", 0.8f));
        }
        Newpos = UIResolutionSet.checkPosition(new Vector3(Assaultguns[Assaultcount].transform.localPosition.x, 1, 1));
        iTween.MoveTo(Allgunset, iTween.Hash("y", 0.6f, "time", 0.01f, "delay", 0.5f));
        iTween.MoveTo(Mee.Storebtn, iTween.Hash("y", 3.67, "time", 0.15f, "delay", 0.6f, "easetype", "Linear"));
        Invoke("Checkgunvalues", 0.2f);
        if (Purchasegun.Mee && !Purchasegun.Mee.Issniper)
        {
            Purchasegun.Mee.Purchaseassault(1);
        }
        Gunnameobj.text = Assaultgunnames[Assaultcount];

        if (!Isvisited)
        {
            PlayerPrefs.SetInt(Upgradevisitcount, PlayerPrefs.GetInt(Upgradevisitcount) + 1);
            Isvisited = true;
        }
        if (PlayerPrefs.GetInt(Upgradevisitcount) % 3 == 0 && !Isnativepopupshown && PlayerPrefs.GetString(Upgradepage.Puchaseallguns) == "false")
        {
            print("Native popup");
            Isnativepopupshown = true;
        }
        if (PlayerPrefs.GetString(Puchaseallguns) != "false")
        {
            Unlockallguns.SetActive(false);
        }
        iTween.FadeTo(Divider, iTween.Hash("a", 0, "time", 0.01f));
        iTween.FadeTo(Divider, iTween.Hash("a", 1, "time", 0.25f, "delay", 0.25f));
        StartCoroutine(CheckToShowCashImage(0.25f));
        PrevAssultBtn.SetActive(false);
        NxtAssultBtn.SetActive(true);
    }
    /// <summary>
    /// Hides the assault list and also moves the assault selector to x -15.
    /// </summary>
    public void Assaultdown()
    {
        iTween.MoveTo(Gundetailset, iTween.Hash("y", -10, "time", 0.01f, "delay", 0.27f));
        StopCoroutine("ShowGunUpgrade");
        StartCoroutine(ShowGunUpgrade(false, 0));
        foreach (Transform i in Assaultgunset.transform)
        {
            iTween.ColorTo(i.gameObject, iTween.Hash("a", 0, "time", 0.25f, "delay", 0.25f));
        }
        iTween.MoveTo(Assaultgunset, iTween.Hash("y", -5, "time", 0.01f, "delay", 0.3f));
        iTween.MoveTo(Assaultselect, iTween.Hash("x", -15, "time", 0.01f, "delay", 0.3f));
        iTween.MoveTo(Allgunset, iTween.Hash("y", 10, "time", 0.01f, "delay", 0f));
    }
    /// <summary>
    /// Shows the melee set at y 0, fades its children in after 0.5 s, and fades the divider out.
    /// </summary>
    public void Meleesetup()
    {
        Status = "Meleeup";
        iTween.MoveTo(Meleeset, iTween.Hash("y", 0, "time", 0.01f));
        foreach (Transform i in Meleeset.transform)
        {
            iTween.ColorTo(i.gameObject, iTween.Hash("a", 0, "time", 0.01f));
        }
        foreach (Transform i in Meleeset.transform)
        {
            iTween.ColorTo(i.gameObject, iTween.Hash("a", 1, "time", 0.5f, "delay", 0.5f));
        }
        iTween.MoveTo(Mee.Storebtn, iTween.Hash("y", 3.61, "time", 0.15f, "delay", 0.6f, "easetype", "Linear"));
        iTween.FadeTo(Divider, iTween.Hash("a", 0, "time", 0.25f));
    }
    public void Meleesetdown()
    {
        Status = "Meleedown";
        iTween.MoveTo(Meleeset, iTween.Hash("y", -10, "time", 0.01f, "delay", 0.3f));
        foreach (Transform i in Meleeset.transform)
        {
            iTween.ColorTo(i.gameObject, iTween.Hash("a", 0, "time", 0.25f));
        }
    }
    /// <summary>
    /// Drops the energy, level number and store items to their header y.
    /// </summary>
    public void Levelselectionup()
    {
        iTween.MoveTo(Energy, iTween.Hash("y", 3.67, "time", 0.35f, "delay", 0.25f, "easetype", "Linear"));
        iTween.MoveTo(Levelnumberset, iTween.Hash("y", 3.63, "time", 0.35f, "delay", 0.25f, "easetype", "easeoutback"));
        iTween.MoveTo(Storebtn, iTween.Hash("y", 3.67, "time", 0.35f, "delay", 0.25f, "easetype", "easeoutback"));
    }
    /// <summary>
    /// Sends the header items up to y 10.
    /// </summary>
    public void Levelselectiondown()
    {
        iTween.MoveTo(Energy, iTween.Hash("y", 10, "time", 0.35f, "delay", 0.25f, "easetype", "easeinback"));
        iTween.MoveTo(Levelnumberset, iTween.Hash("y", 10, "time", 0.35f, "delay", 0.25f, "easetype", "easeinback"));
        iTween.MoveTo(Storebtn, iTween.Hash("y", 10, "time", 0.35f, "delay", 0.25f, "easetype", "easeinback"));
    }
    /// <summary>
    /// Entry point to the recoil loop; Shoot itself keeps it going.
    /// </summary>
    void Scalein()
    {
        Shoot();
    }
    void Scaleout()
    {
        iTween.ScaleTo(Gunselectedbyuser, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "delay", 0.25f, "islocal", true, "easetype", "Linear"));
        Invoke("Scalein", 0.7f);
    }
    /// <summary>
    /// Pulls the selected gun back to local x -4.2 and returns it to -3.95, 0.15 s each, as a
    /// recoil.
    /// </summary>
    void Shoot()
    {
        iTween.MoveTo(Gunselectedbyuser, iTween.Hash("x", -4.2, "time", 0.15f, "delay", 0.25f, "islocal", true, "easetype", "easeinCubic"));
        iTween.MoveTo(Gunselectedbyuser, iTween.Hash("x", -3.95, "time", 0.15f, "delay", 0.4f, "islocal", true, "easetype", "easeoutCubic"));
        // Re-schedules itself every 10 s, so the selected-gun recoil repeats while the object
        // lives. A call from Scalein drops the pending one, so only one such chain runs.
        CancelInvoke("Shoot");
        Invoke("Shoot", 10);
    }
    /// <summary>
    /// Quick shrink-and-bounce on the tapped object as press feedback.
    /// </summary>
    void Buttonanim(GameObject obj)
    {
        iTween.PunchScale(obj, iTween.Hash("x", -0.25, "y", -0.25, "time", 0.75f, "easetype", "Linear"));
    }
    /// <summary>
    /// Counts '1' characters across both unlock strings. Example: "111111" for snipers plus
    /// "111111" for assault gives 12, returning true; any missing gun gives 11 or fewer and false.
    /// </summary>
    bool CheckSniperandAssaultgunstats()
    {
        int CheckCount = 0;
        char[] gunstatsimport = PlayerPrefs.GetString(Snippergunsunlocked).ToCharArray();
        for (int i = 0; i < gunstatsimport.Length; i++)
        {
            if (gunstatsimport[i] == '1')
            {
                CheckCount += 1;
            }
        }
        gunstatsimport = PlayerPrefs.GetString(Assaultgunsunlocked).ToCharArray();
        for (int i = 0; i < gunstatsimport.Length; i++)
        {
            if (gunstatsimport[i] == '1')
            {
                CheckCount += 1;
            }
        }
        if (CheckCount >= 12)
            return true;
        return false;
    }

}
