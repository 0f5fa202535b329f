/*
 * Runs the in-game pause panel. Start loads the scene's background, scales the panel to the
 * screen's aspect ratio and hides it; fOpenUI shows it, sets the level number sprite, pauses the
 * game controller and freezes time. Replay, home and continue each act once per opening through
 * isClick and undo the pause. Each also creates an interstitial ad if an ad was shown on opening.
 * The sound and music buttons flip mute and save the choice through SceneMsg.
 */
using UnityEngine;

/// <summary>
/// 暂停界面脚本
/// </summary>
public class PauseGameUI_N : MonoBehaviour {
	
	public static PauseGameUI_N instance;

	public UIButton vReplayBtn;					//重开按钮
	
	public UIButton vHomeBtn;					//返回按钮
	
	public UIButton vContinueBtn;				//继续游戏
	
	public UIButton vSoundBtn;				 	//声音按钮
	
	public UIButton vMusicBtn;					//音乐按钮

    public UISprite vSprNum;                    //关卡数量

	/// <summary>
	/// True when an ad was shown on opening; the next close through replay, home or continue then
	/// calls fCreatInterstitial and clears it.
	/// </summary>
	private bool isClear;

	/// <summary>
	/// Set on opening and cleared by the first of replay, home or continue, so double taps do
	/// nothing.
	/// </summary>
	private bool isClick;

    //初始化
    void Awake()
    {
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(this);
		}
    }

    //按钮初始化
    void Start()
    {
		SceneMsg.instance.fAsyncInstan ("Prefabs/UI/SceneBg" + (int)SceneMsg.instance.vScene , vHomeBtn.transform.parent, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f));

		// Ratio of the screen's aspect to 16:9: 1920 by 1080 gives 1, 2340 by 1080 gives about
		// 1.22, widening the panel to match.
		float scale        	= Screen.width * 1.0f / Screen.height / 1.7777778f;
		
		transform.localScale 	= new Vector3(scale, scale, 1);
		
		// The panel starts hidden; OnEnable refreshes the button sprites each time fOpenUI shows
		// it.
		gameObject.SetActive (false);
    }

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		if(SceneMsg.instance.vSound)
		{
			vSoundBtn.normalSprite          = "voice";
		}
		else
		{
			vSoundBtn.normalSprite          = "voice_close";
		}
	
		if(SceneMsg.instance.vMusic)
		{
			vMusicBtn.normalSprite          = "music";
		}
		else
		{
			vMusicBtn.normalSprite          = "music_close";
		}
	}

	/// <summary>
	/// 游戏暂停
    /// 显示关卡数量，设置暂停状态，打开物体
	/// </summary>
	public void fOpenUI()
	{
        isClick = true;

		vSprNum.spriteName								= SceneMsg.instance.vLevelID + "";
		
		gameObject.SetActive(true);
		
		JalrinoGameController.instance.vPause 	     		= true;
		
		// A time scale of 0 freezes time-based updates; replay and home set it back to 1 directly.
		Time.timeScale 					         		= 0;
		
		if(SceneMsg.instance.isLoadingAD)
		{
			InmobiSDK.instance.fShowAd();
			
			SceneMsg.instance.isLoadingAD				= false;
			
			isClear										= true;
		}
	}

    /// <summary>
    /// 点击重开按钮
    /// 统计数据，关闭gameObject，星星清零，恢复所有星星，加载刷新地图
    /// </summary>
    public void fClickReplay()
    {
		if(isClick)
		{
			TalkingData.instance.fOnFaildWithCause("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "所用时间" , "重新开始");
			
			gameObject.SetActive(false);
			
			// Time and the pause flag are restored before the map is reset and the stars are set
			// up again.
			Time.timeScale 							    = 1;
			
			JalrinoGameController.instance.vPause 		    = false;
			
			if(JalrinoGameController.instance.isMove)
			{
				JalrinoGameController.instance.isMove 	    = false;
			}

			if(MapControl.instance.ShowMap.GetComponent<iTween>())
			{
				// iTween.Stop with no arguments stops every running iTween, not only the one on
				// the map.
				iTween.Stop(); 
			}
			
			SceneMsg.instance.isStar 				    = false;
		
			MapControl.instance.ShowMap.transform.localPosition = new Vector3(0 , 0, 0);
			
			SoundControl.instance.fPlaySound ("key");
			
			JalrinoGameController.instance.isClick 		    = false;
			
			JalrinoGameController.instance.fUnLoad();

			JalrinoGameController.instance.fStarInit();

			if(isClear)
			{
				InmobiSDK.instance.fCreatInterstitial();
				
				isClear								    = false;
			}

			isClick                                     = false;
				
		}
    }

    /// <summary>
    /// 点击返回按钮
    /// 统计数据 （场景、关卡、时间），隐藏飘字，返回关卡选择，关闭gameObject
    /// </summary>
    public void fClickHome()
    {
		if(isClick)
		{
			TalkingData.instance.fOnFaildWithCause("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "所用时间" , "退出");
			
			if(isClear)
			{
				InmobiSDK.instance.fCreatInterstitial();
				
				isClear								  = false;
			}
			
			Time.timeScale               			  = 1;
			
			JalrinoGameController.instance.vPause            = false;
		
			JalrinoGameController.instance.isClick           = false;
		
			Color color                             = HUDFloatText.instance.vText.color;
		
			HUDFloatText.instance.vText.color            = new Color(color.r , color.g , color.b , 0);
			
			SoundControl.instance.fPlaySound ("key");
			
			JalrinoGameController.instance.fBackLevel();	
			    
	        gameObject.SetActive(false);			      			      

			isClick                                     = false;
		}
    }

    /// <summary>
    /// 点击继续
    /// 关闭UI物体，恢复游戏计时
    /// </summary>
    public void fClickContinue()
    {
		if(isClick)
		{
			if(isClear)
			{
				InmobiSDK.instance.fCreatInterstitial();
				
				isClear								  = false;
			}

            gameObject.SetActive(false);

			SoundControl.instance.fPlaySound ("key");

            JalrinoGameController.instance.isClick			= false;

            JalrinoGameController.instance.fTimeStar();

			isClick                                     = false;
		}
    }

    /// <summary>
    /// 声音开关
    /// 点击时直接播放“key”音效，根据音效按钮状态改变图片状态，改变音效开关、值同时保存,（声音只用这个一种按钮）
    /// </summary>
    public void fClickSound()
    {
		SoundControl.instance.fPlaySound ("key");
		
		// The button's current sprite holds the on or off state, so its name decides which way the
		// toggle goes.
		if(vSoundBtn.normalSprite == "voice")
		{
			SoundControl.instance.vSoundSource.mute                = true;
		
			vSoundBtn.normalSprite                        = "voice_close";
			
			SceneMsg.instance.fSaveSound(false);
		}
		else
		{
			SoundControl.instance.vSoundSource.mute                = false;
	
			vSoundBtn.normalSprite                        = "voice";  
        		
			SceneMsg.instance.fSaveSound(true);
		}
    }

    /// <summary>
    /// 音乐开关
    /// 点击时直接播放“key”音效，根据音乐按钮状态改变图片状态、改变音乐开关、值同时保存
    /// </summary>
    public void fClickMusic()
    {
		SoundControl.instance.fPlaySound ("key");
		
		if(vMusicBtn.normalSprite == "music")
		{
			SoundControl.instance.vAudioSource.mute				   = true;
		
			vMusicBtn.normalSprite						  = "music_close";
			
			SceneMsg.instance.fSaveMusic(false);
		}
        else
		{
			SoundControl.instance.vAudioSource.mute 				  = false;
		
			vMusicBtn.normalSprite						   = "music";
			
			SceneMsg.instance.fSaveMusic(true);
		}
    }
}
