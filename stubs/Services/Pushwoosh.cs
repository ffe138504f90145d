// Stand-in for the Pushwoosh push-notification plug-in (Pushwoosh, PushNotificationsAndroid).
// It never asks a network: no registration ever happens, so none of the events is raised. Local
// notifications are only kept in a list: scheduled ones are added, clearing empties it.
using System;
using System.Collections.Generic;

public class Pushwoosh
{
	static Pushwoosh instance = new Pushwoosh();

	public static Pushwoosh Instance { get { return instance; } }

#pragma warning disable 67
	public event Action<string> OnRegisteredForPushNotifications;
	public event Action<string> OnFailedToRegisteredForPushNotifications;
	public event Action<string> OnPushNotificationsReceived;
#pragma warning restore 67
}

public class PushNotificationsAndroid : UnityEngine.MonoBehaviour
{
	public class LocalNotification
	{
		public string Message;
		public int Seconds;
	}

	List<LocalNotification> localNotifications = new List<LocalNotification>();

	// The pending local notifications, in the order they were scheduled.
	public List<LocalNotification> LocalNotifications { get { return localNotifications; } }

	public void scheduleLocalNotification(string message, int seconds)
	{
		LocalNotification n = new LocalNotification();
		n.Message = message;
		n.Seconds = seconds;
		localNotifications.Add(n);
		UnityEngine.Debug.Log("Local notification in " + seconds + "s: " + message);
	}

	public void clearLocalNotifications()
	{
		localNotifications.Clear();
		UnityEngine.Debug.Log("Local notifications cleared");
	}
}
