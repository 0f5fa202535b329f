using UnityEngine;

/// <summary>
/// 场景地图背景, 以及时光机(预演本回合的折叠)
/// </summary>
public class SceneMapControl : MonoBehaviour
{
	public static SceneMapControl instance;
	//场景背景
	public UITexture vSenceBg;
	//时光机漩涡时背景的颜色
	private Color vVortexColor = new Color(0.6f, 0.6f, 1f);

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
	/// 打开时光机漩涡, 预演本回合地图的折叠
	/// </summary>
	public void fVortex()
	{
		SoundControl.instance.fPlaySound(SoundMsg.vTMQbefore);
		vSenceBg.color = vVortexColor;
		//预演时辣椒不能拖动, 也不能确定, 外星人不理会折过来的瓷砖
		JalrinoGameController.instance.isClick = true;
		JalrinoGameController.instance.isJoinSacel = true;
		JalrinoGameController.instance.vOKOffset.gameObject.SetActive(false);
		MapControl.instance.PlayFun(0);
	}

	/// <summary>
	/// 折叠预演结束, 倒转回原来的地图
	/// </summary>
	public void fPlayR()
	{
		SoundControl.instance.fPlaySound(SoundMsg.vTMQAfter);
		JalrinoGameController.instance.fMoveToPoint();
	}

	/// <summary>
	/// 倒转结束, 关闭漩涡, 回到本回合
	/// </summary>
	public void fVr()
	{
		vSenceBg.color = Color.white;
		//预演用掉的旋转序号归零, 正式演出从头开始
		MapControl.instance.index = 0;
		JalrinoGameController.instance.isClick = false;
		JalrinoGameController.instance.isJoinSacel = false;
		JalrinoGameController.instance.vOKOffset.gameObject.SetActive(true);
	}
}
