/*
 * Runs the scene-select screen: it wires the menu, store and four scene buttons, enables only as
 * many scenes as SceneMsg has level lists for, and fills each scene's star progress and the
 * player's totals from SceneMsg. Picking a scene stores it in SceneMsg.vScene and loads the
 * CheckLevel scene, where CheckLevelUI_N reads it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 场景选择脚本
/// </summary>
public class ModeSelection_N : MonoBehaviour
{
	//菜单按钮
	public UIButton vMenuBtn;
	
	//商店按钮
	public UIButton vStoreBtn;
    
    //气泡显示的UV层级
    public List<GameObject> vUVObjects;

    //场景选择的四个数据对象
    public List<ItemEntity_N> vItemLists;
    
    //玩家获得的总星星数
    public UILabel vStarTotalLbl;
    
	//玩家获得的金币数
	public UILabel vCoinLbl;

	/// <summary>
	/// 初始化场景选择
	/// </summary>
	void Start () 
	{
		SoundControl.instance.fSetBgMusic (Music.SelectScene);

		//给按钮设置点击响应
		UIEventListener.Get (vMenuBtn.gameObject).onClick += fClickMenu;
		
		UIEventListener.Get (vStoreBtn.gameObject).onClick += fClickStore;

		for (int i = 0, imax = vItemLists.Count; i < imax; i++) 
		{
			UIEventListener.Get(vItemLists[i].gameObject).onClick += fClickScene;
		}

		// Scenes open in order by how many lists SceneMsg holds; with two lists the first two
		// buttons work and the last two are disabled with their bubbles hidden.
		fActiveScene(SceneMsg.instance.vSceneList.Count);

		//每个场景的名字和星星数(九关, 每关三星)
		List<ItemEntity> itemLists = new List<ItemEntity>();

		for (int i = 0, imax = vItemLists.Count; i < imax; i++)
		{
			// Each scene's label shows stars earned out of 27, nine levels of three stars each;
			// its name comes from the button's GameObject name.
			itemLists.Add(new ItemEntity { name = vItemLists[i].name, getStarNum = SceneMsg.instance.fGetLevelNum(i), starTotal = 27 });
		}

		fInitPlayerInfo(SceneMsg.instance.fGetAllStarNum(), SceneMsg.instance.vDiamondNum, itemLists);

		SceneMsg.instance.fAsyncInstan("Prefabs/UI/StoreUI", transform, Vector3.zero, Vector3.one);
	}

    /// <summary>
    /// 设置最后一次的场景
    /// </summary>
    /// <param name="index"></param>
    public void fActiveScene(int index)
    {
       for (int i = 0, imax = vItemLists.Count; i < imax; i++) 
		{
			
			if(i >= index)
			{
				vUVObjects[i].SetActive(false);
			
				vItemLists[i].GetComponent<UIButton>().isEnabled = false;
			}
			else
			{
				vUVObjects[i].SetActive(true);
				
				vItemLists[i].GetComponent<UIButton>().isEnabled = true;
			}
		}
    }

	/// <summary>
	/// 点击菜单按钮
	/// </summary>
	private void fClickMenu(GameObject go)
	{
		Application.LoadLevel("Login");
	}

	/// <summary>
	/// 点击商店按钮
	/// </summary>
	private void fClickStore(GameObject go)
	{
		SotreUI_N.instance.fInitData();
	}

    /// <summary>
    /// 点击场景
    /// </summary>
    /// <param name="go"></param>
    private void fClickScene(GameObject go)
    {
		// Music is muted before the async load of the level-select scene begins.
		SoundControl.instance.vAudioSource.mute = true;

        // The button's GameObject name picks the scene; a name matching no case leaves vScene as
        // it was, and that earlier scene is the one loaded.
        switch (go.name)
        {
            case "中国" :
                SceneMsg.instance.vScene = Scene.China;
                break;
            case "泰国" :
                SceneMsg.instance.vScene = Scene.Thailand;
                break;
            case "墨西哥" :
                SceneMsg.instance.vScene = Scene.Mexico;
                break;
            case "印度" :
                SceneMsg.instance.vScene = Scene.India;
                break;
        }

        Application.LoadLevelAsync("CheckLevel");

    }

	/// <summary>
	/// 初始化玩家信息
	/// </summary>
	/// <param name="starTotal">星星.</param>
	/// <param name="coin">钱数.</param>
	/// <param name="itemLists">四个关卡对象数组.</param>
	private void fInitPlayerInfo(int starTotal, int coin, List<ItemEntity> itemLists)
	{
		vStarTotalLbl.text = starTotal + "";

		vCoinLbl.text = coin + "";

		// itemLists was built from vItemLists in the same order, so the two lists share indices.
		for(int i = 0 , imax = itemLists.Count;i < imax;i++)
        {
            vItemLists[i].vNameLbl.text         = itemLists[i].name;

            vItemLists[i].vPercentagLbl.text    = itemLists[i].getStarNum+"/"+itemLists[i].starTotal;
        }
	}
}
