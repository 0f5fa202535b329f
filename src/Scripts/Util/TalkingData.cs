using UnityEngine;
using System.Runtime.InteropServices;

public class TalkingData
{

    
    static TalkingData Instance;

    public static TalkingData instance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new TalkingData();
            }
            return Instance;
        }
    }




    [DllImport("__Internal")]
    private static extern void cOnStart(string appId,string channeId);

    [DllImport("__Internal")]
    private static extern void cOnBegin(string missionId);


    [DllImport("__Internal")]
    private static extern void cOnCompleted(string missionId);

    [DllImport("__Internal")]
    private static extern void cOnFaildWithCause(string missionId, string cause);

    [DllImport("__Internal")]
    private static extern void cOnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType);

    [DllImport("__Internal")]
    private static extern void cOnChargeSuccess(string orderId);

    [DllImport("__Internal")]
    private static extern void cOnReward(double virtualCurrencyAmount, string reason);

    [DllImport("__Internal")]
    private static extern void cOnPurchase(string item, int number, double price);

    [DllImport("__Internal")]
    private static extern void cOnUse(string item, int number);

    [DllImport("__Internal")]
    private static extern void cOnEvent(string eventId, string events);

    [DllImport("__Internal")]
    private static extern void cSetLatitude(double latitude, double longitude);

    [DllImport("__Internal")]
    private static extern void cSetAccount();

    [DllImport("__Internal")]
    private static extern void cSetAccountName(string accountName);

    [DllImport("__Internal")]
    private static extern void cSetAccountType(string accountType);

    [DllImport("__Internal")]
    private static extern void cSetLevel(int level);

    [DllImport("__Internal")]
    private static extern void cSetGender(string gender);

    [DllImport("__Internal")]
    private static extern void cSetAge(int age);

    [DllImport("__Internal")]
    private static extern void cSetGameserver(string gameServer);


    public void fOnStart(string appId,string channeId)
    {
#if UNITY_EDITOR
        Debug.Log("TalkingData appId:" + appId + "____channeId:" + channeId);
#elif UNITY_IOS
        cOnStart(appId,channeId);
#endif
    }


    public void fOnBegin(string missionId)
    {
#if UNITY_EDITOR
        Debug.Log("TalkingData missionId:" + missionId);
#elif UNITY_IOS
        cOnBegin(missionId);
#endif
    }


    public void fOnCompleted(string missionId)
    {
#if UNITY_EDITOR
        Debug.Log("TalkingData missionId:" + missionId);
#elif UNITY_IOS
        cOnCompleted(missionId);
#endif
    }


    public void fOnFaildWithCause(string missionId, string cause)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cOnFaildWithCause(missionId, cause);
#endif
    }

    public void fOnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cOnChargeRequest(orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
#endif
    }


    public void fOnChargeSuccess(string orderId)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cOnChargeSuccess(orderId);
#endif
    }

    public void fOnReward(double virtualCurrencyAmount, string reason)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cOnReward(virtualCurrencyAmount, reason);
#endif
    }

    public void fOnPurchase(string item, int number, double price)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cOnPurchase(item, number, price);
#endif
    }


    public void fOnUse(string item, int number)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cOnUse(item, number);
#endif
    }




    public void fOnEvent(string eventId, string events)
    {
#if UNITY_EDITOR
        Debug.Log("TalkingData eventId:" + eventId + "____events:" + events);
#elif UNITY_IOS
        cOnEvent(eventId, events);
#endif
    }







    public void fSetLatitude(double latitude, double longitude)
    {

#if UNITY_EDITOR
#elif UNITY_IOS
        cSetLatitude(latitude, longitude);
#endif
    }



    public void fSetAccount()
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cSetAccount();
#endif
    }

    public void fSetAccountName(string accountName)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cSetAccountName(accountName);
#endif
    }


    public void fSetAccountType(string accountType)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cSetAccountType(accountType);
#endif
    }

    public void fSetLevel(int level)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cSetLevel(level);
#endif
    }

    public void fSetGender(string gender)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cSetGender(gender);
#endif
    }

    public void fSetAge(int age)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cSetAge(age);
#endif
    }

    public void fSetGameserver(string gameServer)
    {
#if UNITY_EDITOR
#elif UNITY_IOS
        cSetGameserver(gameServer);
#endif
    }


}
