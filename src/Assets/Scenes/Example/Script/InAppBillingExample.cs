/*
 * Draws a test panel of immediate-mode buttons that start in-app purchases or billing setup
 * through the shared InAppBilling instance. It also shows the static HttpCommand.status text
 * beside them.
 */
using UnityEngine;
public class InAppBillingExample : MonoBehaviour {
	public HttpCommand vHttpCommand;
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Unity may call OnGUI several times per frame, but GUI.Button returns true only for the event
	/// in which the click lands, so each press triggers one call. fBuyItem then ignores further
	/// presses while a payment is still pending.
	/// </summary>
	void OnGUI()
	{
		if(GUI.Button(new Rect(10,10,100,50),"MaLaXing0"))
		{
			InAppBilling.instence.fBuyItem(InAppBilling.MaLaXing0);
		}
		

		if(GUI.Button(new Rect(10,110,100,50),"MiaoXing0"))
		{
			InAppBilling.instence.fBuyItem(InAppBilling.MiaoXing0);
		}
		
		if(GUI.Button(new Rect(150,10,100,50),"WangXing0"))
		{
			InAppBilling.instence.fBuyItem(InAppBilling.WangXing0);
		}
		
		if(GUI.Button(new Rect(150,110,100,50),"BuJiXing0"))
		{
			InAppBilling.instence.fBuyItem(InAppBilling.BuJiXing0);
		}
		
		
		if(GUI.Button(new Rect(300,10,100,50),"ZuanShi200"))
		{
			InAppBilling.instence.fBuyItem(InAppBilling.ZuanShi200);
		}
		
		if(GUI.Button(new Rect(300,60,100,50),"ZuanShi620"))
		{
			InAppBilling.instence.fBuyItem(InAppBilling.ZuanShi620);
		}
		
		if(GUI.Button(new Rect(300,110,100,50),"ZuanShi1250"))
		{
			InAppBilling.instence.fBuyItem(InAppBilling.ZuanShi1250);
		}
		
		if(GUI.Button(new Rect(300,160,100,50),"ZuanShi1250"))
		{
			InAppBilling.instence.fBuyItem(InAppBilling.QuanBuGuanQia);
		}
		
		if(GUI.Button(new Rect(500,300,100,100),"RestoreInApp"))
		{
		}
		
		// Init only forwards to fInit, which calls PaymentManagerExample.init.
		if(GUI.Button(new Rect(400,200,100,100),"Init"))
		{
			InAppBilling.instence.fInit();
		}
		
		GUI.Label(new Rect(400,0,200,200),HttpCommand.status);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
