// Stand-in for the channel payment SDK's Unity bridge: SDKUnityCore and, in namespace com.pelvatro.billing,
// SDKUnityProtocolKeys. SDKUnityCore sits in the global namespace because SceneMsg calls it without importing
// com.pelvatro.billing (it imports only proto), while AndroidBilling imports com.pelvatro.billing for the keys.
// Nothing is ever paid here: pay logs that the payment was answered unpaid, and nothing is granted.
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
	public static void init(string json) { Debug.Log("[PaySDK] init " + json); }

	public static void pay(string json)
	{
		Debug.Log("[PaySDK] pay " + json);
		Debug.Log("[PaySDK] pay answered: unpaid");
	}

	public static void exitSDK()
	{
		Debug.Log("[PaySDK] exit dialog: quit the game? -> yes");
		Application.Quit();
	}
}
