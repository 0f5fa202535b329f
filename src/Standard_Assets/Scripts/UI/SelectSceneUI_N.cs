using UnityEngine;

/// <summary>
/// 选择场景界面
/// </summary>
public class SelectSceneUI_N : MonoBehaviour
{				
	public Camera vUICamera;							//2D摄像头

	public GameObject vTopLeft;							//成就的对象

	public static SelectSceneUI_N instance;
	
	void Awake()
	{
		if (instance == null)
		{
			instance 			= this;
		}
		else
		{
			Destroy(this);
		}
	}

	/// <summary>
	/// 关闭滑动
	/// </summary>
	void Start () 
	{
		if(SceneMsg.instance != null)														//第一次进入游戏的处理
		{
			if(!SceneMsg.instance.vSelectOnce)
			{
				fSetPanel(false);
			}
		}
		else
		{
			fSetPanel(false);
		}
	}
	
	/// <summary>
	/// 进入成就界面关闭滑动
	/// </summary>
	public void fSetPanel(bool isOpen)
	{
		vTopLeft.SetActive(isOpen);
	}
	
	/// <summary>
	/// 点击成绩打开 
	/// </summary>
	public void fClickReporBtn()
	{
		SoundControl.instance.fPlaySound("key");
	}
}
