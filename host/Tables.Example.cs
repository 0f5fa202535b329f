// The scene table's example scene "InAppBillingExample": the billing test screen (InAppBillingExample's OnGUI buy
// buttons, pressed with the typed command `gui TEXT`), reached from a running game with
// `call SceneMsg fLoadScene InAppBillingExample`. It holds the store (Prefabs/UI/StoreUI) because the billing path
// answers into SotreUI_N.instance (AndroidBilling.fPay, InAppBilling.fFaild); SceneMsg comes from the boot scene.
using UnityEngine;

public static partial class Tables
{
	static partial void Example()
	{
		Engine.Scenes["InAppBillingExample"] = () =>
		{
			Go("InAppBillingExample").AddComponent<InAppBillingExample>();
			GameObject.Instantiate(Resources.Load("Prefabs/UI/StoreUI"));
		};
	}
}
