/*
 * Holds game state as a singleton that survives scene loads: per-scene level progress, bonus
 * levels, badges, currency and audio settings. Awake sets the instance; Start spawns the opening
 * animation asynchronously, and its callback starts fLoadResources, which reads saved progress or
 * creates defaults, animates the loading bar and initializes the select screen. Level progress is
 * written as tab-separated lines to PlayerPrefs.log and bonus progress to BonusLevel.log under
 * logPath, while simple values go through PlayerPrefs. Native plugin results arrive as short
 * strings such as "1", "0" or "-1" in the public handler methods.
 */
using UnityEngine;
using System.Collections;
using proto;
using System.Collections.Generic;
using System.IO;
using System;

public class SceneMsg : MonoBehaviour 
{
	public static BonusChapter vBonusChapter;
	
	/// <summary>
	/// Selects the bonus chapter: it is the key into vBonusSceneList and picks the case in
	/// fGetBonusData.
	/// </summary>
	public int vChapterInt = 0;

	public int vLevelIndex = 0;

	public HttpCommand vHttpCommandHander;

	public SelectSceneControl vSelectControl;

	public TextAsset normTxt;

	public State vLastState;

	public int shareType=0;
	public int vLevelID;
	public int vLastLevelID = 0;
	public Scene vScene;
	public bool isStar;

	public List<int> vBarConfig = new List<int>() {1,1,1,1,1,};
	public bool vMusic;
	public bool vSound;
	public int vDiamondNum;
	public int vRocketNum;
	public int vGuideIndex;
	public int vLevelTipIndex;
	public bool vUnLock;

	/// <summary>
	/// One 0/1 flag per badge, saved as the "Bade" int array; a fresh start creates 12 entries and
	/// shareCallBack uses index 11.
	/// </summary>
	public int[] vBadeList;

	/// <summary>
	/// Keyed by (int)vScene. Each list is expected to hold levels in ID order, so level N sits at
	/// index N-1; fUpdateLevelInfo and fIsGetDiamond index it that way.
	/// </summary>
	public Dictionary<int, List<LevelInfo>> vSceneList = new Dictionary<int, List<LevelInfo>> ();

	/// <summary>
	/// Keyed by vChapterInt; entries come from the (id, diamandType) constructor.
	/// </summary>
	public Dictionary<int, List<LevelInfo>> vBonusSceneList = new Dictionary<int, List<LevelInfo>>();

	//Norm
	public Dictionary<string, NormEntity> normList;
	public List<int> vBadgDataList;

	/// <summary>
	/// Set in Awake by the first SceneMsg; any later copy destroys its own GameObject.
	/// </summary>
	public static SceneMsg instance;

	public delegate void FINSTAN (GameObject go);

	public SMSceneManager sceneManager;

	public GameObject vOpenGo;

	public bool isWeChat = false;
	public bool isWeiBo = false;

	public bool isOpenAD = true;
	public bool isLoadingAD = false;
	public bool isFinishAd = false;

	private AsyncOperation asyn;

	public Animator vLoadAni;

	public UISlider vSliLoad;

	public UILabel vTipLbl;

	private string[] vTip;

	public  GameObject vShowPrefab;

	private bool vOnce;

	private List<string> dataLists;

	public bool vSelectOnce;

	public LevelData vLevelData;

	/// <summary>
	/// Editor runs keep save files in the project's data folder; devices use the persistent data
	/// folder.
	/// </summary>
	public string logPath
	{
		get
		{
				if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
				{
					return Application.dataPath;
				}
				else
				{	
					return Application.persistentDataPath;
				}
		}
	}

	public GameObject vLoadAniGo;

	public void fAsyncInstan(string prefabName, Transform parent, Vector3 pos, Vector3 scale)
	{
		StartCoroutine(AsyncInstan(prefabName, parent, pos, scale));
	}

	/// <summary>
	/// The request is yielded, so isDone is true on resume. The object is parented first, so pos
	/// and scale are relative to parent.
	/// </summary>
	IEnumerator AsyncInstan(string prefabName, Transform parent, Vector3 pos, Vector3 scale)
	{
		ResourceRequest rr = Resources.LoadAsync (prefabName);
		yield return rr;
		if(rr.isDone)
		{
			GameObject go = GameObject.Instantiate(rr.asset as GameObject)as GameObject;
			go.transform.parent = parent;
			go.transform.localPosition = pos;
			go.transform.localScale = scale;
		}

	}

	public void fInstan(string prefabName, FINSTAN fInitOK)
	{
		StartCoroutine(Instan(prefabName, fInitOK));
	}

	/// <summary>
	/// Like AsyncInstan, but hands the new, unparented object to the callback, which does the
	/// placing.
	/// </summary>
	IEnumerator Instan(string prefabName, FINSTAN fInitOK)
	{
		ResourceRequest rr = Resources.LoadAsync (prefabName);
		yield return rr;
		if(rr.isDone)
		{
			GameObject go = GameObject.Instantiate(rr.asset as GameObject)as GameObject ;

			fInitOK(go);
		}
	
		
	}

	/// <summary>
	/// Records a finished run of the current level: keeps the best stars and best score, adds one
	/// play, saves, then reports the level score (key "2_5" for scene index 1, level 5) and the
	/// total over all scenes. A level not in the list yet is appended with play count 1 and saved,
	/// with no score report.
	/// </summary>
	public void fUpdateLevelInfo(int starNum,int score)
	{
		if(fCheckContainsLevelID(vLevelID))
		{
			if(vSceneList[((int)vScene )][vLevelID - 1].vStarNum<starNum)
			{
				vSceneList[((int)vScene )][vLevelID - 1].vStarNum = starNum;
			}
			if(vSceneList[((int)vScene )][vLevelID - 1].vScore<score)
			{
				vSceneList[((int)vScene )][vLevelID - 1].vScore = score;
			}
			vSceneList[((int)vScene )][vLevelID - 1].vNum = (vSceneList [((int)vScene )] [vLevelID - 1].vNum +1);
			fSaveFile();
			
			vHttpCommandHander.fSendScore(((int)vScene +1)+"_"+vLevelID,vSceneList[((int)vScene )][vLevelID - 1].vScore);

			vHttpCommandHander.fSendScore("all",fGetTotalScore());
		}
		else
		{
			vSceneList[((int)vScene )].Add( new LevelInfo(vLevelID,starNum,score,1,1,0));
			fSaveFile();
		}

		// Fires only while the play count is below 2, so the event is sent on the first play with
		// value 0.
		if(vSceneList [((int)vScene )] [vLevelID - 1].vNum < 2)
		{
			TalkingData.instance.fOnEvent("场景"+((int)instance.vScene +1)+"关卡"+instance.vLevelID+"重复玩的次数",(vSceneList [((int)vScene )] [vLevelID - 1].vNum - 1)+",次数");
		}
	}

	/// <summary>
	/// Grants 3 diamonds only if no level in the current scene has been shared yet, then counts the
	/// share on the current level; that counter is written by the next fSaveFile.
	/// </summary>
	public void fIsGetDiamond()
	{
		if(!fGetShareNum())
		{
			vDiamondNum +=3;
			PlayerPrefs.SetInt("DiamondNum",vDiamondNum);
		}
		vSceneList[((int)vScene )][vLevelID - 1].vShareNum +=1 ;
	}

	private bool fGetShareNum()
	{
		for (int i = 0; i < vSceneList[((int)vScene )].Count; i++) 
		{
			if(vSceneList[((int)vScene )][i].vShareNum > 0)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Sums replays (plays beyond the first) in the current scene; play counts 1, 3 and 0 give 0 +
	/// 2 + 0 = 2.
	/// </summary>
	private int fGetAllNum()
	{
		int num = 0;
		for(int i=0;i<instance.vSceneList[((int)vScene )].Count;i++)
		{
			if(instance.vSceneList[((int)vScene )][i].vNum != 0)
				num += instance.vSceneList[((int)vScene )][i].vNum - 1;
		}
		return num;
	}

	/// <summary>
	/// Searches by ID rather than by index, since the list can be shorter than vLevelID.
	/// </summary>
	public bool fCheckContainsLevelID(int levelID)
	{
		for (int i=0; i<vSceneList[((int)vScene )].Count; i++)
		{
			if(vSceneList[((int)vScene )][i].ID==levelID)
			{
				return true;
			}
		}
		return false;
	}

	public bool fCheckContainsBonusLevelID(int levelID)
	{
		for (int i=0; i<vBonusSceneList[vChapterInt].Count; i++)
		{
			if(vBonusSceneList[vChapterInt][i].ID==levelID)
			{
				return true;
			}
		}
		return false;
	}

	public void fSaveMusic(bool music)
	{
		vMusic = music;
		PlayerPrefs.SetInt("Music",music ? 1 : 0);
	}

	public void fSaveSound(bool sound)
	{
		vSound = sound;
		PlayerPrefs.SetInt("Sound",sound ? 1 : 0);
	}

	/// <summary>
	/// Missing keys read as 0, so music and sound come back off unless a 1 was stored; the
	/// fresh-start branch of fLoadResources writes 1 for both.
	/// </summary>
	private void fGetPrefs()
	{
		instance.vDiamondNum = PlayerPrefs.GetInt("DiamondNum");
		instance.vRocketNum = PlayerPrefs.GetInt("RocketNum");

		vGuideIndex = PlayerPrefs.GetInt("GuideIndex");

		int music = PlayerPrefs.GetInt("Music");
		vMusic = music == 1 ? true : false ;

		int sound = PlayerPrefs.GetInt("Sound");
		vSound = sound == 1 ? true : false ;

		vBadeList = PlayerPrefsX.GetIntArray("Bade");
	}

	/// <summary>
	/// The native initializations run only on devices, not in the editor; the singleton check
	/// follows them.
	/// </summary>
	void Awake()
	{

		SDKUnityCore.init(string.Empty);

		// Loading-screen hints; Start picks one with Random.Range(0,5), whose upper bound is
		// exclusive, so at least five entries are needed.
		vTip = new string[]{"经典模式:遇到难关怎么办?试试时光机."
			,"经典模式:点击钻石换取时光机"
			,"挑战模式:每个关卡有多种解法!"
			,"挑战模式：先放置推手是个好习惯!"
			,"挑战模式:先放置的角色先发动!"};

		if(!(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor))
		{
			InmobiSDK.instance.fInitialize("YOUR_INMOBI_ACCOUNT_ID");

			LocalPush.instance.fIsCanPush();
			
			TalkingData.instance.fOnStart("YOUR_TALKINGDATA_APP_ID","AppStore");
		}

		if(instance == null)
		{
			instance = this;

			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// fLoadResources reads instance.logPath, so this relies on Awake having made this object the
	/// instance.
	/// </summary>
	void Start()
	{
		vLoadAni.Play("Drag");
		normList = Unit.instance.fReadNorm(normTxt);
		ShareToWeChat.instance.fCreatToWX("YOUR_WECHAT_APP_ID");
		TalkingData.instance.fSetAccount();
		
		ShareToWeChat.instance.fIsWeChatInstalled();
		vTipLbl.text = vTip[UnityEngine.Random.Range(0,5)];

		LocalPush.instance.fCancelLocalPush();

		vLastState = State.Login;
		sceneManager = SMGameEnvironment.Instance.SceneManager;
		
		// We are setting the transition prefab to the standard fade
		sceneManager.TransitionPrefab = "Transitions/SMFadeTransition";

		// Outside the editor, a non-empty stored uId leads to fetching the user's info from the
		// server.
		if(!Application.isEditor)
		{

		vHttpCommandHander.uId = PlayerPrefs.GetString("uId");
		vHttpCommandHander.pass = PlayerPrefs.GetString("pass");
		if(vHttpCommandHander.uId != string.Empty ||(!string.IsNullOrEmpty(vHttpCommandHander.uId)))
		{
			vHttpCommandHander.fGetUserInfo();
		}

		}
		// Loading continues in fInstanOpenAni once the prefab is spawned.
		fInstan("Prefabs/OpenAni",fInstanOpenAni);
		vOnce = true;
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			AndroidBilling.instence.fExit();
		}
	}

	/// <summary>
	/// Parents the opening animation under the select screen, then starts fLoadResources, which
	/// also waits for vOpenGo.
	/// </summary>
	void fInstanOpenAni(GameObject go)
	{
		vOpenGo = go;
		go.transform.parent = vSelectControl.vOpenParent;
		go.transform.localPosition = new Vector3(0,0,0);
		go.transform.localScale = new Vector3(540,540,540);

		StartCoroutine(fLoadResources());
	}

	/// <summary>
	/// Key is the 1-based scene and the level joined by "-": vScene 0, level 3 gives "1-3". A
	/// missing key throws KeyNotFoundException.
	/// </summary>
	public NormEntity fGetNorm()
	{
		return normList[((int)vScene+1)+"-"+vLevelID];
	}

	/// <summary>
	/// Unsubscribes itself, so the token is sent to the server once.
	/// </summary>
	private void OnDeviceTokenReceived (IOSNotificationDeviceToken token)
	{
		Debug.Log ("OnTokenReceived");
		Debug.Log(token.tokenString);
		IOSNotificationController.OnDeviceTokenReceived -= OnDeviceTokenReceived;
		vHttpCommandHander.fSendDeviceToken(token.tokenString);
		
	}

	public void fLoginWX()
	{
		if(Application.loadedLevelName == "CheckLevel")
		{
			CheckLevelUI_N.instance.fSetRefresh(true);
		}
		else
		{
			JalrinoGameController.instance.fSetRefresh(true);
		}

		ShareToWeChat.instance.fSendReqToWeiXin();
		
	}

	/// <summary>
	/// "-1" skips the user-id request and instead clears the refresh state in the CheckLevel scene
	/// or closes the settlement UI elsewhere.
	/// </summary>
	public void fGetCode(string code)
	{
		Debug.Log("Code received");
		if(code != "-1")
		{
			vHttpCommandHander.fGetUserID(code);
		}
		else
		{
			if(Application.loadedLevelName == "CheckLevel")
			{
				CheckLevelUI_N.instance.fSetRefresh(false);
			}
			else
			{
				SettlementUI_N.instance.fCloseUI();
			}
		}
	}

	public void fIsInstallationWx(string result)
	{
		if(result == "1")
		{
			isWeChat = true;
		}
		else
		{
			isWeChat = false;	
		}
	}

	/// <summary>
	/// "1" sets isLoadingAD only while isOpenAD is on, and "0" sets isFinishAd; neither flag is
	/// cleared here.
	/// </summary>
	public void fLoadingAD(string result)
	{
		if(result == "1" && isOpenAD)
		{
			isLoadingAD = true;
		}
		if(result == "0")
		{
			isFinishAd = true;
		}
	}

	/// <summary>
	/// Only a "1" result counts. With shareType 0, the first share sets badge 12 (index 11), then
	/// the diamond grant runs and two events are logged; any other shareType logs one event.
	/// </summary>
	public void shareCallBack(string result)
	{
		if(result == "1")
		{
			if(shareType == 0)
			{
				if(vBadeList[11] == 0)
				{
					vBadeList[11] = 1;
					PlayerPrefs.SetInt("Badge-12",1);
					SettlementUI_N.instance.fActiveWeixin();
				}
				fIsGetDiamond();
				TalkingData.instance.fOnEvent("场景"+((int)instance.vScene +1)+"关卡"+instance.vLevelID+"反馈页面分享","1,次数");
				TalkingData.instance.fOnEvent("哪一个关卡点击分享","Scene"+((int)instance.vScene +1)+"Level"+instance.vLevelID+",点击分享的关卡");
			}
			else
			{
				TalkingData.instance.fOnEvent("场景"+((int)instance.vScene +1)+"关卡"+instance.vLevelID+"报告页面分享","1,次数");
			}
		}
	}

	void onFinish()
	{
		SettlementUI_N.instance.fComplete();
	}

	public void fLoadScene(string sceneName)
	{
		StartCoroutine(LoadScene(sceneName));
	}

	/// <summary>
	/// With activation held back, progress stops at 0.9 once loading is done; the first loop waits
	/// for that point, then activation is allowed and the second loop waits for isDone.
	/// </summary>
	IEnumerator LoadScene(string sceneName)
	{
		asyn = Application.LoadLevelAsync (sceneName);
		asyn.allowSceneActivation = false;
		
		while(asyn.progress<0.9f)
		{
			yield return null;
		}
		asyn.allowSceneActivation = true;
		
		while(!asyn.isDone)
		{
			yield return null;
		}
		
	}

	/// <summary>
	/// Whether PlayerPrefs.log exists decides between restoring saved data and a fresh start that
	/// clears PlayerPrefs, sets defaults, creates scene 0 with level 1, writes the file and stores
	/// a 12-slot badge array.
	/// </summary>
	IEnumerator fLoadResources()
	{
		//初始化配置信息
		if(File.Exists(instance.logPath+"/PlayerPrefs.log"))
		{
			FileSave.instance.ReadFile();
			fGetPrefs();
		}
		else
		{
			PlayerPrefs.DeleteAll();
			vMusic = true;
			vSound = true;
			vGuideIndex = 0;
			vLevelTipIndex = 0;
			vDiamondNum = 0;
			vRocketNum = 0;

			fSaveSound(true);
			fSaveMusic(true);

			vSceneList.Add(0,new List<LevelInfo>(){new LevelInfo(1,0,0,0,0,0)});
			fSaveFile();

			vBadeList = new int[12];
			PlayerPrefsX.SetIntArray("Bade",vBadeList);
		}

		if(File.Exists(instance.logPath+"/BonusLevel.log"))
		{
			FileSave.instance.ReadBonusFile();
		}
		else
		{
			vBonusSceneList.Add(0,new List<LevelInfo>(){new LevelInfo(1,0)});
		}

		vSliLoad.value = 0.2f;

		yield return new WaitForSeconds(1);

		// Adds 0.1 every 0.02 s from 0.2; the slider clamps its value to 1, which ends the loop
		// after about eight steps.
		while(vSliLoad.value !=1)
		{
			vSliLoad.value += 0.1f;
			yield return new WaitForSeconds(0.02f);
		}

		// The opening animation may still be loading, so the select screen waits for it.
		while(vOpenGo == null)
		{
			yield return new WaitForSeconds(0.01f);
		}

		vSelectControl.isCheckStar = false;
		vLoadAni.Play("Idel3");
		SoundControl.instance.fPlaySound("chili jump");

		yield return new WaitForSeconds(1.2f);
		vSelectControl.vTipPanel.SetActive(false);
		vSelectControl.fInit();
	}

	public void fTxtFinish(GameObject go)
	{
		go.SetActive(false);
	}

	/// <summary>
	/// On losing focus, logs the last played level once, resets it to 0 and schedules a local push;
	/// regaining focus cancels the push.
	/// </summary>
	void OnApplicationFocus( bool isFocus)
	{
		if(!isFocus)
		{
			if(vLastLevelID !=0)
			{
				TalkingData.instance.fOnEvent("玩几关后退出",vLastLevelID.ToString()+",退出");
				instance.vLastLevelID = 0;
			}

			LocalPush.instance.fLocalPushWithMessage("《最强大脑》Dr.魏推荐的游戏！|玩空间游侠，让脑力觉醒！|不一样的几何题，挑战你的空间思维极限！|让《最强大脑》Dr.魏都紧张的游戏！",1,20);
		}
		else
		{
			LocalPush.instance.fCancelLocalPush();
		}
	}

	//保存文件
	public void fSaveFile()
	{
		StreamWriter sr ;
		FileInfo fileInfo = new FileInfo(logPath+"/PlayerPrefs.log");

		if(!fileInfo.Exists)
		{
			sr = fileInfo.CreateText();//创建文件
		}
		else
		{
			sr = fileInfo.CreateText();//创建文件
		}

		foreach (int key in instance.vSceneList.Keys)
		{
			for (int i =0; i < instance.vSceneList[key].Count; i++)
			{
				sr.Write(key+"\t"+instance.vSceneList[key][i].ID + "\t" +instance.vSceneList[key][i].vStarNum + "\t" +instance.vSceneList[key][i].vScore+ "\t" +0+ "\t" +instance.vSceneList[key][i].vPassNum + "\t" + instance.vSceneList[key][i].vShareNum + "\r\n"  );
			}
		}
		
		sr.Close();
		
		sr.Dispose();
	}

	/// <summary>
	/// Rewrites the bonus file with one tab-separated line per level: chapter key, ID and diamond
	/// type.
	/// </summary>
	public void fSaveBonusFile()
	{
		StreamWriter sr ;
		FileInfo fileInfo = new FileInfo(logPath+"/BonusLevel.log");

		if(!fileInfo.Exists)
		{
			sr = fileInfo.CreateText();//创建文件
		}
		else
		{
			sr = fileInfo.CreateText();//创建文件
		}
		
		foreach (int key in instance.vBonusSceneList.Keys)
		{
			for (int i =0; i < instance.vBonusSceneList[key].Count; i++)
			{
				sr.Write(key+"\t"+instance.vBonusSceneList[key][i].ID + "\t" +instance.vBonusSceneList[key][i].vDiamandType +  "\r\n");
			}
		}
		
		sr.Close();
		
		sr.Dispose();
	}

	//获取当前场景关卡总星数
	public int fGetLevelStarTotal()
	{
		int tot = 0;
		for (int i=0; i<vSceneList[((int)vScene )].Count; i++) 
		{
			tot += vSceneList[((int)vScene )][i].vStarNum;
		}
		return tot;
	}

	/// <summary>
	/// Star total for one scene key; a scene not in the list yet gives 0.
	/// </summary>
	public int fGetLevelNum(int key)
	{
		int tot = 0;
		if(vSceneList.ContainsKey(key))
		{
			for (int i=0; i<vSceneList[key].Count; i++) 
			{
				if(vSceneList[key][i].vStarNum != 0)
				{
					tot += vSceneList[key][i].vStarNum;
				}
			}
		}
		return tot;
	}
	
	public int fGetAllStarNum()
	{
		int tot = 0;
		foreach (int key in vSceneList.Keys)
		{
			for (int i=0; i<vSceneList[key].Count; i++) 
			{
				tot += vSceneList[key][i].vStarNum;
			}
		}
		return tot;
	}
	
	/// <summary>
	/// Counts bonus levels with a non-zero diamond type across all chapters.
	/// </summary>
	public int fGetBonusLevelNum()
	{
		int tot = 0;
		foreach (int key in vBonusSceneList.Keys)
		{
			for(int i = 0; i < vBonusSceneList[key].Count; i++)
			{
				if(vBonusSceneList[key][i].vDiamandType != 0)
				{
					tot +=1;
				}
			}
		}
	
		return tot;
	}

	public int fGetTotalScore()
	{
		int tot = 0;
		foreach (int key in vSceneList.Keys)
		{
			for (int i=0; i<vSceneList[key].Count; i++) 
			{
				if(vSceneList[key][i].vScore != 0)
					tot += vSceneList[key][i].vScore;
			}
		}
		return tot;
	}

	/// <summary>
	/// Score total for one scene key; a missing key gives 0.
	/// </summary>
	public int fGetTotalScore(int key)
	{
		int tot = 0;
		if(vSceneList.ContainsKey(key))
		{
			for (int i = 0; i < vSceneList[key].Count; i++)
			{
				if(vSceneList[key][i].vScore != 0)
				{
					tot += vSceneList[key][i].vScore;
				}
			}
		}
		return tot;
	}

	//获取Bonus信息
	public void fGetBonusData()
	{
		vLevelData = new LevelData();
		if(vChapterInt == 0)
		{
			vLevelData.vPassReward = 5;
			vLevelData.vSitePrompt = 12;
			vLevelData.vPassPrompt = 20;
		}
		else if(vChapterInt == 1)
		{
			vLevelData.vPassReward = 5;
			vLevelData.vSitePrompt = 12;
			vLevelData.vPassPrompt = 20;
		}
		else if(vChapterInt == 2)
		{
			vLevelData.vPassReward = 8;
			vLevelData.vSitePrompt = 16;
			vLevelData.vPassPrompt = 25;
		}
		else if(vChapterInt == 3)
		{
			vLevelData.vPassReward = 12;
			vLevelData.vSitePrompt = 20;
			vLevelData.vPassPrompt = 32;
		}
		else if(vChapterInt == 4)
		{
			vLevelData.vPassReward = 16;
			vLevelData.vSitePrompt = 24;
			vLevelData.vPassPrompt = 40;
		}
	}

	/// <summary>
	/// Unlocks scenes 1, 2 and 3 at 15, 32 and 50 total stars, adding each with level 1. The checks
	/// run in order, so crossing several thresholds at once adds all of them and the label shows
	/// the highest. Nothing is saved here.
	/// </summary>
	public bool fGetTips(UILabel tip)
	{
		bool hasTip = false;
		
		if(fGetAllStarNum() >= 15 && !vSceneList.ContainsKey(1)	)
		{
			tip.text = "15";
			hasTip = true;
			vSceneList.Add(1,new List<LevelInfo>(){new LevelInfo(1,0,0,0,0,0)});
		}
		if(fGetAllStarNum() >= 32 && !vSceneList.ContainsKey(2)	)
		{
			tip.text = "32";
			hasTip = true;
			vSceneList.Add(2,new List<LevelInfo>(){new LevelInfo(1,0,0,0,0,0)});
		}
		if(fGetAllStarNum() >=50 && !vSceneList.ContainsKey(3)	)
		{
			tip.text = "50";
			hasTip = true;
			vSceneList.Add(3,new List<LevelInfo>(){new LevelInfo(1,0,0,0,0,0)});
		}
		
		return hasTip;
	}
}

/// <summary>
/// Fields that a constructor leaves out stay 0; the two-argument form is used for bonus levels.
/// </summary>
public class LevelInfo
{
	public int ID;
	public int vStarNum;
	public int vScore;
	public int vNum;

	public int vDiamandType;

	public int vPassNum;
	public int vShareNum;
	
	public LevelInfo(int id,int vStarNum,int score,int num)
	{
		this.ID = id;
		this.vStarNum = vStarNum;
		this.vScore = score;
		this.vNum = num;
	}
	
	public LevelInfo(int id,int diamandType)
	{
		this.ID = id;
		this.vDiamandType = diamandType;
	}

	public LevelInfo(int id,int vStarNum,int score,int num,int passNum,int shareNum)
	{
		this.ID = id;
		this.vStarNum = vStarNum;
		this.vScore = score;
		this.vNum = num;
		this.vPassNum = passNum;
		this.vShareNum = shareNum;
	}
}

/// <summary>
/// Filled by fGetBonusData for the current bonus chapter.
/// </summary>
public class LevelData
{
	public int vPassReward;
	public int vSitePrompt;
	public int vPassPrompt;
	
}
