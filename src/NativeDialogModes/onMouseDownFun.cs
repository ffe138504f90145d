/*
 * Runs a button's action when the player clicks it, choosing the action by comparing the
 * GameObject's name against a fixed set of button names. Unity calls OnMouseDown, which either
 * plays a punch-scale animation and calls AfterClick 0.3 seconds later, or calls AfterClick at
 * once when EnablePress is false. AfterClick tests every name in turn, and two early returns block
 * the buttons tested after them: one while the more-games view is showing and one while the
 * Facebook popup is open. A rewarded video greys out its own button, and the enabledVideobtn
 * coroutine restores it 20 seconds later through the shared VideoBTn field. The file also declares
 * a two-value eModes enum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// this class is for handle OnmouseEvent
public class onMouseDownFun : MonoBehaviour
{
    GameObject LevelstartBoard;
    public static bool EndCLick = false;
    int index;
    /// <summary>
    /// Chooses between the animated, delayed click and an immediate AfterClick call.
    /// </summary>
    public bool EnablePress = true;
    GameObject VideoBTn;
    public static string clickBtName = string.Empty;
    public static string b_note = string.Empty;
    void Awake()
    {      
    }

    /// <summary>
    /// Waits and check image.if player sign in.
    /// </summary>
    void waitAndCheckImage()
    {
        // Polls until the sign-out has taken effect or the saved sign-in key has come back.
        if (!PlayerPrefs.HasKey("PGSSignedIn") && Prime31.PlayGameServices.isSignedIn())
        {
            // Retries after one second through Invoke, so polling continues without blocking a
            // frame.
            Invoke("waitAndCheckImage", 1);
            return;
        }
        // Once polling stops, the current sign-in state is only logged, and only when a Menu
        // object exists in the scene.
        Menu menuObj = (Menu)FindObjectOfType(typeof(Menu));
        if (menuObj)
        {
            Debug.Log("Player signout check " + Prime31.PlayGameServices.isSignedIn());
        }
    }
    // this funciton fire when click on a button
    void AfterClick()
    {
        // Name tests do not return, so after one branch runs the later tests are still evaluated.
        if (gameObject.name == "ExtiYes")
        {
            Application.Quit();
            Debug.Log("Exitpage QuitYes..");
        }
        if (gameObject.name == "ExitNo")
        {
            Debug.Log("Exitpage QuiNo..");
            ExitPage.Obj.hideNewExitU5();
        }
        if (gameObject.name == "Exit_Invite")
            FBMainMenu.Instance.InviteFriendsOnExitPage();
        if (gameObject.name == "InviteClose")
            ExitPage.Obj.HideInviteOnly();
        if (gameObject.name == "Quit_No")
        {
        }
        if (gameObject.name == "Quit_Yes")
        {
            if (GameConfigs2015.myQuits != null)
            {
                // The counter key joins "L" with the selected level, so level 12 is counted under
                // "L12".
                GameConfigs2015.myQuits.Increment("L"+Levelselection.Selectedlevel);
                GameConfigs2015.myQuits.SaveAsync();
            }
            Dictionary<string,string> quitData = new Dictionary<string,string>();
            quitData.Add("LV",Levelselection.Selectedlevel.ToString());
            quitData.Add("etype","quits");
            Parse.ParseAnalytics.TrackEventAsync("balutm", quitData);
        }
        // Tests from here on are skipped while more games are showing; the exit, invite and quit
        // buttons above still respond.
        if (gameConfigs.ismoreGamesShowing)
            return;
        if (gameObject.name.StartsWith("Buy"))
        {
            // Reads only the last character of the name as a digit and subtracts one, so "Buy3"
            // buys allSkus[2].
            int id = int.Parse(gameObject.name.ToCharArray()[gameObject.name.Length - 1].ToString()) - 1;
            GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[id]);
        }
        if (gameObject.name == "PromoBtn")
        {
            gameConfigs.mee.usePromoCode("Enter Promo Code to Get 275 Coins Free, worth $9.99","PROMO2015");
        }
        if (name == "DownlaodFreeGame")
        {
            Application.OpenURL(GameConfigs2015.DownLoadFreegameData);
        }
        // While the Facebook popup is open, every button tested below this line is ignored.
        if (FBMainMenu.IsFBPopupOpened)
            return;
        if (gameObject.name == "Menu_Play" && PlusButtonsAPIExample.mee)
            PlusButtonsAPIExample.mee.HideButtons();
        if (gameObject.name == "G_signin" && !Prime31.PlayGameServices.isSignedIn())
        {
            Prime31.PlayGameServices.authenticate();
        }
        if (gameObject.name == "G_signout")
        {
            Prime31.PlayGameServices.signOut();
            PlayerPrefs.DeleteKey("PGSSignedIn");
            // Starts the one-second polling loop that waits for the sign-out to finish.
            Invoke("waitAndCheckImage", 1);
        }
        if (gameObject.name == "LC_Next")
        {
            if (PlusButtonsAPIExample.mee)
                PlusButtonsAPIExample.mee.HideButtons();
            if (SliderControlHorizontal.mee)
                SliderControlHorizontal.mee.HideMe();
            // Moves on to level selection only when the Facebook score was not beaten; otherwise
            // the button does nothing.
            if (!Match3LikePopups.IsFBscoreBeated)
            {
                Application.LoadLevelAsync("LevelSelection");
                if (gameConfigs.mee)
                    gameConfigs.mee.showAsyncLoader();
                // With the share box ticked, a logged-in player shares right away. Otherwise
                // IsShareOnLoggedIn is set and a login starts, so the share can follow it.
                if (Checklevelstatus.Obj.shareOnNextBtn && FB.IsLoggedIn)
                {
                    FBMainMenu.Instance.ShareLevelComplete();
                }
                else if (Checklevelstatus.Obj.shareOnNextBtn && !FB.IsLoggedIn)
                {
                    FBMainMenu.IsShareOnLoggedIn = true;
                    FBMainMenu.Instance.LoginEventHandler();
                }
            }
            else
            {
            }
        }
        if (gameObject.name == "VideoBtn")
        {
            // Passing null uses the default ad placement, both for the readiness check and for
            // Show.
            if (UnityEngine.Advertisements.Advertisement.IsReady(null))
            {
                UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
                options.resultCallback = (UnityEngine.Advertisements.ShowResult result) =>
                {
                    Debug.Log("UnityAdsss=" + result.ToString());
                    // Compares the text form of the result, so any result other than "Finished"
                    // counts as a skip.
                    if (result.ToString() == "Finished")
                    {
                        // A life is added only while the stored GameLifes count is below 6, but
                        // the success toast is shown either way.
                        if (PlayerPrefs.GetInt("GameLifes") < 6)
                        {
                            CountTimer.Instance.AddLives(1);
                        }
                        gameConfigs.mee.jarToast("Successfully you got one life");
                        // Disables the collider and fades the button to 0.4 alpha over one second.
                        // VideoBTn keeps the object so the coroutine can restore it.
                        GetComponent<BoxCollider>().enabled = false;
                        VideoBTn = this.gameObject;
                        iTween.FadeTo(this.gameObject, 0.4f, 1);
                        StartCoroutine(enabledVideobtn());
                    }
                    else
                    {
                        gameConfigs.mee.jarToast("You skipped...life not added");
                    }
                };
                UnityEngine.Advertisements.Advertisement.Show(null,options);

                // The counter goes up whenever an ad is shown, whatever the viewer later does.
                if (GameConfigs2015.myOthers != null)
                {
                    GameConfigs2015.myOthers.Increment("VAds");
                    GameConfigs2015.myOthers.SaveAsync();
                }
            }
        }
        if (gameObject.name == "FBLikeNew")
        {
            FBMainMenu.LikeONFB();
            InitializeParseUser.storeAnlyticsDataNew("Like");
        }
        if(gameObject.name == "freeLivesClaim")
        {
            GameConfigs2015.cliamNow();
        }
        if (gameObject.name == "LifesPlus")
        {

        }
        if (gameObject.name == "Twitter")
        {
            FBMainMenu.Instance.TwitterShare("Pastry Mania - Yummy, Delicious, Fun and Challenging. Play Here :", "http://links.example/pastrymania/tw/");
        }
        if (gameObject.name == "Messanger")
        {
            FBMainMenu.Instance.FBMessangerShare("Pastry Mania - Yummy, Delicious, Fun and Challenging. Play Here :", "http://links.example/pastrymania/fm");
        }
        if (gameObject.name == "Whatsup")
        {
            FBMainMenu.Instance.WhatsappShare("Pastry Mania - Yummy, Delicious, Fun and Challenging. Play Here :", "http://links.example/pastrymania/wa");
        }
        if (gameObject.name == "FBShare")
        {
        }
        if (gameObject.name == "FBpopup_close")
        {

        }
        if (gameObject.name == "CancelBT")
        {
            GameObject.Find("UpdatePopup").SetActive(false);
        }
        if (gameObject.name == "UpdateBT")
        {
            InitializeParseUser.storeAnlyticsDataNew("updating");
            Application.OpenURL("market://details?id=com.timuzsolutions.unfinishedmission");
        }
        // The two boxes act as one checkbox: clicking the ticked box turns sharing off and shows
        // the unticked image.
        if (gameObject.name == "tickShareBox")
        {
            Checklevelstatus.Obj.shareOnNextBtn = false;
            Checklevelstatus.Obj.shareTickMark.SetActive(false);
            Checklevelstatus.Obj.shareUnTickMark.SetActive(true);
        }
        // Clicking the unticked box turns sharing back on and swaps the images back.
        if (gameObject.name == "untickShareBox")
        {
            Debug.Log("---untickShareBox click-----");
            Checklevelstatus.Obj.shareOnNextBtn = true;
            Checklevelstatus.Obj.shareTickMark.SetActive(true);
            Checklevelstatus.Obj.shareUnTickMark.SetActive(false);
        }
    }

    IEnumerator enabledVideobtn()
    {
        yield return new WaitForSeconds(20f);
        // The Unity truth test also fails for a destroyed object, so a button removed during the
        // 20 seconds is left alone.
        if (VideoBTn != null && VideoBTn)
        {
            VideoBTn.GetComponent<BoxCollider>().enabled = true;
            // Brings the button back to full opacity over one second, matching the earlier fade.
            iTween.FadeTo(VideoBTn, 1, 1);
        }
    }

    /// <summary>
    /// Unity calls this when the pointer is pressed over this object's collider.
    /// </summary>
    void OnMouseDown()
    {

        if (EnablePress)
        {
            // These named buttons get a smaller 0.1 punch; every other button gets 0.5, both
            // lasting half a second.
            if (gameObject.name == "TR_Play" || gameObject.name == "Menu_Play" || gameObject.name == "ACH BT" || gameObject.name == "Leader Button" ||
                gameObject.name == "G_signin")
            {
                iTween.PunchScale(gameObject, iTween.Hash("x", 0.1, "y", 0.1, "time", 0.5));
            }
            else
            {
                iTween.PunchScale(gameObject, iTween.Hash("x", 0.5, "y", 0.5, "time", 0.5));
            }
            // The 0.3-second delay lets the punch animation play before the action runs.
            Invoke("AfterClick", 0.3f);
        }
        else
            AfterClick();
    }
}
namespace NativeDialogModes
{
    /// <summary>
    /// Explicit values fix the integers at 0 and 1.
    /// </summary>
    public enum eModes { WEBVIEW_DIALOG_MODE=0, FAST_APP_SWITCH_SHARE_DIALOG=1 };
}
