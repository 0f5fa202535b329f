/*
 * Runs the challenge-mode chapter screen. Start records the scene state, loads the store UI, hooks
 * each chapter button and the back button, then shows a lock on every chapter whose typeIndex is
 * not yet a key in SceneMsg.instance.vBonusSceneList. Clicking an unlocked chapter stores its
 * index and type in SceneMsg and loads the BonusLevel scene, while a locked one opens the store.
 * fUnLock adds bought chapters to that same dictionary, saves it and refreshes the locks, so the
 * locks follow the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 挑战模式章节选择
/// </summary>
public class BonusChapterControl : MonoBehaviour {

	public static BonusChapterControl instance;

	//五个章节
	public List<ChapterType> vChapterTypeList;

	//返回按钮
	public UIButton vBackBtn;

	//支付等待面板
	public GameObject vRefreshPanel;

	/// <summary>
	/// Keeps the first instance as the shared one; a later copy removes only this component, not
	/// its GameObject.
	/// </summary>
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

	void Start()
	{
		SceneMsg.instance.vLastState = State.ChapterScene;
		SceneMsg.instance.fAsyncInstan("Prefabs/UI/StoreUI", transform, Vector3.zero, Vector3.one);
		vRefreshPanel.SetActive(false);

		for (int i = 0; i < vChapterTypeList.Count; i++)
		{
			// All chapter buttons report to one handler, which finds its chapter by comparing the
			// clicked GameObject with each chapterBtn.
			UIEventListener.Get(vChapterTypeList[i].chapterBtn.gameObject).onClick += fClickChapter;
		}
		EventDelegate.Add(vBackBtn.onClick, fBack);

		fRefreshChapter();
	}

	/// <summary>
	/// 没有解锁的章节显示锁
	/// </summary>
	private void fRefreshChapter()
	{
		foreach (ChapterType _type in vChapterTypeList)
		{
			// The lock is visible exactly when the chapter's typeIndex has no entry in
			// vBonusSceneList.
			_type.vLockSpr.gameObject.SetActive(!SceneMsg.instance.vBonusSceneList.ContainsKey(_type.typeIndex));
		}
	}

	/// <summary>
	/// 点击章节: 已解锁进入关卡选择, 未解锁打开商店
	/// </summary>
	private void fClickChapter(GameObject go)
	{
		SoundControl.instance.fPlaySound("dianJi", "Audio/bonusaudio/", false);
		foreach (ChapterType _type in vChapterTypeList)
		{
			if (_type.chapterBtn.gameObject != go)
			{
				continue;
			}
			if (SceneMsg.instance.vBonusSceneList.ContainsKey(_type.typeIndex))
			{
				SceneMsg.instance.vChapterInt = _type.typeIndex;
				SceneMsg.vBonusChapter = _type.type;
				SceneMsg.instance.fGetBonusData();
				Application.LoadLevel("BonusLevel");
			}
			else
			{
				SotreUI_N.instance.fInitData();
			}
		}
	}

	/// <summary>
	/// 购买成功后解锁章节(type 为商品编号: 1-4 为对应章节, 5 为全部章节)
	/// </summary>
	public void fUnLock(int type)
	{
		// Only keys 1 to 4 are ever added. Type 5 matches every pass and unlocks all four, and any
		// other value adds nothing but still saves and refreshes. Type 3 adds key 3 alone. The
		// ContainsKey check skips chapters already present, so Add never meets an existing key,
		// and a new chapter starts with the single LevelInfo(1, 0).
		for (int i = 1; i <= 4; i++)
		{
			if ((type == i || type == 5) && !SceneMsg.instance.vBonusSceneList.ContainsKey(i))
			{
				SceneMsg.instance.vBonusSceneList.Add(i, new List<LevelInfo>() { new LevelInfo(1, 0) });
			}
		}
		SceneMsg.instance.fSaveBonusFile();
		fRefreshChapter();
	}

	private void fBack()
	{
		SoundControl.instance.fPlaySound("dianJi", "Audio/bonusaudio/", false);
		Application.LoadLevel("Login");
	}
}
