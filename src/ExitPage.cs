/*
 * Drives a persistent exit screen and a Facebook friend popup by turning child objects, cameras
 * and tweens on and off. Awake stores the instance in Obj, keeps it across scene loads and hides
 * everything. ShowInviteOnly resets the page and then shows the invite panel only while Facebook
 * reports a login. showNewExitU5 first closes any open requests list, scroll view or friend list,
 * then shows the exit background unless a level is in progress. Hiding goes through
 * hideAllChildrens.
 */
using UnityEngine;
using Facebook;
using Parse;

public class ExitPage : MonoBehaviour
{
	public GameObject Close;
	public GameObject BG;
	public GameObject AllFriends;
	public GameObject AppFriends;
	public GameObject Send;
	public GameObject SelectAll;
	public GameObject Tint;
	/// <summary>
	/// Points to the most recently awakened instance.
	/// </summary>
	static public ExitPage Obj;
	public Camera Exitcam;	
	public Camera PopupCamera;
	public Camera ScrollCamera;
	public GameObject InviteBtn;
	public GameObject newExitBG,ExitImg;
	public GameObject FriendListPopup;

	void Awake()
	{
		Obj=this;
		// Kept across scene loads, so one page and its camera serve every level.
		DontDestroyOnLoad(this.gameObject);
		hideAllChildrens();	
	}

	public void ShowInviteOnly()
	{
		// Resets first so panels from another mode do not stay visible; without a login the page
		// simply stays hidden.
		hideAllChildrens();
		if (FB.IsLoggedIn)
		{
			Debug.Log("Jorvan ShowExitPage custom");
			Exitcam.gameObject.SetActive(true);
			Close.SetActive(true);
			BG.SetActive(true);
			InviteBtn.SetActive(true);
			FBMainMenu.Instance.OpenPopup();
			AllFriends.SetActive(false);
			Send.SetActive(false);
			SelectAll.SetActive(false);
			AppFriends.SetActive(false); 
			ExitImg.SetActive(false);
		}
	}
	/// <summary>
	/// Only turns panels on: it neither resets other children nor touches Exitcam.
	/// </summary>
	public void ShowBGAskLives()
	{
		Debug.Log("ExitPage SHowGAskLives");
		Close.SetActive(true);
		BG.SetActive(true);
		AllFriends.SetActive(true);
		Send.SetActive(true);
		SelectAll.SetActive(true);
		Tint.SetActive(true);
		AppFriends.SetActive(true); 
	}

	public void HideInviteOnly()
	{
		hideAllChildrens();
		// Turned back on right after hideAllChildrens starts shrinking it to zero scale.
		ExitImg.SetActive(true);
	}

	public void showNewExitU5()
	{
		Debug.Log("---- showNewExitU5-----");

		// Looked up by exact clone name; Find sees only active objects.
		if(GameObject.Find("RequestsListPopup(Clone)"))
		{
			Debug.Log("---RequestListPopUpOpened");
			Destroy(GameObject.Find("RequestsListPopup(Clone)"));
		}
		if(ScrollCamera)
		{
			Debug.Log("---- showNewExitU5 scrollCamera-----");
			HideInviteOnly();
			FBMainMenu.IsFBPopupOpened = false;
			ScrollCamera.gameObject.SetActive(false);
		}
		if(PopupCamera)
		{
			Debug.Log("---- showNewExitU5 PopupCamera-----");
			FBMainMenu.IsFBPopupOpened=false;
			// Slides the friend list to y=30 over half a second instead of deactivating it.
			iTween.MoveTo(FriendListPopup,iTween.Hash("y",30,"time",0.5f));
		}
		// Inside InGame with no LevelFailNew or LevelCom object, only logs; any other scene, or a
		// level-end screen, gets the exit background.
		if(Application.loadedLevelName == "InGame" && GameObject.Find("LevelFailNew")==null && GameObject.Find("LevelCom")==null)
		{			
			Debug.Log("Tamsin Ingame Quit");
		}
		else	
		{
			Exitcam.gameObject.SetActive(true);
			newExitBG.SetActive(true);
			Debug.Log("Tamsin Normal Quit");
		}
	}
	public void hideNewExitU5()
	{
		Debug.Log("---- hideNewExitU5-----");
		hideAllChildrens();
		gameConfigs.ismoreGamesShowing = false;
		if(Application.loadedLevelName == "InGame")
		{
		}
	}
	
	void hideAllChildrens()
	{
		newExitBG.SetActive(false);
		// ExitImg is scaled to zero over 0.2s rather than deactivated, so it stays active.
		iTween.ScaleTo(ExitImg, iTween.Hash("x",0,"y",0,"time",0.2,"islocal",true));
		Exitcam.gameObject.SetActive(false);
		Close.SetActive(false);
		BG.SetActive(false);
		AllFriends.SetActive(false);
		Send.SetActive(false);
		SelectAll.SetActive(false);
		Tint.SetActive(false);
		AppFriends.SetActive(false); 
		InviteBtn.SetActive(false);
	}
}
