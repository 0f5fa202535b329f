/*
 * Plays a tutorial finger animation, bounces the tip panel into view and sends each click on the
 * trigger object to the game controller's next guide step.
 */
using UnityEngine;

public class GuideUI_N : MonoBehaviour
{
	
	public static GuideUI_N instance;

	public Animator vAni;													//手指动画机

	public GameObject vClickObj;										    //点击触发的响应

	public GameObject vTextObj;												//弹出提示模块

	public GameObject vOKBtn;												//OK按钮

	public UILabel vTipLbl;													//提示文字

	/// <summary>
	/// awake方法
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{
			instance		= this;
		}	
		else
		{
			// Destroy(this) removes just this duplicate component, not its GameObject.
			Destroy(this);
		}
	}

	/// <summary>
	/// 播放引导动画并设置点击响应
	/// </summary>
	void Start()
	{
		vAni.Play ("Guide2");

        // Grows the tip to full size over one second after a half-second delay, with a bouncing
        // ease.
        iTween.ScaleTo(vTextObj, iTween.Hash("scale", new Vector3(1, 1, 1),"time",1f,"easetype", iTween.EaseType.easeOutBounce,"looptype", 
				                iTween.LoopType.none,"delay",0.5f));
		
		UIEventListener.Get (vClickObj).onClick 							+= fClickTriggerBg;

		GetComponent<UIAnchor> ().enabled									= true;
	}

	/// <summary>
	/// 点击下一个引导
	/// </summary>
	private void fClickTriggerBg(GameObject go)
	{
		JalrinoGameController.instance.fGuideNext ();
	}
}
