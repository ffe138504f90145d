/*
 * Subscribes to Pushwoosh registration and receive events and schedules Android local
 * notifications. Start must run before the scheduling methods because it fills the static
 * pushNotificationsAndroid field, which Match3LikePopups also uses. A received payload is parsed
 * as JSON. A "custom" value of "fulllives" under "userdata" records the time in PlayerPrefs and
 * grants unlimited lives.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using LitJson;
using Facebook.MiniJSON;



public class PushNotificator : MonoBehaviour
{
	
	public static PushNotificationsAndroid pushNotificationsAndroid;
	private static int wklyNotificationID;
	public static PushNotificator mee;
	
	//Local Notification
	private string notificationText = "Pushwoosh is not initialized";
	public string localNotifText = "Your lives are FULL! Come back to Unfinished Mission now.";
	public int dayInterval = 3;
	public string[] localNotifList = new string[]{"Save the day and be the ultimate sniper now!",
													"New upgrades and ammunition await you @ Unfinished Mission",
													"The best 3D sniper shooting stratergy game-Unfinished Mission",
													"Tons of stimulating levels to keep you hooked. Play now!"};

	private void Start()
	{
		mee = this;
		Pushwoosh.Instance.OnRegisteredForPushNotifications += onRegisteredForPushNotifications;
		Pushwoosh.Instance.OnFailedToRegisteredForPushNotifications += onFailedToRegisteredForPushNotifications;
		Pushwoosh.Instance.OnPushNotificationsReceived += onPushNotificationsReceived;
		
		//Local Notification
		pushNotificationsAndroid = GetComponent<PushNotificationsAndroid>();
	}
	//Local Notification
	
	public void ShowLocalNotificationNew(int seconds)
	{
		// Pending notifications are cleared first, so each call replaces the earlier schedule;
		// when seconds is 10 or less, nothing is scheduled again.
		pushNotificationsAndroid.clearLocalNotifications();
		if(seconds>10)
		{
			pushNotificationsAndroid.scheduleLocalNotification(localNotifText, seconds);
			localNotifList = PellatoTMUtils.RandomizeStrings(localNotifList);
			// The loop runs i from 1 to 4 and sends the first four shuffled texts at multiples of
			// dayInterval days. With dayInterval 3 the delays are 259200, 518400, 777600 and
			// 1036800 seconds.
			for(int i=1;i<5;i++){
				pushNotificationsAndroid.scheduleLocalNotification(localNotifList[i-1], i*dayInterval*24*60*60);
			}
		}
	}
	//Daily Rwards In Betwenn
	public void ShowDailyNotification (int _seconds)
	{
		// This also clears the lives-full and reminder notifications, so only the bonus notice
		// remains scheduled.
		pushNotificationsAndroid.clearLocalNotifications();
		pushNotificationsAndroid.scheduleLocalNotification("Claim your new day bonus", _seconds);
	}
	
	
	private void onRegisteredForPushNotifications(string token)
	{
		notificationText = "Received token: \n" + token;
		UnityEngine.Debug.Log(notificationText);
		// The registration token is kept in the static PushTag for other code to read.
		PushTag = token;
	}

	private void onFailedToRegisteredForPushNotifications(string error)
	{
		notificationText =  "Error ocurred while registering to push notifications: \n" + error;
		UnityEngine.Debug.Log(notificationText);
	}

	private void onPushNotificationsReceived(string payload)
	{
	
		UnityEngine.Debug.Log(payload);
		onPushMessage(payload);
	}

   public static string PushTag=string.Empty;

  public void onPushMessage(string myMessage)
	{
		try
		{
		Debug.Log("Balutm onPushMessageRecieved="+myMessage);
		
		// The payload must be an object whose "userdata" object holds a string "custom". A missing
		// key or wrong type throws, and the catch below only logs it.
		var dict = Facebook.MiniJSON.Json.Deserialize(myMessage) as Dictionary<string, object>;
		
		var userdataDic = dict["userdata"] as Dictionary<string, object>;
		
		string userdata = (string)userdataDic["custom"];
		
		Debug.Log("onPushMessageRecieved= "+userdata);
			
			if(userdata=="fulllives")
		 	{			
		 		Debug.Log("Give Unlimited lifes");
				// The grant time is saved as a string in "GivenLives" before the unlimited-lives
				// flag is set.
				PlayerPrefs.SetString("GivenLives", System.DateTime.Now.ToString());
				GameConfigs2015.mee.GotUnlimitedLives=true;
		 	}

		}

       			 catch(Exception E)
		 	{			
		 		Debug.Log("Got Exception in deserializing unlimi");
				
		 	}
		
	}

}
