/*
 * Shows the background texture and effect for the chapter in SceneMsg.instance.vChapterInt.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 挑战模式背景
/// </summary>
public class BonusBgControl : MonoBehaviour {

	public static BonusBgControl Instance;

	//背景图
	public UITexture vBgTexture;

	//每个章节的背景图
	public List<Texture> vBgTextureList;

	//背景特效的父级, 每个章节一个特效
	public GameObject vEffectParent;

	void Awake(){
		if(Instance == null){
			Instance = this;
		}else{
			Destroy(this);
		}
	}

	/// <summary>
	/// 按当前章节显示背景与特效
	/// </summary>
	public void fInit(){
		// The chapter number indexes both vBgTextureList and the children of vEffectParent.
		// Chapter 2 shows the third texture and keeps only child 2 active.
		int _chapter = SceneMsg.instance.vChapterInt;
		vBgTexture.mainTexture = vBgTextureList[_chapter];
		vEffectParent.SetActive(true);
		for (int i = 0; i < vEffectParent.transform.childCount; i++)
		{
			vEffectParent.transform.GetChild(i).gameObject.SetActive(i == _chapter);
		}
	}
}
