/*
 * Declares native functions, linked into the player under the __Internal name, for initializing,
 * creating, showing and stopping interstitial ads. A lazily created single instance exposes public
 * methods that mirror them.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class InmobiSDK {
	
	
	[DllImport("__Internal")]
	private static extern void cInitialize(string appId);
	
	[DllImport("__Internal")]
	private static extern void cCreatInterstitial();
	
	[DllImport("__Internal")]
	private static extern void cShowAd();
	
	[DllImport("__Internal")]
	private static extern void cStoping();
	
	
	private static InmobiSDK Instance;
	
	public static InmobiSDK instance{
		get{
			if(Instance == null)
			{
				if(Application.platform == RuntimePlatform.Android)
				{}
				
				Instance = new InmobiSDK();}
			return Instance;
			
		}
	}
	
	public void fInitialize(string appId)
	{
	}
	
	public void fCreatInterstitial()
	{
	}
	
	public void fShowAd()
	{
	}
	
	public void fStopLoading()
	{
	}
	
	
}
