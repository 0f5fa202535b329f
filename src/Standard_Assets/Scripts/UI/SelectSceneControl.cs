/*
 * Opens the select screen once loading is done; if progress is already in SceneMsg, Start skips
 * loading and calls fInit at once.
 */
using UnityEngine;

/// <summary>
/// 选择场景界面控制: 加载结束后打开选择界面
/// </summary>
public class SelectSceneControl : MonoBehaviour
{
	public Transform vOpenParent;					//开场动画的父节点

	public bool isCheckStar = true;				//开始时的加载检查(加载结束时为false)

	public GameObject vTipPanel;					//加载提示面板

	public GameObject vEffectGO;					//选择界面(同意声明后显示)

	[SerializeField]
	private Statement_N vStatement;				//声明界面

	void Awake()
	{
		if(SceneMsg.instance != null)				//返回登陆场景时交给常驻的SceneMsg
		{
			SceneMsg.instance.vSelectControl = this;
		}
		vStatement.gameObject.SetActive(false);
	}

	void Start()
	{
		if(SceneMsg.instance.vSceneList.Count > 0)	//进度已经加载过(从关卡返回),不再加载
		{
			isCheckStar = false;
			vTipPanel.SetActive(false);
			fInit();
		}
	}

	/// <summary>
	/// 打开选择界面,没有同意声明的先打开声明
	/// </summary>
	public void fInit()
	{
		SoundControl.instance.fSetBgMusic(Music.SelectScene);

		// GetInt returns 0 for a missing key, so until Agreement is saved as 1 the statement opens
		// instead of the selection view.
		if(PlayerPrefs.GetInt("Agreement") == 1)
		{
			vEffectGO.SetActive(true);
		}
		else
		{
			vStatement.gameObject.SetActive(true);
		}
	}
}
