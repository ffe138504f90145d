/*
 * Runs a scoped rifle in Unity. It reads its settings on enable, animates camera zoom and bullet
 * spread each frame, and handles shot requests that arrive through Gunfire. A shot passes from
 * Gunfire to fireSniper, which applies the cooldown, and then to fireOneBullet. fireOneBullet
 * raycasts from the parent transform, reacts to the hit by tag or name, plays sound and animation,
 * spends a round and kicks the camera. LateUpdate, fireSniper and the OutOfAmmo and Reload
 * coroutines share the ammo state, and the reloading and playing flags stop them from overlapping.
 * Start must run before any shot, because it creates the impact effects that fireOneBullet moves
 * around.
 */
using UnityEngine;
using System.Collections;
public class Sniper : MonoBehaviour
{
    enum FireMode { semi, auto }
    /// <summary>
    /// Private and never assigned in this class, so it keeps its default value semi and Gunfire
    /// always routes to fireSniper.
    /// </summary>
    private FireMode Mode;

    public int damage = 50;
    public int bulletsPerMag = 50;
    public int magazines = 5;
    public float reloadTime = 2.0f;
    public float drawTime = 1.0f;
    public float fireRate = .1f;
    public float range = 1000f;
    public float force = 500.0f;
    public float inaccuracyIncreaseOverTime = .01f;
    public float inaccuracyDecreaseOverTime = 0.5f;
    /// <summary>
    /// Current spread. Update clamps it between the active base and maximum inaccuracy, and OnGUI
    /// multiplies it by adjustMaxCroshairSize to push the crosshair arms outward.
    /// </summary>
    float triggerTime = 0.05f;
    public float baseInaccuracyAIM = .005f;
    public float baseInaccuracyHIP = 1.5f;
    public float maxInaccuracyHIP = 5f;
    public float maxInaccuracyAIM = 1f;
    public float aimSpeed = .25f;
    public float zoomSpeed = .5f;
    public int FOV = 40;
    public float kickUpside = .5f;
    public float kickSideways = .5f;

    public AudioClip soundFire;
    public AudioClip Reloadsound;
    public AudioClip soundReload;
    public AudioClip soundEmpty;
    public AudioClip soundDraw;

    public GameObject weaponAnim;

    public GameObject Concrete;
    public GameObject Wood;
    public GameObject Metal;
    public GameObject Dirt;
    public GameObject Blood;
    public GameObject untagged;
    public GameObject Metalmark;
    public GameObject Woodmark;
    public GameObject Groundmark;
    LayerMask layerMask;
    public Renderer muzzleFlash;
    public Light muzzleLight;
    public GameObject Fireeffect;
    int m_LastFrameShot = -1;
    int bulletsLeft = 0;

    float baseInaccuracy;
    float maximumInaccuracy;

    public Vector3 hipPosition;
    public Vector3 aimPosition;

    /// <summary>
    /// Zoom sets and clears this together with inScope. While it is true, OnGUI skips the crosshair
    /// arms.
    /// </summary>
    bool aiming = false;

    Vector3 curVect;

    public float scopeTime;
    /// <summary>
    /// Update reads this to choose aim or hip spread and the zoom direction, and fireOneBullet
    /// skips the fire effect while it is set.
    /// </summary>
    bool inScope = false;

    public Texture scopeTexture;
    public Transform kickGO;

    [HideInInspector]
    bool selected = true;

    public GUISkin mySkin;
    /// <summary>
    /// Earliest time the next bullet may leave. fireSniper moves it fireRate seconds ahead after
    /// each shot.
    /// </summary>
    float nextFireTime = 0;
    bool reloading = false;
    bool draw = false;



    float adjustMaxCroshairSize = 6;

    public GameObject weaponCamera;
    public GameObject mainCamera;
    public GameObject player;

    bool isFiring = false;

    public Texture2D crosshairFirstModeHorizontal;
    public Texture2D crosshairFirstModeVertical;
    GameObject MetalHole;
    GameObject Concretehole;
    GameObject Woodhole;
    GameObject Dirthole;
    GameObject Bloodhole;
    GameObject Untaggedhole;
    /// <summary>
    /// These statics are written outside this class. OnEnable turns them into damage,
    /// bulletsPerMag, FOV and the silent-fire flag.
    /// </summary>
    public static float Powervalue;
    public static float Magazinesvalue;
    public static float Scopevalue;
    public static float Silencevalue;
    Rect position1;
    Rect position2;
    Rect position3;
    Rect position4;
    bool playing = false;


    void Awake()
    {

        inScope = false;

    }



    // Use this for initialization
    void Start()
    {
        weaponCamera = GameObject.FindWithTag("WeaponCamera");

        mainCamera = GameObject.FindWithTag("Cameraweapon");
        player = GameObject.FindWithTag("Player");
        muzzleFlash.enabled = false;
        muzzleLight.enabled = false;

        bulletsLeft = bulletsPerMag;
        aiming = false;
        selected = true;
        // Each impact effect is created once here and hidden. Later it is moved to each hit on its
        // surface instead of being spawned per shot.
        MetalHole = Instantiate(Metal, Vector3.zero, Quaternion.identity) as GameObject;
        MetalHole.SetActive(false);
        Concretehole = Instantiate(Concrete, Vector3.zero, Quaternion.identity) as GameObject;
        Concretehole.SetActive(false);
        Woodhole = Instantiate(Wood, Vector3.zero, Quaternion.identity) as GameObject;
        Woodhole.SetActive(false);
        Dirthole = Instantiate(Dirt, Vector3.zero, Quaternion.identity) as GameObject;
        Dirthole.SetActive(false);
        Bloodhole = Instantiate(Blood, Vector3.zero, Quaternion.identity) as GameObject;
        Bloodhole.SetActive(false);
        Untaggedhole = Instantiate(untagged, Vector3.zero, Quaternion.identity) as GameObject;
        Untaggedhole.SetActive(false);
        // Shows capacity, then rounds left, e.g. "50/50".
        UIcontrol.Mee.Noofbullets.text = bulletsPerMag + "/" + bulletsLeft;

    }
    void OnEnable()
    {
        // The help levels force the scope value to 10, which becomes the zoomed field of view
        // below.
        if (Level1help.Mee)
        {
            Scopevalue = 10;
        }
        if (Level2help.Mee)
        {
            Scopevalue = 10;
        }

        // Zoom toggles, so a weapon re-enabled while still scoped is taken back to hip view.
        if (inScope)
        {
            Zoom();
        }
        // These statics must hold whole numbers. int.Parse of a float's text handles 50 ("50") but
        // throws on a value like 50.5.
        damage = int.Parse(Powervalue.ToString());
        bulletsPerMag = int.Parse(Magazinesvalue.ToString());
        FOV = int.Parse(Scopevalue.ToString());
        UIcontrol.Issilentfire = Silencevalue == 1;
    }
    void OnDisable()
    {

        StopAllCoroutines();
        // The stopped Reload and OutOfAmmo cannot clear their flags, so they are cleared here and
        // LateUpdate starts the reload again once the weapon is back.
        reloading = false;
        playing = false;


    }

    // Update is called once per frame
    void Update()
    {

        // Nothing here runs while deselected. Deselect clears the flag and DrawWeapon sets it
        // again.
        if (selected)
        {

            UIcontrol.Mee.Noofbullets.text = bulletsPerMag + "/" + bulletsLeft;
            if (Input.GetKeyDown(KeyCode.Z) && !reloading)
            {
                Zoom();
            }

            // Scoped: the aim spread limits apply, and the main camera narrows at FOV/zoomSpeed
            // degrees per second until it reaches FOV. With FOV 10, zoomSpeed .5 and a .02 s frame
            // that is 0.4° per frame, so going from 40 to 10 takes 75 frames. The weapon camera
            // narrows at 80°/s down to 40.
            if (inScope)
            {
                maximumInaccuracy = maxInaccuracyAIM;
                baseInaccuracy = baseInaccuracyAIM;
                mainCamera.GetComponent<Camera>().fieldOfView -= FOV * Time.deltaTime / zoomSpeed;
                if (mainCamera.GetComponent<Camera>().fieldOfView < FOV)
                {
                    mainCamera.GetComponent<Camera>().fieldOfView = FOV;
                }
                weaponCamera.GetComponent<Camera>().fieldOfView -= 40.0f * Time.deltaTime / zoomSpeed;
                if (weaponCamera.GetComponent<Camera>().fieldOfView < 40)
                {
                    weaponCamera.GetComponent<Camera>().fieldOfView = 40;
                }
            }
            else
            {

                // Hip view widens the main camera at 200°/s up to 40 and the weapon camera at
                // 250°/s up to 50. With hip limits 1.5 to 5, the clamp below lifts triggerTime to
                // at least 1.5.
                maximumInaccuracy = maxInaccuracyHIP;
                baseInaccuracy = baseInaccuracyHIP;

                mainCamera.GetComponent<Camera>().fieldOfView += 40 * Time.deltaTime / .2f;
                if (mainCamera.GetComponent<Camera>().fieldOfView > 40)
                {
                    mainCamera.GetComponent<Camera>().fieldOfView = 40.0f;
                }
                weaponCamera.GetComponent<Camera>().fieldOfView += 50 * Time.deltaTime / .2f;
                if (weaponCamera.GetComponent<Camera>().fieldOfView > 50)
                {
                    weaponCamera.GetComponent<Camera>().fieldOfView = 50.0f;
                }
            }
            // Spread grows only on frames where isFiring is still set, and the clamps then keep it
            // inside the base and maximum. isFiring is dropped on any frame where nextFireTime
            // still lies ahead, which right after a shot holds for fireRate seconds.
            if (isFiring == true)
            {
                triggerTime += inaccuracyIncreaseOverTime;
            }

            if (triggerTime >= maximumInaccuracy)
            {
                triggerTime = maximumInaccuracy;
            }
            if (triggerTime <= baseInaccuracy)
            {
                triggerTime = baseInaccuracy;
            }
            if (nextFireTime > Time.time)
            {
                isFiring = false;
            }
        }
    }
    void LateUpdate()
    {
        // Runs each frame while the magazine is empty. OutOfAmmo starts before Reload, so on the
        // first empty frame its reloading check still passes and the click plays; later starts
        // exit at their guards. With magazines at zero, Reload finishes within the frame, so the
        // click repeats every 0.4 s.
        if (bulletsLeft <= 0 && bulletsLeft == 0)
        {
            StartCoroutine(OutOfAmmo());
            StartCoroutine(Reload());
        }
    }
    public void Gunfire()
    {

        // isFiring is set whenever rounds remain after the attempt, even if the cooldown dropped
        // the shot.
        if (Mode == FireMode.semi)
            fireSniper();
        if (bulletsLeft > 0)
        {
            isFiring = true;
        }
    }
    public void Zoom()
    {
        if (!inScope)
        {

            // curVect is taken once per entry as the full offset to the aim pose, so a step moves
            // curVect/aimSpeed per second. An offset of 0.2 with aimSpeed .25 gives 0.8 units/s,
            // or 0.016 per .02 s frame. The code snaps to the aim pose when less than one step
            // remains.
            if (!aiming)
            {
                aiming = true;
                curVect = aimPosition - transform.localPosition;
                scopeTime = 0;

            }
            if (transform.localPosition != aimPosition && aiming)
            {
                if (Mathf.Abs(Vector3.Distance(transform.localPosition, aimPosition)) < (curVect.magnitude / aimSpeed) * Time.deltaTime)
                {

                    transform.localPosition = aimPosition;
                }
                else
                {
                    transform.localPosition += curVect / aimSpeed * Time.deltaTime;

                }

            }


            inScope = true;
            // Hiding every child renderer takes the weapon model, muzzle flash included, out of
            // view while scoped, and the UI crosshair image takes over.
            Renderer[] children = GetComponentsInChildren<Renderer>();
            foreach (Renderer theRenderer in children)
            {
                theRenderer.GetComponent<Renderer>().enabled = false;
            }
            if (UIcontrol.Mee.Crosshairimage)
            {
                UIcontrol.Mee.Crosshairimage.SetActive(true);
            }

        }
        else
        {
            if (inScope)
            {
                if (aiming)
                {
                    aiming = false;
                    inScope = false;
                    // Leaving the scope shows every child renderer again except the one named
                    // muzzle_flash, so the flash stays hidden.
                    curVect = hipPosition - transform.localPosition;
                    Renderer[] children = GetComponentsInChildren<Renderer>();
                    foreach (Renderer theRenderer in children)
                    {
                        if (theRenderer.name != "muzzle_flash")
                        {
                            theRenderer.GetComponent<Renderer>().enabled = true;

                        }

                    }

                }

                // Zoom runs once per press, so the way back to the hip is tweened over aimSpeed.
                if (Mathf.Abs(Vector3.Distance(transform.localPosition, hipPosition)) < (curVect.magnitude / aimSpeed) * Time.deltaTime)
                {
                    transform.localPosition = hipPosition;
                }
                else
                {
                    iTween.MoveTo(gameObject, iTween.Hash("position", hipPosition, "islocal", true, "time", aimSpeed, "easetype", "linear"));
                }
            }
            if (UIcontrol.Mee.Crosshairimage)
            {
                UIcontrol.Mee.Crosshairimage.SetActive(false);
            }
        }
    }
    void Zoomout()
    {
    }

    void OnGUI()
    {
        // A timeScale of 0 hides the crosshair while paused.
        if (selected && Time.timeScale != 0)
        {
            GUI.skin = mySkin;
            GUIStyle customLabel = mySkin.customStyles[0];

            // With a scope texture and the scope on, this method draws nothing.
            if (scopeTexture != null && inScope)
            { }
            else
            {

                if (crosshairFirstModeHorizontal != null)
                {
                    int width = crosshairFirstModeHorizontal.width;
                    int height = crosshairFirstModeHorizontal.height;
                    // Each arm sits triggerTime*6 pixels out from the centre. With a 1920 screen,
                    // 20-pixel arm and spread 1.5, the right arm is at x = 970 + 9 = 979. The
                    // integer halving happens before the float offset is added.
                    position1 = new Rect((Screen.width + width) / 2 + (triggerTime * adjustMaxCroshairSize), (Screen.height - height) / 2, width, height);
                    position2 = new Rect((Screen.width - width) / 2, (Screen.height + height) / 2 + (triggerTime * adjustMaxCroshairSize), width, height);
                    position3 = new Rect((Screen.width - width) / 2 - (triggerTime * adjustMaxCroshairSize) - width, (Screen.height - height) / 2, width, height);
                    position4 = new Rect((Screen.width - width) / 2, (Screen.height - height) / 2 - (triggerTime * adjustMaxCroshairSize) - height, width, height);
                    if (!aiming)
                    {
                        GUI.DrawTexture(position1, crosshairFirstModeHorizontal);
                        GUI.DrawTexture(position2, crosshairFirstModeVertical);
                        GUI.DrawTexture(position3, crosshairFirstModeHorizontal);
                        GUI.DrawTexture(position4, crosshairFirstModeVertical);

                    }
                }
            }
        }
    }
    void Disablefireeffect()
    {

        // fireOneBullet invokes this 0.25 s after it shows the effect.
        if (Fireeffect)
        {
            Fireeffect.SetActive(false);

        }

    }
    void fireSniper()
    {
        // Neither a reload nor an empty magazine lets a shot through, but only exactly zero rounds
        // starts the click and the reload.
        if ((reloading == true || bulletsLeft <= 0))
        {
            if (bulletsLeft == 0)
            {
                StartCoroutine(OutOfAmmo());
                StartCoroutine(Reload());


            }
            return;
        }
        // If the last cooldown expired more than fireRate ago, nextFireTime is pulled back one
        // frame so the loop runs once. At Time.time 10 and fireRate .1, one bullet fires and
        // nextFireTime becomes 10.1, which ends the loop. If nextFireTime is still ahead, nothing
        // fires.
        if (Time.time - fireRate > nextFireTime)
            nextFireTime = Time.time - Time.deltaTime;
        while (nextFireTime < Time.time)
        {
            fireOneBullet();
            nextFireTime = Time.time + fireRate;
        }
    }

    void fireOneBullet()
    {
        // draw blocks shots for the length of DrawWeapon.
        if (nextFireTime > Time.time || draw == true)
        {
            if (bulletsLeft <= 0)
            {
                StartCoroutine(OutOfAmmo());
            }
            return;
        }
        if (Fireeffect && !inScope)
        {
            Fireeffect.SetActive(true);
            Invoke("Disablefireeffect", 0.25f);
        }
        // The ray starts at the parent and follows its forward axis. Layers 11 and 14 (1<<11 |
        // 1<<14 = 18432) are inverted out of the mask, so every other layer can be hit.
        Vector3 theDir = transform.parent.forward;
        RaycastHit hit;
        Vector3 rayOrigin = transform.parent.position;
        int layerMask1 = 0;
        layerMask1 = (1 << 11 | 1 << 14);
        layerMask1 = ~layerMask1;


        if (Physics.Raycast(rayOrigin, theDir, out hit, range, layerMask1))
        {
            Vector3 hitPoint = hit.point;

            Quaternion hitRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);

            // Each check is a separate if, so one hit can match a tag branch and a name branch
            // such as Gunobj or Explosionbomb. Body and head hits send damage to the root under
            // different message names, and DontRequireReceiver lets a target without that handler
            // pass without error.
            if (hit.transform.tag == "Enemy" || hit.transform.tag == "AIcharacter")
            {
                UIcontrol.Mee.Finalhit = "Enemy";
                hit.transform.root.SendMessageUpwards("Checkhealth", damage, SendMessageOptions.DontRequireReceiver);

                Bloodhole.transform.position = hit.point;
                Bloodhole.SetActive(true);
                UIcontrol.Mee.Enemyname = "" + hit.transform.root.name;
            }
            if (hit.transform.tag == "Enemyhead")
            {
                UIcontrol.Mee.Finalhit = "Enemy";
                hit.transform.root.SendMessageUpwards("Headshot", damage, SendMessageOptions.DontRequireReceiver);
                Bloodhole.transform.position = hit.point;
                Bloodhole.SetActive(true);
                UIcontrol.Mee.Enemyname = "" + hit.transform.root.name;
            }
            if (hit.transform.name == "Gunobj")
            {
                print("Parent" + hit.transform.root.name);
            }
            if (hit.transform.tag == "metal")
            {
                // A surface hit moves that surface's single effect, while each decal is a new
                // instance left in the scene. Objects named Basecube get a decal turned 90° about
                // x; other objects take the Groundmark prefab's rotation, which the metal and wood
                // decals also use.
                MetalHole.transform.position = hit.point;
                MetalHole.SetActive(true);
                if (hit.transform.name != "Basecube")
                {
                    GameObject Metalmark1 = Instantiate(Metalmark, hit.point, Groundmark.transform.rotation) as GameObject;
                }
                else
                {
                    GameObject Metalmark1 = Instantiate(Metalmark, hit.point, Quaternion.Euler(90, 0, 0)) as GameObject;
                }
            }
            if (hit.transform.tag == "concrete")
            {
                Concretehole.transform.position = hit.point;
                Concretehole.SetActive(true);
                if (hit.transform.name != "Basecube")
                {
                    GameObject Groundmark1 = Instantiate(Groundmark, hit.point, Groundmark.transform.rotation) as GameObject;
                }
                else
                {
                    GameObject Groundmark1 = Instantiate(Groundmark, hit.point, Quaternion.Euler(90, 0, 0)) as GameObject;
                }
            }
            if (hit.transform.tag == "wood")
            {
                Woodhole.transform.position = hit.point;
                Woodhole.SetActive(true);
                if (hit.transform.name != "Basecube")
                {
                    GameObject Woodmark1 = Instantiate(Woodmark, hit.point, Groundmark.transform.rotation) as GameObject;
                }
                else
                {
                    GameObject Woodmark1 = Instantiate(Woodmark, hit.point, Quaternion.Euler(90, 0, 0)) as GameObject;
                }
            }
			
            if (hit.transform.tag == "Untagged")
            {
                Untaggedhole.transform.position = hit.point;
                Untaggedhole.SetActive(true);
                if (hit.transform.name != "Basecube")
                {
                    GameObject Groundmark1 = Instantiate(Groundmark, hit.point, Groundmark.transform.rotation) as GameObject;
                }
                else
                {
                    GameObject Groundmark1 = Instantiate(Groundmark, hit.point, Quaternion.Euler(90, 0, 0)) as GameObject;
                }
            }
            if (hit.transform.tag == "Dirt")
            {
                Dirthole.transform.position = hit.point;
                Dirthole.SetActive(true);
                if (hit.transform.name != "Basecube")
                {
                    GameObject Groundmark1 = Instantiate(Groundmark, hit.point, Groundmark.transform.rotation) as GameObject;
                }
                else
                {
                    GameObject Groundmark1 = Instantiate(Groundmark, hit.point, Quaternion.Euler(90, 0, 0)) as GameObject;
                }
            }
            // Blastnow is sent only if the follow-bullet setup is still inactive after
            // Enablefollowbullet has been called.
            if (hit.transform.name == "Explosionbomb")
            {
                Player.Mee.Enablefollowbullet();

                if (!Player.Mee.Followbulletsetup.activeSelf)
                {
                    hit.transform.SendMessageUpwards("Blastnow", SendMessageOptions.DontRequireReceiver);
                }
            }
			if (hit.transform.name == "Explosionbomb_Save")
            {
                hit.transform.SendMessageUpwards("Safeblast", SendMessageOptions.DontRequireReceiver);
            }

            if (hit.transform.tag == "Hostage")
            {
                hit.transform.root.SendMessageUpwards("Death", SendMessageOptions.DontRequireReceiver);
				// Invoke looks Hostagedied up by name on this component and calls it 1.5 s later.
				Invoke ("Hostagedied",1.5f);

            }
            if (hit.transform.tag == "Explosionbarell")
            {
                UIcontrol.Mee.Finalhit = "Barell";
                hit.transform.SendMessageUpwards("Blastnow", SendMessageOptions.DontRequireReceiver);
            }
            if (hit.transform.tag == "Normalbarell")
            {
                if (hit.transform.GetComponent<Rigidbody>())
                {
                    // A loose barrel gets a fixed push of 200 along the shot direction, applied at
                    // the hit point.
                    hit.transform.GetComponent<Rigidbody>().AddForceAtPosition(200 * theDir, hit.point);


                }

            }
        }

        // Runs whether the ray hit or not. The fire sound uses a temporary object. The attached
        // AudioSource switches to the reload sound and starts 0.35 s late unless it is already
        // playing, so rapid shots don't restart it.
        PlayAudioClip(soundFire, transform.position, 0.7f);

        if (GetComponent<AudioSource>() && !Pausescreen.Ismute)
        {

            GetComponent<AudioSource>().clip = Reloadsound;
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().PlayDelayed(0.35f);
            }
        }
        // We have now fired at least once this frame
        m_LastFrameShot = Time.frameCount;

        //Fire animation
        if (weaponAnim)
        {
            // Rewinding before Play restarts the clip on each shot even if the previous one is
            // still running.
            weaponAnim.GetComponent<Animation>().Rewind("sniperFire");
            weaponAnim.GetComponent<Animation>().Play("sniperFire");
        }


        // The round is spent after the effects. Reaching zero here lets LateUpdate start the
        // reload on its next run.
        bulletsLeft--;
        // Level one's help advances from step 4 to step 5 on a shot.
        if (Level1help.Mee && Level1help.Mee.Helpcount == 4)
        {
            Level1help.Mee.Checkhelp(5);
        }
        KickBack();
    }

    IEnumerator OutOfAmmo()
    {
        // The playing flag keeps overlapping starts from stacking clicks. One run lasts 0.4 s,
        // with the click in the middle.
        if (reloading || playing)
        {
            yield break;
        }
        playing = true;
        yield return new WaitForSeconds(.2f);
        PlayAudioClip(soundEmpty, transform.position, 0.7f);
        yield return new WaitForSeconds(.2f);

        playing = false;
    }

    AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
    {
        // Each call makes its own object, destroyed after clip.length seconds, so clip must not be
        // null. When muted, the object is still made and removed but stays silent.
        GameObject go = new GameObject();
        go.transform.name = "One shot audio";
        go.transform.position = position;

        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = 1;
        if (!Pausescreen.Ismute)
        {
            source.Play();
        }
        Destroy(go, clip.length);

        return source;
    }

    IEnumerator Reload()
    {
        // The refill happens only when a spare magazine exists and the magazine is not full.
        // Otherwise reloading is cleared in the same frame with no wait.
        if (reloading)
        {
            yield break;
        }
        reloading = true;
        UIcontrol.Mee.Isreloading = true;
        if ((magazines > 0) && bulletsLeft < bulletsPerMag)
        {
            //Play reload animation and sound
            weaponAnim.GetComponent<Animation>()["Reload"].speed = 1;
            weaponAnim.GetComponent<Animation>().Play("Reload", PlayMode.StopAll);
            weaponAnim.GetComponent<Animation>().CrossFade("Reload");
            GetComponent<AudioSource>().PlayOneShot(soundReload);
            // The ammo refills only after this wait. Disabling the object stops the coroutine, and
            // OnDisable clears reloading.
            yield return new WaitForSeconds(1f);

            //Remove an ammo magazine and update interface text
            magazines--;
            // For example, 0 of 50 with 5 magazines becomes 50 of 50 with 4 magazines.
            bulletsLeft = bulletsPerMag;
            Player.Mee.Reload();
        }

        reloading = false;

    }

    IEnumerator DrawWeapon()
    {
        // draw makes fireOneBullet refuse shots for drawTime seconds. At the end, any reload flag
        // is cleared and the weapon is marked selected.
        draw = true;

        //Play draw animation and sound
        GetComponent<AudioSource>().clip = soundDraw;
        GetComponent<AudioSource>().Play();
        weaponAnim.GetComponent<Animation>().Play("Draw", PlayMode.StopAll);
        weaponAnim.GetComponent<Animation>().CrossFade("Draw");
        yield return new WaitForSeconds(drawTime);
        draw = false;
        reloading = false;
        selected = true;
    }

    void KickBack()
    {
        // Subtracting from the x angle pitches the weapon camera up by kickUpside degrees per
        // shot, plus a random yaw within ±kickSideways. A pitch of 0 becomes -0.5, read back as
        // 359.5.
        weaponCamera.transform.localRotation = Quaternion.Euler(weaponCamera.transform.localRotation.eulerAngles - new Vector3(kickUpside, Random.Range(-kickSideways, kickSideways), 0));
    }

    void Deselect()
    {
        // The cameras are set straight to 60 and 50 degrees and the weapon snaps to the hip
        // without a tween. Update then skips its block until selected is set again.
        selected = false;
        mainCamera.GetComponent<Camera>().fieldOfView = 60;
        weaponCamera.GetComponent<Camera>().fieldOfView = 50;
        inScope = false;
        transform.localPosition = hipPosition;
        Renderer[] children = GetComponentsInChildren<Renderer>();
        foreach (Renderer theRenderer in children)
        {
            if (theRenderer.name != "muzzle_flash")
            {
                theRenderer.GetComponent<Renderer>().enabled = true;
            }

        }


    }
}
