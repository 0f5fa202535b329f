/*
 * Runs the achievement report panel. On opening it plays the key sound, sets each badge toggle
 * from SceneMsg's badge list, and fills the rank rows from the HTTP handler's rank list. Three
 * toggles choose which of the results, team and recommend panels is visible. Closing re-enables
 * the level-select 2D camera in the CheckLevel scene, and otherwise the settlement screen's offset
 * object.
 */
using UnityEngine;

/// <summary>
/// 成就界面
/// </summary>
public class ReportUI_N : MonoBehaviour
{

	public static ReportUI_N instance;

	public UIToggle vFristToggle;

	public UIButton vBackBtn;                   //返回按钮

	public GameObject vResultsPanel;            //点击成绩界面

	public GameObject vAbilityPanel;            //团队协助界面

	public GameObject vRecommendPanel;          //推荐游戏界面


	public UIToggle vT1;                        //成绩的tog

	public UIToggle vT2;                        //团队的tog

	public UIToggle vT3;                        //推荐的tog


	public UIToggle[] vTogBadgList;    	        //星奖杯的Tog列表

	public ReportItem_N[] vRankItemList;		//排行榜的条目列表
	
	private int vSenceID;						//场景的id

	/// <summary>
	/// Set on opening and cleared by the first back click, so the back handler acts once per
	/// opening.
	/// </summary>
	private bool vCanBack;						//是否可以返回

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

	/// <summary>
	/// 初始化
	/// </summary>
	private void fSetPanel()
	{
		vT1.value					= true;

		vResultsPanel.SetActive (true);

		vAbilityPanel.SetActive (false);

		vRecommendPanel.SetActive (false);
	}

    /// <summary>
    /// 打开成绩面板
    /// </summary>
    public void fOpenMuen()
    {
		// The toggles are checked in order and the first one that is on wins; with none on, the
		// panels stay as they are.
		if(vT1.value)
		{
			vResultsPanel.SetActive(true);

			vAbilityPanel.SetActive(false);
	
			vRecommendPanel.SetActive(false);
		}
		else if(vT2.value)
		{
			vResultsPanel.SetActive(false);
			
			vAbilityPanel.SetActive(true);
			
			vRecommendPanel.SetActive(false);
		}
		else if(vT3.value)
		{
			vResultsPanel.SetActive(false);
			
			vAbilityPanel.SetActive(false);
			
			vRecommendPanel.SetActive(true);
		}
    }

	/// <summary>
	/// Start方法
	/// </summary>
	void Start()
    {
		fInitUI ();

		UIEventListener.Get(vBackBtn.gameObject).onClick 		  += fClickBack;
    }

	/// <summary>
	/// 主要是为了重开
	/// </summary>
	private void fInitUI()
	{
		// Ticks the first toggle and hides the panel; Awake has already registered instance, so
		// fOpenUI can still be reached while it is inactive.
		vFristToggle.value					 = true;
		
		gameObject.SetActive(false);
	}

    /// <summary>
    /// 打开场景
    /// </summary>
    public void fOpenUI()
    {
		vCanBack								 = true;
		
		// Analytics events are sent only when the report opens outside the CheckLevel scene.
		if(Application.loadedLevelName != "CheckLevel")
		{
			TalkingData.instance.fOnEvent ("哪一个关卡点击成长报告" , "场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + ",点击分享的关卡");

			TalkingData.instance.fOnEvent ("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "查看成长报告的次数" , "1,查看成长报告次数");
		}
		
		gameObject.SetActive(true);

		fSetResul();

		fSetRank();
    }

	/// <summary>
	/// 设置成就
	/// </summary>
	private void fSetResul()
	{
		SoundControl.instance.fPlaySound ("key"); 
		
		// vTogBadgList needs at least as many toggles as the badge list has entries; a zero entry
		// clears that toggle, any other value ticks it.
		for(int i = 0;i < SceneMsg.instance.vBadeList.Length;i++)
		{
			if(SceneMsg.instance.vBadeList[i] == 0)
			{
				vTogBadgList[i].value = false;
			}
			else
			{
				vTogBadgList[i].value = true;
			}
		}
	}

	/// <summary>
	/// 设置排行榜(微信登录后读到的个人排行)
	/// </summary>
	private void fSetRank()
	{
		HttpCommand http = SceneMsg.instance.vHttpCommandHander;

		// Without a rank list under key 0, no rows are filled and they keep their last state.
		if(http.rankList == null || !http.rankList.ContainsKey(0))
		{
			return;
		}

		// Row i shows entry i, so vRankItemList must be at least as long as the list.
		for(int i = 0;i < http.rankList[0].Count;i++)
		{
			UserRankEntyty rank = http.rankList[0][i];

			vRankItemList[i].gameObject.SetActive(true);

			vRankItemList[i].vNameLbl.text = rank.userName;

			vRankItemList[i].vRankLbl.text = rank.rank + "";

			vRankItemList[i].vScroeLbl.text = rank.score + "";

			if(rank.img != null)				// a player whose info did not come has no head
			{
				http.SetAsyncImage(rank.img, vRankItemList[i].vPlayerHead);
			}
		}
	}

	/// <summary>
	/// 点击微信登录
	/// </summary>
	public void fClickLogin()
	{
		SceneMsg.instance.fLoginWX();
	}

	/// <summary>
	/// 发生点击
	/// </summary>
	private void fClickBack(GameObject go)
	{
		if(vCanBack)
		{
			Resources.UnloadUnusedAssets ();
			
			System.GC.Collect();
			
			SoundControl.instance.fPlaySound ("key");
			
			if(Application.loadedLevelName == "CheckLevel")
			{
				CheckLevelUI_N.instance.v2DUICamera.SetActive(true);
			}
			else
			{
				SettlementUI_N.instance.vOffsetTran.SetActive(true);
			}
			
			gameObject.SetActive(false);
			
			vCanBack							 = false;
		}
	}
}
