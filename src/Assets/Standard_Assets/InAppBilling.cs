/*
 * Routes in-app purchases: fBuyItem hands a product identifier to AndroidBilling on Android, and
 * the static callbacks fPurchased, fUnlockProduct, fFaild and fInitSuccess apply the result. The
 * static isPaying acts as a single-purchase lock. fBuyItem sets it and refuses new requests until
 * fPurchased, fFaild or a matching fUnlockProduct clears it. Purchases grant level unlocks or
 * diamonds through SotreUI_N and SceneMsg, record the charge with TalkingData, and save the
 * diamond total to PlayerPrefs.
 */
using UnityEngine;
using System;

public class InAppBilling{
	/// <summary>
	/// Product identifiers sent to the store; fBuyItem, fUnlockProduct and fPurchased match on
	/// these exact strings.
	/// </summary>
	public const string MaLaXing0 = "com.teldelia.malaxing0";			// 麻辣星关卡解锁
	public const string MiaoXing0 = "com.teldelia.miaoxing0";
	public const string WangXing0 = "com.teldelia.wangxing0";
	public const string BuJiXing0 = "com.teldelia.bujixing0";			// 布吉星关卡解锁
	public const string QuanBuGuanQia = "com.teldelia.quanbujiesuoguanqia";//全部关卡解锁
	public const string ShengYuGuanQia = "com.teldelia.shengyuguanqia";// 剩余关卡解锁
	public const string ZuanShi200 = "com.teldelia.zuanshi200";			// 钻石x40
	public const string ZuanShi620 = "com.teldelia.zuanshi620";			// 钻石x138
	public const string ZuanShi1250 = "com.teldelia.zuanshi1250";		// 钻石x298
	public const string ZuanShi448 = "com.teldelia.zuanshi448";		// 钻石x608

	/// <summary>
	/// Private and never reassigned in this class, so it stays empty when fUnlockProduct compares
	/// it.
	/// </summary>
	private static string productID = string.Empty;

	private static InAppBilling _Instence;

	public static InAppBilling instence{
		get{
			if(_Instence == null)
			{
				_Instence = new InAppBilling();
			}
			return _Instence;
		}
	}

	public static  bool isPaying = false;

	private static bool rePay;

	/// <summary>
	/// Filled from SceneMsg.instance.vHttpCommandHander the first time fPurchased finds it null.
	/// </summary>
	public static HttpCommand vHttpCommand;

	public static bool isInit = false;

	public void fInit()
	{
		PaymentManagerExample.init();
	}

	/// <summary>
	/// Returns at once if a purchase is pending, so double taps don't start two payments. On
	/// platforms other than Android nothing is dispatched, but isPaying is still set to true.
	/// </summary>
	public void fBuyItem(string productId)
	{
		if(isPaying) return;
		isPaying =true;

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			AndroidBilling.instence.fPay(productId);
		} 
	}
	
	public static void fRestore()
	{
		Debug.Log ("---------------------------- > Restore");
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
		}
		else
		{
			Debug.Log ("unity player");
		}
	}
	
	/// <summary>
	/// Clears the purchase lock when the identifier equals productID or is QuanBuGuanQia. It then
	/// refreshes store entries for unlock products: the four single-level products map to goods 1
	/// to 4, and both QuanBuGuanQia and ShengYuGuanQia map to 5. Diamond packs and unknown
	/// identifiers change nothing. A null identifier throws at the second Equals call.
	/// </summary>
	public static void fUnlockProduct(string productIdentifier)
	{
		if(productID.Equals(productIdentifier) || productIdentifier.Equals(QuanBuGuanQia))	
		{
			rePay = true;
			isPaying = false;
		}

		switch (productIdentifier) {
		case MaLaXing0:
			Debug.Log("解锁麻辣星关卡 !");
			SotreUI_N.instance.fInitGoods(1);
			break;
		case MiaoXing0:
			Debug.Log("解锁喵星关卡 !");
			SotreUI_N.instance.fInitGoods(2);
			break;
		case WangXing0:
			Debug.Log("解锁汪星关卡 !");
			SotreUI_N.instance.fInitGoods(3);
			break;
		case BuJiXing0:
			Debug.Log("解锁布吉星关卡 !");
			SotreUI_N.instance.fInitGoods(4);
			break;
		case QuanBuGuanQia:
			Debug.Log("解锁quanbu ");
			SotreUI_N.instance.fInitGoods(5);
			break;
		case ShengYuGuanQia:
			SotreUI_N.instance.fInitGoods(5);
			break;
		default:
			break;
		}
	}
	
	public void fInAppBilling(string productIdentifier, string receipt)
	{}
	
	/// <summary>
	/// Grants the purchased item, then always reports success for orderId and releases the lock,
	/// even for an identifier that matched no case. Example: ZuanShi620 adds 138 to vDiamondNum,
	/// logs a 3 CNY charge granting 138, and writes the new total under the DiamondNum key.
	/// </summary>
	public static void fPurchased(string productIdentifier, string receipt,string orderId)
	{
		switch (productIdentifier) {
		case MaLaXing0:
			Debug.Log("解锁麻辣星关卡 !");
			SotreUI_N.instance.fBuyGoods(1);
			TalkingData.instance.fOnChargeRequest(orderId,"章节一",1,"CNY",0,"UC");
			break;
		case MiaoXing0:
			Debug.Log("解锁喵星关卡 !");
			TalkingData.instance.fOnChargeRequest(orderId,"章节二",3,"CNY",0,"UC");
			SotreUI_N.instance.fBuyGoods(2);
			break;
		case WangXing0:
			Debug.Log("解锁汪星关卡 !");
			TalkingData.instance.fOnChargeRequest(orderId,"章节三",3,"CNY",0,"UC");
			SotreUI_N.instance.fBuyGoods(3);
			break;
		case BuJiXing0:
			Debug.Log("解锁布吉星关卡 !");
			TalkingData.instance.fOnChargeRequest(orderId,"章节四",3,"CNY",0,"UC");
			SotreUI_N.instance.fBuyGoods(4);
			break;
		case QuanBuGuanQia:
			Debug.Log("解锁quanbu ");
			SotreUI_N.instance.fBuyGoods(5);
			SceneMsg.instance.vDiamondNum +=88;
			TalkingData.instance.fOnReward((88),"全解锁!");
			TalkingData.instance.fOnChargeRequest(orderId,"全解锁",8,"CNY",0,"UC");
			// Saves right after changing the count so the total survives a restart.
			PlayerPrefs.SetInt("DiamondNum",SceneMsg.instance.vDiamondNum);
			break;
		case ShengYuGuanQia:
			SotreUI_N.instance.fInitGoods(5);
			SceneMsg.instance.vDiamondNum +=88;
			TalkingData.instance.fOnReward((88),"剩余解锁!");
			TalkingData.instance.fOnChargeRequest(orderId,"剩余解锁",6,"CNY",0,"UC");
			PlayerPrefs.SetInt("DiamondNum",SceneMsg.instance.vDiamondNum);

			break;
		case ZuanShi200:
			Debug.Log("钻石40颗 !");
			SceneMsg.instance.vDiamondNum +=40;
			TalkingData.instance.fOnReward((40),"1元购买");
			TalkingData.instance.fOnChargeRequest(orderId, "钻石40颗", 1, "CNY", 40,"UC");
			SotreUI_N.instance.fSuccess();
			PlayerPrefs.SetInt("DiamondNum",SceneMsg.instance.vDiamondNum);
			break;
		case ZuanShi620:
			Debug.Log("钻石138颗 ！");
			SceneMsg.instance.vDiamondNum +=138;
			TalkingData.instance.fOnReward((138),"3元购买");
			TalkingData.instance.fOnChargeRequest(orderId, "钻石138颗", 3, "CNY", 138,"UC");
			SotreUI_N.instance.fSuccess();
			PlayerPrefs.SetInt("DiamondNum",SceneMsg.instance.vDiamondNum);
			break;
		case ZuanShi1250:
			SceneMsg.instance.vDiamondNum +=298;
			TalkingData.instance.fOnReward((298),"6元购买");
			TalkingData.instance.fOnChargeRequest(orderId,"钻石298颗",6,"CNY",298,"UC");
			SotreUI_N.instance.fSuccess();
			PlayerPrefs.SetInt("DiamondNum",SceneMsg.instance.vDiamondNum);
			break;
		case ZuanShi448:
			SceneMsg.instance.vDiamondNum +=608;
			TalkingData.instance.fOnReward((608),"12元购买");
			TalkingData.instance.fOnChargeRequest(orderId,"钻石608颗",12,"CNY",608,"UC");
			SotreUI_N.instance.fSuccess();
			PlayerPrefs.SetInt("DiamondNum",SceneMsg.instance.vDiamondNum);
			break;
		default:
			break;
		}

		TalkingData.instance.fOnChargeSuccess (orderId);
		isPaying =false;
		
		if(vHttpCommand == null){
			vHttpCommand = SceneMsg.instance.vHttpCommandHander;}

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else if(Application.platform == RuntimePlatform.Android)
		{

		} 

	}
	
	/// <summary>
	/// Releases the lock so the player can retry, and lets the store UI show the failure.
	/// </summary>
	public static void fFaild()
	{
		isPaying = false;
		SotreUI_N.instance.fFail();
		
	}
	
	
	/// <summary>
	/// Overwrites isInit on every call, so a later failure resets it to false.
	/// </summary>
	public static void fInitSuccess(bool isSuccess)
	{
		if(isSuccess==true)
		{
			isInit =true;
			Debug.Log("ChuShiHuaChengGong");
		}
		else
		{
			isInit =false;
			Debug.Log("ChuShiHuaShibai");
		}
		
	}
	
	/// <summary>
	/// A lost connection is treated as a failed purchase; a restored one changes nothing.
	/// </summary>
	public void netWorkState(bool state)
	{
		if (!state) {
			fFaild();			
		}
	}


}
