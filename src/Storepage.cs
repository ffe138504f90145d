/*
 * Runs a pop-up store. On each left-button release, Update raycasts from Cam, and Clickcontrol
 * matches the hit object's name to open or close the panel, punch-scale the button, play a sound
 * and call AdManager.instance.BuyItem with an item index and a flag. Storeup and Storedown fade
 * the listed panel objects in or out with iTween and move Storeset to y 0 or 10, using tweens that
 * ignore timeScale. Both set timeScale to 1 and, when UIcontrol.Mee exists, queue Maketimeidle to
 * set it back to 0 after 0.95 s. Awake publishes the instance as Mee for other scripts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Storepage : MonoBehaviour
{
    public GameObject Cam;
    public GameObject Storeset;
    public GameObject Storebg;
    public GameObject Store1;
    public GameObject Store2;
    public GameObject Store3;
    public GameObject Store4;
    public GameObject Store5;
    public GameObject Store6;
    public GameObject Store7;
    public GameObject Storebuy1;
    public GameObject Storebuy2;
    public GameObject Storebuy3;
    public GameObject Storebuy4;
    public GameObject Storebuy5;
    public GameObject Storebuy6;
    public GameObject Storebuy7;
    public GameObject Storeclose;
    public TextMesh Availableamount;
    public TextMesh Buytext;
    public TextMesh Storetitletext;
    public TextMesh Noadstext;
    /// <summary>
    /// Float copy of the saved int cash value, refreshed only when Storeup runs.
    /// </summary>
    float Availablecash;
    /// <summary>
    /// True while the store is shown. It is set early when opening waits on the level-selection
    /// popdown, and cleared in Storedown.
    /// </summary>
    public bool Isshowing;
    /// <summary>
    /// Set in Awake; if several Storepage instances exist, the last one to wake is kept.
    /// </summary>
    public static Storepage Mee;
    RaycastHit hit;
    Ray ray;
    /// <summary>
    /// Element i shows the string saved under the key consumableProducts_ plus i, read once in
    /// Start.
    /// </summary>
    public TextMesh[] Pricevalues;
    void Awake()
    {
        Mee = this;
    }
    // Use this for initialization
    void Start()
    {
        // Starts the store invisible by fading each direct child of Storeset to alpha 0 almost
        // instantly.
        foreach (Transform child in Storeset.transform)
        {
            iTween.FadeTo(child.gameObject, iTween.Hash("a", 0, "time", 0.01));
        }
        for (int i = 0; i < Pricevalues.Length; i++)
        {
            {
                // Labels keep their scene text unless a key exists, so the BUY default is never
                // used because HasKey has already excluded a missing key. With seven labels, keys
                // consumableProducts_0 to consumableProducts_6 are checked.
                if (PlayerPrefs.HasKey("consumableProducts_" + i))
                {
                    Pricevalues[i].text = PlayerPrefs.GetString("consumableProducts_" + i, "BUY");
                }
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // When the helper reports true, the click is dropped before any raycast, so no store
            // button reacts to it.
            if (Checkforcanvasobjects.CheckForCanvasObjectsfunc())
            {
                return;
            }

            // Cam must carry a Camera component. The ray is rebuilt from the cursor on each
            // release and can hit only colliders within 1000 units.
            ray = Cam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 1000))
            {

                Clickcontrol(hit.transform.gameObject);
            }
        }
    }
    void Clickcontrol(GameObject Obj)
    {
        // Buttons are told apart only by exact GameObject name, so renaming a scene object
        // disconnects it. The first two checks chain with else and the rest are separate ifs, but
        // the names all differ, so one click triggers at most one branch.
        if (Obj.name == "Cashbtn")
        {
            Buttonanim(Obj);
            if (Menusounds.Mee)
            {
                Menusounds.Mee.Playbuttonsound(3);
            }
            // When a level-selection screen is present, it is closed first and the store opens
            // 0.25 s later; otherwise the store opens at once.
            if (Levelselection.Mee)
            {
                Levelselection.Mee.Islevelopened = false;
                Levelselection.Mee.Levelselpopdown();
                Isshowing = true;
                Invoke("Storeup", 0.25f);
            }
            else
            {
                Storeup();
            }
        }
        else if (Obj.name == "Storeclose")
        {
            // Here and in the purchase branches, the sound plays only when Menupage.Mee exists.
            if (Menupage.Mee)
            {
                Menusounds.Mee.Playbuttonsound(3);
            }
            Storedown();
            Buttonanim(Obj);
        }
        #region Buying Part IAP
        // Item indices: Storebuy1 to Storebuy7 pass 0 to 6 (the name's number minus one), and
        // Storediscount passes 7, all with false. The unlock-all buttons pass true, with 0 for
        // levels and 1 for guns.
        if (Obj.name == "Storebuy7")
        {
            if (Menupage.Mee) { Menusounds.Mee.Playbuttonsound(3); }

            Buttonanim(Obj);
            AdManager.instance.BuyItem(6, false);
        }
        if (Obj.name == "Storebuy1")
        {
            if (Menupage.Mee) { Menusounds.Mee.Playbuttonsound(3); }

            Buttonanim(Obj);
            AdManager.instance.BuyItem(0, false);
        }
        if (Obj.name == "Storebuy2")
        {
            if (Menupage.Mee) { Menusounds.Mee.Playbuttonsound(3); }

            Buttonanim(Obj);
            AdManager.instance.BuyItem(1, false);
        }
        if (Obj.name == "Storebuy3")
        {
            if (Menupage.Mee) { Menusounds.Mee.Playbuttonsound(3); }

            Buttonanim(Obj);
            AdManager.instance.BuyItem(2, false);
        }
        if (Obj.name == "Storebuy4")
        {
            if (Menupage.Mee) { Menusounds.Mee.Playbuttonsound(3); }

            Buttonanim(Obj);
            AdManager.instance.BuyItem(3, false);
        }
        if (Obj.name == "Storebuy5")
        {
            if (Menupage.Mee) { Menusounds.Mee.Playbuttonsound(3); }

            Buttonanim(Obj);
            AdManager.instance.BuyItem(4, false);
        }
        if (Obj.name == "Storebuy6")
        {
            if (Menupage.Mee) { Menusounds.Mee.Playbuttonsound(3); }

            Buttonanim(Obj);
            AdManager.instance.BuyItem(5, false);
        }
        if (Obj.name == "Storediscount")
        {
            if (Menupage.Mee) { Menusounds.Mee.Playbuttonsound(3); }
            Buttonanim(Obj);
            AdManager.instance.BuyItem(7, false);
            // After the discount item is requested, the discount page is closed if one exists.
            if (Discountpage.Instance)
                Discountpage.Instance.Discountclose();
        }
        #endregion 
        if (Obj.name == "Storeunlockalllevels")
        {
            // The purchase runs only when the level-selection screen exists and its unlock popup
            // is inactive; otherwise the click does nothing, with no sound or animation.
            if (Levelselection.Mee && Levelselection.Mee.Unlockalllevelspopup.activeSelf == false)
            {

                if (Menupage.Mee) { Menusounds.Mee.Playbuttonsound(3); }
                Buttonanim(Obj);
                Debug.Log("Exists in unlockall levels");
                AdManager.instance.BuyItem(0, true);
            }
        }
        if (Obj.name == "Storeunlockallguns")
        {
            // Same gate as the levels button, using the upgrade page and its unlock-guns popup.
            if (Upgradepage.Mee && Upgradepage.Mee.Unlockallgunspopup.activeSelf == false)
            {
                if (Menupage.Mee) { Menusounds.Mee.Playbuttonsound(3); }
                Buttonanim(Obj);
                Debug.Log("Exists in unlockall guns");
                AdManager.instance.BuyItem(1, true);
            }
        }
    }
    public void Storeup()
    {
        // Reads the int saved under the key string held in Upgradepage.Earnedcash; a missing key
        // gives 0.
        Availablecash = PlayerPrefs.GetInt(Upgradepage.Earnedcash);
        // Concatenation turns the float into label text, so 1500 shows as 1500.
        Availableamount.text = string.Empty + Availablecash;
        Isshowing = true;
        // Snaps the set to y 0, back from the y 10 that Storedown moves it to.
        iTween.MoveTo(Storeset, iTween.Hash("y", 0, "time", 0.01, "ignoretimescale", true));
        // Fades are staggered by delays from 0.1 s to 0.4 s and each lasts 0.2 s, so the last one
        // ends 0.6 s after the call. Ignoretimescale keeps them running even while timeScale is 0.
        iTween.FadeTo(Storebg, iTween.Hash("a", 1, "time", 0.2, "delay", 0.1, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store7, iTween.Hash("a", 1, "time", 0.2, "delay", 0.1, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store1, iTween.Hash("a", 1, "time", 0.2, "delay", 0.1, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store2, iTween.Hash("a", 1, "time", 0.2, "delay", 0.1, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store3, iTween.Hash("a", 1, "time", 0.2, "delay", 0.2, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store4, iTween.Hash("a", 1, "time", 0.2, "delay", 0.2, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store5, iTween.Hash("a", 1, "time", 0.2, "delay", 0.2, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store6, iTween.Hash("a", 1, "time", 0.2, "delay", 0.25, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy7, iTween.Hash("a", 1, "time", 0.2, "delay", 0.25, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy1, iTween.Hash("a", 1, "time", 0.2, "delay", 0.25, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy2, iTween.Hash("a", 1, "time", 0.2, "delay", 0.25, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy3, iTween.Hash("a", 1, "time", 0.2, "delay", 0.3, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy4, iTween.Hash("a", 1, "time", 0.2, "delay", 0.3, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy5, iTween.Hash("a", 1, "time", 0.2, "delay", 0.3, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy6, iTween.Hash("a", 1, "time", 0.2, "delay", 0.35, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storetitletext.gameObject, iTween.Hash("a", 1, "time", 0.2, "delay", 0.35, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Buytext.gameObject, iTween.Hash("a", 1, "time", 0.2, "delay", 0.4, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Noadstext.gameObject, iTween.Hash("a", 1, "time", 0.2, "delay", 0.4, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Availableamount.gameObject, iTween.Hash("a", 1, "time", 0.2, "delay", 0.35, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storeclose.gameObject, iTween.Hash("a", 1, "time", 0.2, "delay", 0.4, "easetype", "Linear", "ignoretimescale", true));

        Time.timeScale = 1;

        if (UIcontrol.Mee)
        {
            // Cancelling first leaves only one pending freeze. For example, if Storeup follows
            // Storedown within 0.95 s, the earlier freeze is dropped and the 0.95 s wait restarts;
            // it fires after the 0.6 s fade-in has finished.
            CancelInvoke("Maketimeidle");
            UIcontrol.Mee.Disablecontrols();
            Invoke("Maketimeidle", 0.95f);
        }
    }
    public void Storedown()
    {
        Isshowing = false;
        // All closing tweens share a 0.15 s delay and a 0.35 s duration, so the panel is faded out
        // and moved to y 10 by 0.5 s after the call.
        iTween.MoveTo(Storeset, iTween.Hash("y", 10, "time", 0.35, "delay", 0.15, "ignoretimescale", true));
        iTween.FadeTo(Storebg, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));

        iTween.FadeTo(Store7, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store1, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store2, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store3, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store4, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store5, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Store6, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy7, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy1, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy2, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy3, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy4, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy5, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storebuy6, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storetitletext.gameObject, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Buytext.gameObject, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Noadstext.gameObject, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Availableamount.gameObject, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        iTween.FadeTo(Storeclose.gameObject, iTween.Hash("a", 0, "time", 0.35, "delay", 0.15, "easetype", "Linear", "ignoretimescale", true));
        // Same timeScale handling as Storeup, except that UIcontrol.Mee.Checkvalues is called
        // instead of disabling controls.
        Time.timeScale = 1;
        if (UIcontrol.Mee)
        {
            CancelInvoke("Maketimeidle");
            UIcontrol.Mee.Checkvalues();
            Invoke("Maketimeidle", 0.95f);
        }
    }
    void Maketimeidle()
    {
        // A timeScale of 0 stops time-scaled updates; the store's own fades still run because they
        // ignore timeScale.
        Time.timeScale = 0;
    }
    public void Cancelit()
    {
        // Lets other code drop a pending freeze so timeScale stays at its current value.
        CancelInvoke("Maketimeidle");
    }
    void Buttonanim(GameObject obj)
    {
        // Punches the scale by -0.25 on x and y for 0.75 s. Unlike the panel fades, it does not
        // set ignoretimescale.
        iTween.PunchScale(obj, iTween.Hash("x", -0.25, "y", -0.25, "time", 0.75, "easetype", "Linear"));
    }
    /// <summary>
    /// Public entry points that request purchases directly, without the popup checks Clickcontrol
    /// applies. Index 1 with true is the same request the Storeunlockallguns button makes.
    /// </summary>
    public void UnlockallgunsFunc()
    {
        Debug.Log("Exists in this store guns..");
        AdManager.instance.BuyItem(1, true);
    }
    public void Unlockalllevls()
    {
        AdManager.instance.BuyItem(0, true);
        Debug.Log("Unlock all levels now");
    }
    public void ShowHighestcoinpack()
    {
        Debug.Log("Exists in this store pack..");
        // Index 5 with false is the same request as the Storebuy6 button.
        AdManager.instance.BuyItem(5, false);
    }
}
