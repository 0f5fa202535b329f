// Stand-in for the OneSignal push SDK: only the nested types the game's interface OneSignalPlatform (src/PUGEnums.cs)
// names. The game never calls OneSignal.
using System.Collections.Generic;

public static class OneSignal
{
	public enum LOG_LEVEL { }

	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
}
