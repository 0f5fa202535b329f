// Stand-in for the payment plug-in's example manager (PaymentManagerExample): init only logs.
using UnityEngine;

public static class PaymentManagerExample
{
	public static void init() { Debug.Log("[PaymentManager] init"); }
}
