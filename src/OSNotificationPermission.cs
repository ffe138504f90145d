/// <summary>
/// Notification permission states. Not determined is 0, which makes it the default value.
/// </summary>
public enum OSNotificationPermission {
   NotDetermined = 0,
   Denied = 1,
   Authorized = 2
}
