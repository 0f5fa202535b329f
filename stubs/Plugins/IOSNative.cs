// Stand-in for IOSNative (Stan's Assets) push notifications: IOSNotificationController.OnDeviceTokenReceived and
// IOSNotificationDeviceToken. No device token is ever received here (the game runs as Android).
using System;

public static class IOSNotificationController
{
	public static event Action<IOSNotificationDeviceToken> OnDeviceTokenReceived;
}

public class IOSNotificationDeviceToken
{
	public string tokenString { get; }
}
