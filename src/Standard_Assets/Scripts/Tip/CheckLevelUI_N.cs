/*
 * Drives the level-select screen for four scenes, each a row of level items. Start wires the click
 * handlers, scrolls the panel to the current scene and marks levels open or locked from SceneMsg's
 * saved level lists. It then plays any pending unlock and starts the first-run guide. Level clicks
 * pass the isClick, isGo and isHelp guards before fGoLevel stores the level ID in SceneMsg and
 * loads the main scene. fMycj hands control to ReportUI_N by hiding the 2D camera, which
 * ReportUI_N turns back on when its panel closes in the CheckLevel scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 关卡选中界面脚本
/// </summary>
public class CheckLevelUI_N : MonoBehaviour
{
	
	/// <summary>
	/// Shared reference that ReportUI_N uses to reach this screen's 2D camera.
	/// </summary>
	public static CheckLevelUI_N instance;

    public GameObject v2DUICamera;
	
	public bool isAtcive;
	
	public GameObject vTipShowGo;			    //奖励激活的点
	public TweenColor vTweenTxt;			    //渐变颜色

    public Transform vWhite;                    //滑动白块

	public UIButton vBackSceneBtn;				//返回场景按钮
	
	public UIPanel vItemPanel;				//四个面板
	
	private string[] vNormalSprName;				//正常的关卡图片
	
	private string[] vDisabledSprName;				//不可选择的图片
	
	public List<LevelEntity_N> vChinaItemList;			//中国关卡的实体list
	
	public List<LevelEntity_N> vThinItemList;			//泰国关卡的实体list
	
	public List<LevelEntity_N> vMexicoItemList;			//墨西哥关卡的实体list
	
	public List<LevelEntity_N> vIndItemList;			//印度关卡的实体list
	
	private int vUnLockIndex;					//解锁下标
	
	public GameObject vTipGo;					//操作提示的
	
	/// <summary>
	/// Gate for the four level click handlers: cleared when the first badge slot is zero and by
	/// fBackScene, set by fGetNewPlayer otherwise and by fInitLevelTip.
	/// </summary>
	public bool isClick;							//是否可以点击,登陆没有引导
	
	public int vSenceID;					//场景的ID
	
	public bool IsTure;					//是否可以点击
	
	public GameObject vFailPanel;				//玩家断网回来
    
    public GameObject vRefreshPanel;

    /// <summary>
    /// While true, fGoLevel and fMycj return without doing anything; set by fInitLevelTip and
    /// fHelp.
    /// </summary>
    public bool isHelp;//是否在帮助状态

    public UICrossing vCrossing;

    /// <summary>
    /// Sum of stars over every unlocked level of all four scenes, rebuilt from zero by
    /// fSetItemList.
    /// </summary>
    public int starNum;

    private bool vIsTrue;
	
	/// <summary>
	/// Set once a level load has been requested, so further taps during the load are ignored.
	/// </summary>
	private bool isGo;

	/// <summary>
	/// 执行awake方法
	/// </summary>
	void Awake()
	{
		// The first instance wins; Destroy(this) removes only a duplicate component and leaves its
		// GameObject in place.
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(this);
		}
	}
	
	/// <summary>
	/// 初始化关卡界面
	/// </summary>
	void Start()
	{
		// PlayerPrefs.GetInt returns 0 when the key was never saved, and a 0 here is what lets
		// fInitLevelTip show the first tip.
		SceneMsg.instance.vLevelTipIndex = PlayerPrefs.GetInt("LevelTipIndex");

		vIsTrue = true;

		// The loop bound is the China list's count, so the other three lists need at least as many
		// entries.
		for(int i = 0,imax = vChinaItemList.Count;i<imax;i++)				//给关卡里面物体添加点击响应
		{
			UIEventListener.Get(vChinaItemList[i].vBoxCollider).onClick    	+= fClickChinaLevel;
			UIEventListener.Get(vThinItemList[i].vBoxCollider).onClick    	+= fClickThinLevel;
			UIEventListener.Get(vMexicoItemList[i].vBoxCollider).onClick    += fClickMexicoLevel;
			UIEventListener.Get(vIndItemList[i].vBoxCollider).onClick    	+= fClickIndLevel;
		}

		vSenceID						= (int)SceneMsg.instance.vScene;												//获取到场景的ID

		// Each scene is one page of the panel; for scene ID 2 the panel moves to x = -3836 and the
		// clip offset to 3840, which scrolls that page into view.
		vItemPanel.transform.localPosition 	    = new Vector3(- vSenceID * 1918 ,0 , 0);        						//设置背景板的位置
		vItemPanel.clipOffset 				    = new Vector2(vSenceID * 1920 , 0);

		// Indexed by scene ID 0 to 3 in fInitItemList, so the order must stay China, Thailand,
		// Mexico, India, as passed there.
		vNormalSprName 					= new string[]{"china_level_normal",
                                                       "thai_level_normal",
                                                       "mexcio_level_normal",
                                                       "india_level_normal"};			//每个场景对应的图片

		vDisabledSprName 				= new string[]{"china_level_disabled",
													   "thai_level_disabled",
													   "mexcio_level_disabled",
													   "india_level_disabled"};
		
		// Must come after both sprite name arrays are filled, because fInitItemList reads them by
		// scene ID.
		fSetLock();								//设置解锁的项

		SceneMsg.instance.fAsyncInstan ("Prefabs/UI/ReportUI", transform, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f));
		
		fGetNewPlayer ();				//设置新手引导

		fInitWhite ();					//设置滑动白块的位置

		SoundControl.instance.fSetBgMusic (Music.SelectScene);
	}

	/// <summary>
	/// 根据场景设置滑动白块的位置
	/// </summary>
	private void fInitWhite()
	{
		// The four slider positions are 40 units apart, from -60 for China to 60 for India; an
		// unmatched scene leaves the slider where it is.
		if(SceneMsg.instance.vScene == Scene.China)
		{
			vWhite.localPosition           	= new Vector3 (-60f, 0f, 0f);
		}
		else if(SceneMsg.instance.vScene == Scene.Thailand)
		{
			vWhite.localPosition           	= new Vector3 (-20f, 0f, 0f);
		}
		else if(SceneMsg.instance.vScene == Scene.Mexico)
		{
			vWhite.localPosition           	= new Vector3 (20f, 0f, 0f);
		}
		else if(SceneMsg.instance.vScene == Scene.India)
		{
			vWhite.localPosition           	= new Vector3 (60f, 0f, 0f);
		}
	}

	/// <summary>
	/// Gets the new player.
	/// </summary>
	private void fGetNewPlayer()
	{
		// A zero in the first badge slot is treated as a new player: level clicks stay blocked and
		// the welfare guide is loaded, with fInstanWelfareUI as its callback.
		if(SceneMsg.instance.vBadeList[0] == 0)
		{
			isClick                             = false;
        		
			SceneMsg.instance.fInstan ("Prefabs/Guide/WelfareUI", fInstanWelfareUI);


		}
		else
		{
			isClick                             = true;
		}
	}
	
	/// <summary>
	/// Callback for the loaded welfare guide: parents it under this screen and grows it from zero
	/// to full size over one second with a bouncing ease.
	/// </summary>
	private void fInstanWelfareUI(GameObject go)
	{
		go.transform.parent					= transform;
		
		go.transform.localPosition    		= new Vector3(0,0,0);
		
		go.transform.localScale    			= new Vector3(0f,0f,0f);
		
		iTween.ScaleTo(go, iTween.Hash("scale", new Vector3(1, 1, 1),"time",1f,"easetype", iTween.EaseType.easeOutBounce,"looptype", 
		               iTween.LoopType.none));
	}
	
	/// <summary>
	/// 返回层上
	/// </summary>
	public void fMycj()
	{
		if(isHelp)
		{
			return;
		}
		
		// Hiding the 2D UI camera hides this screen; ReportUI_N.fClickBack turns it back on when
		// the report closes in the CheckLevel scene.
		v2DUICamera.SetActive(false);
		
		ReportUI_N.instance.fOpenUI();
	}
	
	/// <summary>
	/// 成就界面点击完成的界面
	/// </summary>
	public void fComplete()
	{
		Debug.Log("--------------------Complete---------------Settlement");

		fMycj();
	}
	
    /// <summary>
    /// 设置刷新列表
    /// </summary>
    /// <param name="isOpen"></param>
	public void fSetRefresh(bool isOpen)														//进入关卡后断网提示
	{
		vRefreshPanel.SetActive (isOpen);
		
		if(isOpen)
		{
			// The coroutine is started and stopped by its string name, which is what lets
			// StopCoroutine with the same name cancel it.
			StartCoroutine("fCheckRefresh");
		}
		else
		{
			StopCoroutine("fCheckRefresh");
		}
	}
	
    /// <summary>
    /// 刷新计数
    /// </summary>
    /// <returns></returns>
	private IEnumerator fCheckRefresh()
	{
		// Counts ten one-second waits, so the fail panel appears about ten seconds after the
		// refresh panel opens unless fSetRefresh(false) stops it first; the fail panel then shows
		// for two seconds before both panels close.
		int refreshTime = 0;
		while(refreshTime < 10)
		{
			yield return new WaitForSeconds(1);
			
			refreshTime++;
		}
		
		vFailPanel.SetActive (true);
		
		yield return new WaitForSeconds(2);
		
		vFailPanel.SetActive (false);
		
		vRefreshPanel.SetActive (false);
	}
	

	/// <summary>
	/// 第一次进入游戏的提示
	/// </summary>
	public void fInitLevelTip()
	{
		// Blocks fGoLevel and fMycj while the tip is up; isClick is opened here whatever
		// fGetNewPlayer decided.
		isHelp      		= true;

        isClick = true;									//关卡可以点击
		
		// Only runs while the saved tip index is 0, so the prefab loaded is TipPanel0; the index
		// is then raised and saved, so this tip shows once for the saved progress.
		if(SceneMsg.instance.vLevelTipIndex == 0)
		{
 			// Reuses an existing tip panel by reactivating it instead of loading another copy.
 			if(vTipGo == null)
			{
            	vTipGo			= (GameObject)Instantiate(Resources.Load("Prefabs/Guide/TipPanel"+ SceneMsg.instance.vLevelTipIndex));
				
				vTipGo.transform.parent = transform;
				
				vTipGo.transform.localPosition = new Vector3(0f , 0f ,0f);
			}
			else
			{
				vTipGo.SetActive(true);
			}
			
			vTipGo.transform.localScale				= new Vector3(1f ,1f ,1f);
			
			// The click prompt is shrunk to zero and tweened back to full size after a 0.1 second
			// delay, so it pops in.
			vTipGo.GetComponent<LevelTip_N>().vClickObj.transform.localScale	    = new Vector3(0f ,0f ,0f);
			
			iTween.ScaleTo(vTipGo.GetComponent<LevelTip_N>().vClickObj, iTween.Hash("scale", new Vector3(1, 1, 1),"time",1f,"easetype", iTween.EaseType.easeOutBounce,"looptype", 
				               iTween.LoopType.none,"delay",0.1f));
            		
			SceneMsg.instance.vLevelTipIndex++;
                		
			PlayerPrefs.SetInt("LevelTipIndex" , SceneMsg.instance.vLevelTipIndex);
		}
	}
	
	
	/// <summary>
	/// Help this instance.
	/// </summary>
	public void fHelp()
	{
		isHelp   							 = true;
		
		if(vTipGo == null)
		{
            // Unlike fInitLevelTip, the prefab is chosen by the current scene ID, so scene 2 loads
            // TipPanel2; a panel that already exists is reused whichever scene it was loaded for.
            vTipGo			= (GameObject)Instantiate(Resources.Load("Prefabs/Guide/TipPanel"+ vSenceID));
			
			vTipGo.transform.parent = transform;
			
			vTipGo.transform.localPosition = new Vector3(0f , 0f ,0f);
		}
		else
		{
			vTipGo.SetActive(true);
		}
		
		vTipGo.transform.localScale	               = new Vector3(1f ,1f ,1f);
		
		vTipGo.GetComponent<LevelTip_N>().vClickObj.transform.localScale 
			       			 				       = new Vector3(0f ,0f ,0f);
		
		iTween.ScaleTo(vTipGo.GetComponent<LevelTip_N>().vClickObj, iTween.Hash("scale", new Vector3(1, 1, 1),"time",1f,"easetype", iTween.EaseType.easeOutBounce,"looptype", 
				               iTween.LoopType.none));
	}
	
	
	/// <summary>
	/// 设置解锁的项
	/// </summary>
	public void fSetLock()
	{
		// fSetItemList runs while vUnLock is still true, which skips its own next-level append; it
		// also disables the animator of every level already listed, so the check below only
		// animates a level not yet unlocked.
		fSetItemList();						//设置关卡
		
		if(SceneMsg.instance.vUnLock)		//设置是否解锁
		{
			// A scene holds at most nine levels; once nine are listed nothing more is unlocked,
			// but vUnLock is still cleared.
			if(SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene].Count < 9)
			{
				if(SceneMsg.instance.vScene == Scene.China)
				{
					// Item index i shows level i + 1, so index vLevelID is the level after
					// vLevelID: after finishing level 3 this animates item 3, which is level 4,
					// and makes it clickable.
					if(vChinaItemList[SceneMsg.instance.vLevelID].vMator.enabled == true)
					{
						vChinaItemList[SceneMsg.instance.vLevelID].vMator.Play("Button");
						
						vChinaItemList[SceneMsg.instance.vLevelID].vBoxCollider.SetActive(true);

                        SoundControl.instance.fPlaySound("level active");
					}
				}
				else if(SceneMsg.instance.vScene == Scene.Thailand)
				{
					if(vThinItemList[SceneMsg.instance.vLevelID].vMator.enabled == true)
					{
						vThinItemList[SceneMsg.instance.vLevelID].vMator.Play("ThaiLevelSelect");
						
						vThinItemList[SceneMsg.instance.vLevelID].vBoxCollider.SetActive(true);

                        SoundControl.instance.fPlaySound("level active");
					}
				}
				else if(SceneMsg.instance.vScene == Scene.Mexico)
				{
					if(vMexicoItemList[SceneMsg.instance.vLevelID].vMator.enabled == true)
					{
						vMexicoItemList[SceneMsg.instance.vLevelID].vMator.Play("MexicoLevelSelect");
						
						vMexicoItemList[SceneMsg.instance.vLevelID].vBoxCollider.SetActive(true);

                        SoundControl.instance.fPlaySound("level active");
					}
				}
				else if(SceneMsg.instance.vScene == Scene.India)
				{
					if(vIndItemList[SceneMsg.instance.vLevelID].vMator.enabled == true)
					{
						vIndItemList[SceneMsg.instance.vLevelID].vMator.Play("IndLevelSelect");
						
						vIndItemList[SceneMsg.instance.vLevelID].vBoxCollider.SetActive(true);

                        SoundControl.instance.fPlaySound("level active");
					}
				}
				
                // Adds level vLevelID + 1 with zeroed data unless SceneMsg already lists it, so a
                // repeat call adds no duplicate.
                if (!SceneMsg.instance.fCheckContainsLevelID(SceneMsg.instance.vLevelID+1))
                {
				    SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene].Add(new LevelInfo(SceneMsg.instance.vLevelID + 1, 0, 0, 0, 0, 0));
                }
			}
			
			// Clearing the flag makes the unlock run once per completed level; later refreshes use
			// the star rule in fInitItemList instead.
			SceneMsg.instance.vUnLock                           = false;
		}
	}
	
	/// <summary>
	/// 设置关卡显示
	/// </summary>
	private void fSetItemList()
	{
		// Reset before the four passes because fInitItemList only adds to it.
		starNum                       = 0;

        // Scene IDs 0 to 3 here must match the order of the sprite name arrays and the keys of
        // SceneMsg's level lists.
        fInitItemList(vChinaItemList , 0);
		
		fInitItemList(vThinItemList , 1);
		
		fInitItemList(vMexicoItemList , 2);
		
		fInitItemList(vIndItemList , 3);

        vCrossing.vStarNumLbl.text = "[b]" + starNum + "[-]";
	}
	
	
	private void fInitItemList(List<LevelEntity_N> items , int senceID)
	{
        for (int i = 0, imax = items.Count; i < imax; i++)
        {
            // A scene with no entry in vSceneList shows all of its levels locked.
            if (SceneMsg.instance.vSceneList.ContainsKey(senceID))
            {
                // The count is read again on every pass, so a level appended further down in this
                // same loop shows as unlocked on the next pass.
                if (i < SceneMsg.instance.vSceneList[senceID].Count)
                {
                    items[i].vMator.enabled                    = false;

                    items[i].vBackground.spriteName            = vNormalSprName[senceID];

                    items[i].vSprNum.localPosition             = new Vector3(0, 122, 0);

                    // Star count over three fills the bar: 2 stars gives 0.667, 3 stars a full
                    // bar.
                    items[i].vSprFill.fillAmount               = SceneMsg.instance.vSceneList[senceID][i].vStarNum / 3f;

                    items[i].vSprDarkStar.alpha                = 1;

                    items[i].vBoxCollider.SetActive(true);

                    items[i].transform.localPosition           = new Vector3(0 , 65 , 0);

                    starNum                                    += SceneMsg.instance.vSceneList[senceID][i].vStarNum;

                    if (!SceneMsg.instance.vUnLock)
                    {
                        // When the last listed level has at least two stars and is not the ninth,
                        // the next level is appended. Example: three levels listed, the third with
                        // 2 stars, so level 4 is added at i = 2; at i = 3 item 3 shows unlocked
                        // with no stars, and with 0 stars nothing more is added.
                        if (i + 1 == SceneMsg.instance.vSceneList[senceID].Count && i + 1 != 9 && SceneMsg.instance.vSceneList[senceID][i].vStarNum >= 2)
                        {
                            SceneMsg.instance.vSceneList[senceID].Add(new LevelInfo(i + 2, 0, 0, 0, 0, 0));
                        }
                    }
                }
                else
                {
                    // Levels past the listed count get the disabled sprite and lose their
                    // collider, so they cannot be clicked.
                    items[i].vBackground.spriteName = vDisabledSprName[senceID];

                    items[i].vBoxCollider.SetActive(false);
                }
            }
            else
            {
                items[i].vBackground.spriteName = vDisabledSprName[senceID];

                items[i].vBoxCollider.SetActive(false);
            }
        }
	}
	
	/// <summary>
	/// 运行提示大聘提示
	/// </summary>
	public void fTipShowTween()
	{
		vTipShowGo.GetComponent<TweenPosition>().PlayForward();
        		
		// fScale runs 1.3 seconds later, after the forward tween; Invoke finds it by name, so
		// renaming fScale breaks this call.
		Invoke("fScale" , 1.3f);
	}
	
	/// <summary>
	/// 最后面的弹出奖励
	/// </summary>
	private void fScale()
	{
        // Hides the welfare guide through its own static instance, reverses the tip tween and
        // loads the badge panel with fInstanBadgeUI as the callback.
        WelfareUI_N.instance.gameObject.SetActive(false);
                		
        vTipShowGo.GetComponent<TweenPosition>().PlayReverse();
                		
		SceneMsg.instance.fInstan ("Prefabs/UI/BadgeUI" , fInstanBadgeUI);
	}
	
	
	private void fInstanBadgeUI(GameObject vBadgeUI)
	{
		vBadgeUI.transform.parent 				    = instance.transform;
                      
        vBadgeUI.transform.localPosition 	        =new Vector3(0 , 0 , 0);
                      
        vBadgeUI.transform.localScale 		        = new Vector3(1 , 1 , 1);
                        
        // Saves a flag under Badge-1 before the badge animation starts.
        PlayerPrefs.SetInt("Badge-1" , 1);
                        
        vBadgeUI.GetComponent<BadgeUI_N>().vTweenGo.transform.localScale 
        					 			            = new Vector3(0,0,0);
                        
        iTween.ScaleTo(vBadgeUI.GetComponent<BadgeUI_N>().vTweenGo, iTween.Hash("scale", new Vector3(1, 1, 1),"time",1f,"easetype", iTween.EaseType.easeOutBounce,"looptype", 
                iTween.LoopType.none));
                 		
	    //调用奖杯上升的方法
		vBadgeUI.GetComponent<BadgeUI_N>().fOpenUI(SceneMsg.instance.vBadeList ,new List<int>{0});
	}
	
	
	/// <summary>
	/// 返回场景选择场景
	/// </summary>
	public void fBackScene()
	{
		SceneMsg.instance.vLastState	= State.Login;

		// Clears vIsTrue and isClick before loading Login, so no level click is handled while the
		// scene changes.
		vIsTrue			= false;

        isClick = false;

		Application.LoadLevel("Login");
	}
	
    /// <summary>
    /// 点击中国的关卡
    /// </summary>
    /// <param name="go"></param>
	private void fClickChinaLevel(GameObject go)
	{
        // Each level handler checks isClick and isGo, plays the key sound, sets the scene, then
        // reads the level ID from the name of the collider's parent; that name must be a plain
        // integer or int.Parse throws a FormatException.
        if (!isClick) return;					//没有完成引导不能点击

		if(isGo)
		{
			return;
		}
		
		SoundControl.instance.fPlaySound("key");
		
		SceneMsg.instance.vScene 						= Scene.China;		
		
		int levelID										= int.Parse(go.transform.parent.name);
		
		fGoLevel(levelID);
	}
	
    /// <summary>
    /// 点击泰国的关卡
    /// </summary>
    /// <param name="go"></param>
	private void fClickThinLevel(GameObject go)
	{
        if (!isClick) return;					//没有完成引导不能点击

		if(isGo)
		{
			return;
		}
		
		SoundControl.instance.fPlaySound("key");
		
		SceneMsg.instance.vScene 						= Scene.Thailand;
		
		int levelID										= int.Parse(go.transform.parent.name);
		
		fGoLevel(levelID);
	}

    /// <summary>
    /// 点击墨西哥的关卡
    /// </summary>
    /// <param name="go"></param>
	private void fClickMexicoLevel(GameObject go)
	{
        if (!isClick) return;				    //没有完成引导不能点击

		if(isGo)
		{
			return;
		}
		
		SoundControl.instance.fPlaySound("key");
		
		SceneMsg.instance.vScene 						= Scene.Mexico;
		
		int levelID										= int.Parse(go.transform.parent.name);
		
		fGoLevel(levelID);
	}

    /// <summary>
    /// 点击印度的关卡
    /// </summary>
    /// <param name="go"></param>
	private void fClickIndLevel(GameObject go)
	{
        if (!isClick) return;				    //没有完成引导不能点击

		if(isGo)
		{
			return;
		}

		SoundControl.instance.fPlaySound("key");
		
		SceneMsg.instance.vScene 						= Scene.India;
		
		int levelID										= int.Parse(go.transform.parent.name);
		
		fGoLevel(levelID);
	}

    /// <summary>
    /// 游戏开始
    /// </summary>
    /// <param name="levelID"></param>
	private void fGoLevel(int levelID)
	{
		// isHelp is checked here rather than in the click handlers, so during a tip the key sound
		// still plays and SceneMsg.vScene still changes, but no level loads.
		if(isHelp)
		{
			return;
		}
		
		// Frees unused assets before the main scene loads.
		Resources.UnloadUnusedAssets();									//资源回收

        SceneMsg.instance.isStar = false;

		SceneMsg.instance.vLevelID						    = levelID;			

		SceneMsg.instance.sceneManager.LoadLevel("MainScene");
		
		SceneMsg.instance.vLastState						= State.MainScene;
		
		// Set last, after the load request, so any later tap on this screen returns early.
		isGo							                = true;
	}
}
