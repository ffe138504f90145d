/*
 * Keeps a notification on/off setting in PlayerPrefs under NotifKey and shows it through two
 * toggle objects. Start loads the saved value, then SetHintAndNotification applies it through
 * Notific_On or Notific_Off. Both of those update the static Notification flag and write it back.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class Match3LikePopups : MonoBehaviour
{
	public static int totalLevels = 100;
	public GameObject loadingFrndsTxt;
	public GameObject Notific_on;
	public GameObject Notific_off;
	public static bool IsFBscoreBeated;
	
	public static Match3LikePopups obj;
	public static string NotifKey="NotifKey";
	
	private void Start()
	{
		obj = this;
		GetSaved_Notificationtatus ();
		SetHintAndNotification ();
	}
	public void SetHintAndNotification()
	{
		GetSaved_Notificationtatus ();
		if (Notification){
			Notific_On();
		}
		else
			Notific_Off();
	}
	/// <summary>
	/// A stored 1 means on and any other stored value means off; a missing key means on, so a fresh
	/// install starts with notifications enabled.
	/// </summary>
	public bool GetSaved_Notificationtatus()
	{
		if (PlayerPrefs.HasKey (NotifKey)) {
			
			if (PlayerPrefs.GetInt (NotifKey) == 1) {
				
				Notification = true;
				
			} else {
				Notification = false;
			}
		} else {
			Notification = true;
		}
		return Notification;
	}
	
	public void Notific_On()
	{

		if (Notific_on) {
		
			Notific_on.SetActive (true);
		}
		if (Notific_off) {
					
			Notific_off.SetActive (false);
		}
		Notification = true;
		saveNotifytKey ();
	}
	public void Notific_Off()
	{
		if (Notific_on) {
			
			Notific_on.SetActive (false);
		
		}
			
		if (Notific_off) {
			
			Notific_off.SetActive (true);
		}
		Notification = false;
		saveNotifytKey ();
		
	}
	
	public static bool Notification;
	 
	public static void saveNotifytKey()
	{

				// Switching off also clears already scheduled local notifications through
				// PushNotificator's static handle, which its Start must have set beforehand.
				if (Notification) {
						PlayerPrefs.SetInt (NotifKey, 1);
				} else {
						PlayerPrefs.SetInt (NotifKey, 0);
						PushNotificator.pushNotificationsAndroid.clearLocalNotifications ();
				}
	}	
}
