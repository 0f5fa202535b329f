/*
 * Starts a purchase through the payment SDK for a product id. fPay stores the id in the static
 * _productId, hides the store's waiting panel through SotreUI_N.fFail and clears
 * InAppBilling.isPaying. fPaying then maps the id to a display name and amount and passes them to
 * fPayXM, which packs the order fields into a dictionary, encodes it with MiniJSON and calls
 * SDKUnityCore.pay. The SDK is called only on Android; on other platforms fPay still resets the
 * store panel but sends no order. fPay1 repeats the request for the last stored id.
 */
using UnityEngine;
using System.Collections.Generic;
using com.pelvatro.billing;
using System;

public class AndroidBilling
{
    /// <summary>
    /// Display name and amount of the last chapter-unlock product; the diamond cases in fPaying
    /// leave them at their previous values.
    /// </summary>
    public static string productsName = string.Empty;
    public static string price = string.Empty;
    public static bool isPaying;
    public static string orderId = string.Empty;
    public static string _productId = string.Empty;
    public static string show = string.Empty;

    public static AndroidBilling _Instence;
    /// <summary>
    /// Lazily creates the single instance. On Android every get also re-reads
    /// UnityPlayer.currentActivity into javaCla and javaObj, so those statics hold the activity
    /// from the most recent access.
    /// </summary>
    public static AndroidBilling instence
    {
        get
        {
            if (_Instence == null)
            {
                _Instence = new AndroidBilling();
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                javaCla = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                javaObj = javaCla.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _Instence;
        }

    }

    private static AndroidJavaClass javaCla;
    private static AndroidJavaObject javaObj;

    private static Dictionary<string, int> lb;

    public void fLoginXM()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
        }
    }

    public void fPay(string productId)
    {
        Debug.Log("-----------------> 123");
        _productId = productId;
        SotreUI_N.instance.fFail();
        InAppBilling.isPaying = false;
        fPaying();
    }
    public void fPay1()
    {

        fPaying();

    }
    public void fPaying()
    {
        // An id that matches no case sends nothing and raises no error. The store panel stays
        // hidden because fPay has already closed it.
        switch (_productId)
        {
            case "com.teldelia.malaxing0":
                productsName = "梦想";
                price = "1";
                fPayXM(SceneMsg.instance.vHttpCommandHander.userId, "梦想", "1");
                break;
            case "com.teldelia.miaoxing0":
                productsName = "迷航";
                price = "3";
                fPayXM(SceneMsg.instance.vHttpCommandHander.userId, "迷航", "3");
                break;
            case "com.teldelia.wangxing0":
                productsName = "飞跃";
                price = "3";
                fPayXM(SceneMsg.instance.vHttpCommandHander.userId, "飞跃", "3");
                break;
            case "com.teldelia.bujixing0":
                productsName = "挑战";
                price = "3";
                fPayXM(SceneMsg.instance.vHttpCommandHander.userId, "挑战", "3");
                break;
            case "com.teldelia.quanbujiesuoguanqia":
                productsName = "全解锁";
                price = "8";
                fPayXM(SceneMsg.instance.vHttpCommandHander.userId, "全解锁", "8");
                break;
            case "com.teldelia.shengyuguanqia":
                productsName = "解锁剩余关卡";
                price = "6";
                fPayXM(SceneMsg.instance.vHttpCommandHander.userId, "解锁剩余关卡", "6");
                break;
            // Diamond packs pass their name and amount straight to fPayXM without touching
            // productsName or price.
            case "com.teldelia.zuanshi200":
                fPayXM(SceneMsg.instance.vHttpCommandHander.userId, "40颗钻石", "1");
                break;
            case "com.teldelia.zuanshi620":
                fPayXM(SceneMsg.instance.vHttpCommandHander.userId, "138颗钻石", "3");
                break;
            case "com.teldelia.zuanshi1250":
                fPayXM(SceneMsg.instance.vHttpCommandHander.userId, "298颗钻石", "6");
                break;
            case "com.teldelia.zuanshi448":
                fPayXM(SceneMsg.instance.vHttpCommandHander.userId, "608颗钻石", "12");
                break;
        }
    }


    private void fPayXM(string userId, string productName, string price)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string appName = "空间游侠";
            // The CP order id is the current Unix time in whole seconds, so two orders started
            // within the same second share an id.
            string cpOrderId = GetTimeStamp();
            string notifyUrl = "";
            Dictionary<string, string> tParams = new Dictionary<string, string>();
            tParams.Add(SDKUnityProtocolKeys.CP_ORDER_ID, cpOrderId);
            tParams.Add(SDKUnityProtocolKeys.APP_NAME, appName);
            tParams.Add(SDKUnityProtocolKeys.PRODUCT_NAME, productName);
            tParams.Add(SDKUnityProtocolKeys.AMOUNT, price);
            tParams.Add(SDKUnityProtocolKeys.NOTIFY_URL, notifyUrl);
            tParams.Add(SDKUnityProtocolKeys.PAY_CODE, "");

            // The amount travels as a string, for example "6", exactly as chosen in fPaying.
            string tPayParams = MiniJSON.jsonEncode(tParams);
            SDKUnityCore.pay(tPayParams);
        }
    }

    /// <summary>  
    /// 获取时间戳  
    /// </summary>  
    /// <returns></returns>  
    public static string GetTimeStamp()
    {
        // Seconds since the Unix epoch in UTC. Convert.ToInt64 rounds the fractional part to the
        // nearest whole second, so 1.6 seconds becomes "2".
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }




    private void getServerData()
    {
        SceneMsg.instance.vHttpCommandHander.fGetUserAuxinfo();
    }


    /// <summary>
    /// 退出游戏
    /// </summary>
    public void fExit()
    {
        // Hands shutdown to the SDK; no local state is reset first.
        SDKUnityCore.exitSDK();
    }

    public void fLoginState()
    {
    }
}
