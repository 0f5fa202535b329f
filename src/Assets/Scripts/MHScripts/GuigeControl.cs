/*
 * Runs a step-by-step placement tutorial for bonus levels. On Start it loads a guide-tip prefab
 * chosen by level index under BonusPlayerControl, loads a 3D guiding animator except on level 2,
 * and then deactivates itself. vIndex is shared: fGoPlayNextHint plays the entry at vIndex on both
 * animators and advances it, and fDetectionPeperPlace checks a placement against the entry just
 * before it. vPeperAniName, vPeperPlacePoint and vPeperType are read as parallel arrays by step.
 */
using UnityEngine;

public class GuigeControl : MonoBehaviour {
	public Animator vAnimator;
	public Animator vWoldAnimator;
	public string[] vPeperAniName;
	public int[] vPeperPlacePoint;
	public BonusPlayerControl.Peper[] vPeperType;
	public GameObject vGuideTipControl;
	/// <summary>
	/// Starts at 1, so fGoPlayNextHint never plays the first animation name.
	/// </summary>
	int vIndex = 1;
	// Use this for initialization
	void Start () {
		vIndex =1;
		vGuideTipControl = Instantiate(Resources.Load("Prefabs/Guidance/GuideTip_bonus_"+SceneMsg.instance.vLevelIndex)) as GameObject;
		vGuideTipControl.transform.parent = BonusPlayerControl.instance.transform;
		vGuideTipControl.transform.localPosition = Vector3.zero;
		vGuideTipControl.transform.localScale = Vector3.one;
		BulbControl.Instance.fInit();
		// Level 2 skips loading, leaving vWoldAnimator as it was set in the inspector.
		if(SceneMsg.instance.vLevelIndex != 2){
			vWoldAnimator = (Instantiate(Resources.Load("Prefabs/Guidance/GuidingLevel3D_"+SceneMsg.instance.vLevelIndex)) as GameObject).GetComponent<Animator>();
			vWoldAnimator.transform.position = Vector3.zero;
			vWoldAnimator.gameObject.SetActive(false);
		}
		gameObject.SetActive(false);
	}
	/// <summary>
	/// 移除GuideTip
	/// </summary>
	public void fRemoveChild(){
		if(vGuideTipControl!=null){
			Destroy(vGuideTipControl);
		}
	}
	/// <summary>
	/// 播放动下一个立方体动画
	/// </summary>
	public void fGoPlayNextHint(){
		if(vIndex<vPeperAniName.Length){
			vAnimator.Play(vPeperAniName[vIndex]);
			// The world animator plays the same state name with "b" appended.
			vWoldAnimator.Play(vPeperAniName[vIndex]+"b");
			vIndex++;
		}else{
			// After the last animation, hints are cleared. Level 4 then shows the guide tip's
			// second step, and other levels show the go button and the hand bulb.
			BonusControl.instance.fClearPeperPlaceHint();
			if(SceneMsg.instance.vLevelIndex != 4){
				BonusPlayerControl.instance.fresetShowGoBtn();//一键过关
				BonusPlayerControl.instance.fAddHandBulBul();
			}else{
				vGuideTipControl.gameObject.SetActive(true);
				vGuideTipControl.GetComponent<GuideTipControl>().flevelFourHint_two();
			}
		}
	}
	/// <summary>
	/// 检测判断是否是可以放置的的位子
	/// </summary>
	/// <returns><c>true</c>, if peper place was detectioned, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	/// <param name="type">Type.</param>
	public bool fDetectionPeperPlace(int index , BonusPlayerControl.Peper type){
		// Right after Start, vIndex is 1, so step 0 is checked; after one fGoPlayNextHint it is 2
		// and step 1 is checked.
		int _index = vIndex-1;
		if(_index<0){
			_index = 0;
		}
		if(_index >= vPeperPlacePoint.Length){
			return false;
		}
		//用于判定类型，如果新手引导格子属性BonusPlayerControl.Peper 
		if(index == vPeperPlacePoint[_index]  && type == vPeperType[_index]){
			return true;
		}
		return false;
	}
}
