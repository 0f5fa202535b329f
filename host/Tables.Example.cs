// The scene table's example scene "InAppBillingExample": the billing test screen (InAppBillingExample's OnGUI buy
// buttons, pressed with the typed command `gui TEXT`), opened with the start setting `--scene InAppBillingExample`.
// It holds the store (Prefabs/UI/StoreUI) because the billing path answers into SotreUI_N.instance (AndroidBilling.fPay,
// InAppBilling.fFaild), and the services' SceneMsg, which the billing path reads.
using UnityEngine;

public static partial class Tables
{
	static partial void Example()
	{
		Engine.Scenes["InAppBillingExample"] = () =>
		{
			Services();
			Go("InAppBillingExample").AddComponent<InAppBillingExample>();
			GameObject.Instantiate(Resources.Load("Prefabs/UI/StoreUI"));
		};
	}
}
