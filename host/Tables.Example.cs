// The scene table's example scene "InAppBillingExample": the billing test screen (InAppBillingExample's OnGUI buy
// buttons, pressed with the typed command `gui TEXT`), reached from a running game with
// `call SceneMsg fLoadScene InAppBillingExample`. It holds the store (Prefabs/UI/StoreUI) because the billing path
// answers into SotreUI_N.instance (AndroidBilling.fPay, InAppBilling.fFaild); SceneMsg comes from the boot scene.
// Also the builder helper Send, for buttons whose inspector click passes the button itself (the store's buy buttons).
using UnityEngine;

public static partial class Tables
{
	static Tables()
	{
		Engine.Scenes["InAppBillingExample"] = () =>
		{
			Go("InAppBillingExample").AddComponent<InAppBillingExample>();
			GameObject.Instantiate(Resources.Load("Prefabs/UI/StoreUI"));
		};
	}

	// Inspector wiring that survives Instantiate: a click on BTN calls METHOD(BTN's GameObject) on TARGET.
	public static void Send(Component btn, MonoBehaviour target, string method)
	{
		OnClickSend call = btn.gameObject.AddComponent<OnClickSend>();
		call.target = target;
		call.method = method;
	}
}

// Stands in for a click wired in the inspector with the clicked button itself as the parameter
// (SotreUI_N.fBuyItem(go): the product id is the button's name).
public class OnClickSend : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;

	void OnClick() { target.gameObject.SendMessage(method, gameObject); }
}
