// Stand-in for the channel payment SDK's Unity bridge: SDKUnityCore and, in namespace com.pelvatro.billing,
// SDKUnityProtocolKeys. SDKUnityCore sits in the global namespace because SceneMsg calls it without importing
// com.pelvatro.billing (it imports only proto), while AndroidBilling imports com.pelvatro.billing for the keys.
// Nothing is ever paid here: pay answers "unpaid" on the next frame through onPayFailed.
using System;
using UnityEngine;

namespace com.pelvatro.billing
{
	public static class SDKUnityProtocolKeys
	{
		public const string CP_ORDER_ID = "cpOrderId";
		public const string APP_NAME = "appName";
		public const string PRODUCT_NAME = "productName";
		public const string AMOUNT = "amount";
		public const string NOTIFY_URL = "notifyUrl";
		public const string PAY_CODE = "payCode";
	}
}

public static class SDKUnityCore
{
	// raised with the reason when a payment does not go through
	public static event Action<string> onPayFailed;

	// a new SDK session: the listeners of an earlier one are dropped
	public static void init(string json) { onPayFailed = null; Debug.Log("[PaySDK] init " + json); }

	public static void pay(string json)
	{
		Debug.Log("[PaySDK] pay " + json);
		Engine.Post(() =>
		{
			Debug.Log("[PaySDK] pay answered: unpaid");
			Action<string> failed = onPayFailed;
			if (failed != null) failed("unpaid");
		});
	}

	public static void exitSDK()
	{
		Debug.Log("[PaySDK] exit dialog: quit the game? -> yes");
		Application.Quit();
	}
}
