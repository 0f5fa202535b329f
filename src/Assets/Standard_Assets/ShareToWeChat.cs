/*
 * Lazily builds one shared instance whose methods pass each WeChat request straight to WXApi; only
 * the install check returns its answer here.
 */
using UnityEngine;

/// <summary>
/// 微信SDK: 登陆和分享,结果由SDK发回SceneMsg(fIsInstallationWx, fGetCode, shareCallBack)
/// </summary>
public class ShareToWeChat {

	private static ShareToWeChat Instance;

	public static ShareToWeChat instance{
		get{
			// Built on first read, so callers need no setup step, and every later read returns
			// that same object.
			if(Instance == null)
			{Instance = new ShareToWeChat();}
			return Instance;
		}
	}

	//注册应用
	public void fCreatToWX(string appId)
	{
		WXApi.registerApp(appId);
	}

	//是否安装了微信
	public bool fIsWeChatInstalled()
	{
		return WXApi.isWXAppInstalled();
	}

	//微信登陆
	public void fSendReqToWeiXin()
	{
		WXApi.sendAuthReq();
	}

	//分享链接, shareType: 0 好友 1 朋友圈
	public void fSendShareUrlReqToWeiXin(string url, string title, string description, int shareType)
	{
		WXApi.sendShareUrl(url, title, description, shareType);
	}
}
