// Stand-in for the WeChat SDK: WXApi plays the WeChat app and its native plug-in. Settings: Installed (is the app on
// the device), User (the WeChat account logged in). Answers reach the Receiver object as native plug-in callbacks do
// (UnitySendMessage): fIsInstallationWx, fGetCode, shareCallBack.
using UnityEngine;

public static class WXApi
{
	public static string Receiver = "SceneMsg";
	public static bool Installed = true;
	public static string User = "wxuser";

	static string sAppId;
	static int sCodes;

	public static bool registerApp(string appId)
	{
		Debug.Log("[WeChat] registerApp " + appId);
		if (string.IsNullOrEmpty(appId)) return false;
		sAppId = appId;
		return true;
	}

	public static bool isWXAppInstalled()
	{
		Answer("fIsInstallationWx", Installed ? "1" : "0");
		return Installed;
	}

	// The app's login: a fresh one-time code for the logged-in user, "-1" when it cannot log in.
	public static void sendAuthReq()
	{
		string code = Installed && sAppId != null ? User + "." + (++sCodes) : "-1";
		Debug.Log("[WeChat] sendAuthReq -> " + code);
		Answer("fGetCode", code);
	}

	public static void sendShareUrl(string url, string title, string description, int scene)
	{
		Debug.Log("[WeChat] share " + (scene == 0 ? "to a friend" : "to the timeline") + ": " + title + " | " + description + " | " + url);
		Answer("shareCallBack", Installed ? "1" : "0");
	}

	static void Answer(string method, string arg)
	{
		Engine.Post(() =>
		{
			GameObject go = GameObject.Find(Receiver);
			if (go != null) go.SendMessage(method, arg);
		});
	}
}
