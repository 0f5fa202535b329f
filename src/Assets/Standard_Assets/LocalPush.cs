/*
 * Declares natively linked functions for checking push permission, scheduling a local notification
 * with a message, way and hour, and cancelling it. They sit behind a lazily created single
 * instance with matching methods.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class LocalPush {

	[DllImport("__Internal")]
	private static extern void cIsCanPush();
	
	[DllImport("__Internal")]
	private static extern void cLocalPushWithMessage(string message,int way,int hour);
	
	[DllImport("__Internal")]
	private static extern void cCancelLocalPush();


	private static LocalPush Instance;
	
	public static LocalPush instance{
		get{
			if(Instance == null)
			{Instance = new LocalPush();}
			return Instance;
			
		}
	}
	
	
	public void fIsCanPush()
	{
	}
	
	public void fLocalPushWithMessage(string message,int way,int hour)
	{
	}
	
	public void fCancelLocalPush()
	{
	}
	
	
	
	
}
