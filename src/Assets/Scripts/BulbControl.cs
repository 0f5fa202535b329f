/*
 * Runs the bonus level's hint panel, with a position-hint button and a one-click-pass button. Each
 * button charges diamonds from SceneMsg unless the chapter is 0, where both are free. Both
 * handlers do nothing while vOpenBulbOff is false. fInit sets vOpenPlaceBulbOff from the chapter,
 * refreshes the diamond label and re-enables the buttons. Every paid use and every fAddNum
 * count-up saves the balance under the PlayerPrefs key "DiamondNum". The depth methods reorder the
 * button sprites for the tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BulbControl : MonoBehaviour {
	/// <summary>
	/// Indexed with vChapterInt minus one to build analytics event names, so chapter 1 uses the
	/// first entry; it is only read when the chapter is not 0.
	/// </summary>
	string[] vChineseNum=new string[] {"一","二", "三", "四"};
	/// <summary>
	/// Only the first instance to run Awake is stored here; later instances leave it unchanged.
	/// </summary>
	public static BulbControl Instance;
	public UIButton vBtnBulbOpen;
	public UIButton vBtnBulbHint;
	public UIButton vBtnToPass;
	public UILabel vDiamonNum;
	public UILabel vSiteLblTip;
	public UILabel vPassLblTip;
	public GameObject vBulbPannel;//灯泡面板
	public UISprite vBulbBtnBackground;
	public UISprite vToPassBtnBackground;
	public UILabel vToPassBtnLabel;
	public UISprite vHintBtnBackground;
	public UILabel vHintBtnLabel;
	/// <summary>
	/// This is the first check in fHintClick and fToPassClick; while it is false they return before
	/// any cost or sound.
	/// </summary>
	public bool vOpenBulbOff =false; //用于过场判断开启灯泡面板
	/// <summary>
	/// When true, both hints skip the diamond charge and the analytics; fInit sets it true only for
	/// chapter 0.
	/// </summary>
	public bool vOpenPlaceBulbOff;
	void Awake(){
		if(Instance == null){
			Instance = this;
		}
	}
	void Start () {
		EventDelegate.Add(vBtnBulbHint.onClick,fHintClick);
		EventDelegate.Add(vBtnToPass.onClick,fToPassClick);
		EventDelegate.Add(vBtnBulbOpen.onClick,OnBulbPannelOpen);
		// The two labels show the diamond price of each hint and are read once at startup.
		vSiteLblTip.text = SceneMsg.instance.vLevelData.vSitePrompt + string.Empty;
		vPassLblTip.text = SceneMsg.instance.vLevelData.vPassPrompt + string.Empty;
		fInit();
	}
    
    /// <summary>
    /// 初始化
    /// </summary>
    public void fInit(){
		if(SceneMsg.instance.vChapterInt==0){
			vOpenPlaceBulbOff =true;
		}else{
		    vOpenPlaceBulbOff = false;
		}
        vDiamonNum.text = SceneMsg.instance.vDiamondNum+string.Empty;
		// fToPassClick turns off vBtnBulbOpen's collider, and this call turns it back on.
		vBtnBulbOpen.GetComponent<BoxCollider>().enabled = true;
		vBtnBulbHint.GetComponent<BoxCollider>().enabled = true;
		// Goes through the static Instance rather than this component.
		Instance.vBulbPannel.GetComponent<TweenScale>().PlayReverse();
	}
    public void OnBulbPannelOpen()
    {
		// Only plays the click sound; nothing else changes here.
		SoundControl.instance.fPlaySound("dianJi", "Audio/bonusaudio/", false);
    }

    /// <summary>
    /// 增加钻石数目
    /// </summary>
    /// <param name="num">Number.</param>
	public void fAddNum(int num){
		// Runs as a coroutine so the label counts up visibly instead of jumping.
		StartCoroutine(AddNum(num));
	}
	private IEnumerator AddNum(int num){
		// The full reward is reported before the counting starts.
		TalkingData.instance.fOnReward(num, "Bonus过关");

		// The target is the starting balance plus num, and each step adds one every 0.05 s. For
		// example, 100 diamonds and num 10 reaches 110 after about 0.5 s.
		int total = SceneMsg.instance.vDiamondNum;
		while(SceneMsg.instance.vDiamondNum != total + num) {
				
			yield return new WaitForSeconds(0.05f);
			SceneMsg.instance.vDiamondNum++;
			vDiamonNum.text = SceneMsg.instance.vDiamondNum + string.Empty;
				
		} 
		// Saved once, after the count reaches the target.
		PlayerPrefs.SetInt("DiamondNum", SceneMsg.instance.vDiamondNum);

}
	
	/// <summary>
	/// 位置提示
	/// </summary>
	public void fHintClick() {
		if(!vOpenBulbOff){
			return;
		}
		// Free path: the same UI reset as the paid path, with no charge or analytics.
		if(vOpenPlaceBulbOff){
			fInit();
			vBtnBulbOpen.normalSprite="prompt_but";
			vBulbPannel.GetComponent<TweenScale>().PlayReverse();
			// The position hint passes true here, and the pass handler passes false.
			BonusControl.instance.fSetBultBasic(true);
		}else{
			// Affordability check. With 30 diamonds and a price of 20, the result is 10, so the
			// hint is charged; with 15 diamonds it is -5, so the store opens instead.
			if(SceneMsg.instance.vDiamondNum-SceneMsg.instance.vLevelData.vSitePrompt>=0){
				SceneMsg.instance.vDiamondNum-=SceneMsg.instance.vLevelData.vSitePrompt;
				Debug.Log("位置提示"+SceneMsg.instance.vLevelData.vSitePrompt);
				///统计
				TalkingData.instance.fOnPurchase("位置提示",1,SceneMsg.instance.vLevelData.vSitePrompt);
				TalkingData.instance.fOnUse("位置提示",SceneMsg.instance.vLevelData.vSitePrompt);
				// Chapter 0 skips the per-chapter events, which also keeps vChineseNum from being
				// indexed at -1.
				if(SceneMsg.instance.vChapterInt!=0){
					TalkingData.instance.fOnEvent("章节"+vChineseNum[SceneMsg.instance.vChapterInt-1],SceneMsg.instance.vLevelData.vSitePrompt+",位置提示消耗钻石");
					TalkingData.instance.fOnEvent("章节"+vChineseNum[SceneMsg.instance.vChapterInt-1]+"关卡"+SceneMsg.instance.vLevelIndex,(SceneMsg.instance.vLevelData.vSitePrompt+",位置提示消耗钻石"));
				}
				PlayerPrefs.SetInt("DiamondNum", SceneMsg.instance.vDiamondNum);
				// Called after the subtraction so that the label it refreshes shows the reduced
				// balance.
				fInit();
				vBtnBulbOpen.normalSprite="prompt_but";
				vBulbPannel.GetComponent<TweenScale>().PlayReverse();
				BonusControl.instance.fSetBultBasic(true);
			}else{
				// Not enough diamonds: the panel tween is reversed and the store UI is set up
				// instead.
				vBulbPannel.GetComponent<TweenScale>().PlayReverse();
				SotreUI_N.instance.fInitData();
			}
		}
		// Plays on every path that gets past the gate, including the store path.
		SoundControl.instance.fPlaySound("dianJi","Audio/bonusaudio/",false);
        
    }

    /// <summary>
    /// 进入对应的一键过关
    /// </summary>
	public void fToPassClick(){
		if(!vOpenBulbOff){
			return;
		}
		if(vOpenPlaceBulbOff){
			fInit();
			vBtnBulbOpen.normalSprite="prompt_but";
			vBulbPannel.GetComponent<TweenScale>().PlayReverse();//一键过关
			// This must come after fInit on the line above, because fInit turns this collider back
			// on.
			vBtnBulbOpen.GetComponent<BoxCollider>().enabled = false;//一键过关
			BonusPlayerControl.instance.fAddPeperToBasic();//一键过关
			BonusControl.instance.fSetBultBasic(false);//一键过关
			BonusControl.instance.fClearPeperPlaceHint();//一键过关
		}else{
			// Same check as the position hint, but against vPassPrompt.
			if(SceneMsg.instance.vDiamondNum-SceneMsg.instance.vLevelData.vPassPrompt>=0){
				SceneMsg.instance.vDiamondNum-=SceneMsg.instance.vLevelData.vPassPrompt;
				///统计
				TalkingData.instance.fOnPurchase("一键过关",1,SceneMsg.instance.vLevelData.vPassPrompt);
				TalkingData.instance.fOnUse("一键过关",SceneMsg.instance.vLevelData.vPassPrompt);
				if(SceneMsg.instance.vChapterInt!=0){
					TalkingData.instance.fOnEvent("章节"+vChineseNum[SceneMsg.instance.vChapterInt-1],SceneMsg.instance.vLevelData.vPassPrompt+",一键过关消耗钻石");
					TalkingData.instance.fOnEvent("章节"+vChineseNum[SceneMsg.instance.vChapterInt-1]+"关卡"+SceneMsg.instance.vLevelIndex,SceneMsg.instance.vLevelData.vPassPrompt+",一键过关消耗钻石");
				}
				PlayerPrefs.SetInt("DiamondNum", SceneMsg.instance.vDiamondNum);
				fInit();
				vBtnBulbOpen.normalSprite="prompt_but";
				vBulbPannel.GetComponent<TweenScale>().PlayReverse();//一键过关
				vBtnBulbOpen.GetComponent<BoxCollider>().enabled = false;//一键过关
				BonusPlayerControl.instance.fAddPeperToBasic();//一键过关
				BonusControl.instance.fSetBultBasic(false);//一键过关
			}else{
				vBulbPannel.GetComponent<TweenScale>().PlayReverse();
				SotreUI_N.instance.fInitData();
			}
			// In the paid path this runs whether the pass was bought or the store opened.
			BonusControl.instance.fClearPeperPlaceHint();
		}
		SoundControl.instance.fPlaySound("dianJi","Audio/bonusaudio/",false);
        
    }

#region 新手引导事件

	/// <summary>
	/// 设置灯按钮的层级，用于新手引导
	/// 第一关：位置提示引导
	/// 		plan  0 正常层级 即位置提示带层级
	/// 				1 高层级
	/// 				2 低层级
	/// </summary>
	public void fsetButDepth_LevelTwoHint(int plan){
		// Plan 0 raises the bulb background to 18. Plan 1 lowers it to 9 and lifts the pass button
		// to 18 and its label to 19. Plan 2 drops them to 4 and 6. Any other plan changes nothing.
		if(plan ==0){
			vBulbBtnBackground.depth = 18;//灯泡层级
		}else if(plan ==1){
			vBulbBtnBackground.depth = 9;//灯泡层级
			vToPassBtnBackground.depth =18;
			vToPassBtnLabel.depth =19;
		}else if(plan ==2){
			vToPassBtnBackground.depth =4;
			vToPassBtnLabel.depth =6;
		}
	}

	/// <summary>
	/// 设置灯按钮的层级，用于新手引导
	/// 第一关：一键过关引导
	/// 		plan  0 正常层级 即位置提示带层级
	/// 				1 高层级
	/// 				2 低层级
	/// </summary>
	public void fsetButDepth_LevelFourHint(int plan){
		// Same scheme as fsetButDepth_LevelTwoHint, but plans 1 and 2 move the position-hint
		// button and its label instead of the pass button.
		if(plan ==0){
			vBulbBtnBackground.depth = 18;//灯泡层级
		}else if(plan ==1){
			vBulbBtnBackground.depth = 9;//灯泡层级
			vHintBtnBackground.depth =18;
			vHintBtnLabel.depth =19;
		}else if(plan ==2){
			vHintBtnBackground.depth =4;
			vHintBtnLabel.depth =6;
		}
	}
#endregion

}
