/*
 * Builds and refreshes the bonus level-select screen. Start scales the item container to the
 * screen's aspect ratio, creates twenty hidden level items once, wires the chapter buttons and
 * calls fAddLevel. fAddLevel reads the current chapter's progress from SceneMsg. It then shows,
 * unlocks and marks items, and scrolls to the page holding the newest level. The up and next
 * buttons change SceneMsg.vChapterInt and rerun fAddLevel on the same items. A level click stores
 * the chosen index in SceneMsg, spawns a wormhole effect at the item and loads the play scene one
 * second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusLevelControl : MonoBehaviour {


    public static BonusLevelControl instance;
    public UIScrollView vScrollView;
    public Transform m_grid;
    private GameObject m_item;

	public UIButton vBackChapterPannelBtn;
	public UIButton vUpChapterBtn;
	public UILabel vUpLabel;
	public UIButton vNextChapterBtn;
	public UILabel vNextLabel;

	public Transform vOffsetItems;
	public UILabel vChapterLable;

    /// <summary>
    /// Item count for the first chapter (4) versus every other chapter (vLevelCount, 20); fAddLevel
    /// picks one by SceneMsg.vBonusChapter.
    /// </summary>
    public static int vLevelCountXu = 4;
    public static int vLevelCount = 20;
    private string[] vStrArr;
    public List<LevelItem> vLevelItemList;

    /// <summary>
    /// Vertical offsets for each item's child point, chosen by index j % 6: item 1 gets 50, item 3
    /// gets -100, item 6 wraps to index 0 and gets 0.
    /// </summary>
    private float[] vWaveLevelNum = new float[] { 0, 50, -50, -100, 50, 0 };

    /// <summary>
    /// Set by the first level click so that more clicks during the one-second delay before loading
    /// are ignored; nothing here clears it.
    /// </summary>
    private bool isGo;
    /// <summary>
    /// Chapter titles indexed by SceneMsg.vChapterInt (0 to 4); fUpdateUpNextChapterBtn also reads
    /// the neighbours at index plus or minus one.
    /// </summary>
    public BonusLevelControl()
    {
        vStrArr = new string[5];
        vStrArr[0] = "序  章";
        vStrArr[1] = "梦  想";
        vStrArr[2] = "迷  航";
        vStrArr[3] = "飞  跃";
        vStrArr[4] = "挑  战";
    }

    void Awake()
    {
        // Singleton: a second copy destroys only this component, not its GameObject.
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

        // 适配不同分辨率

        float _scale = (float)Screen.width / Screen.height / 1.7777777f;


       // The ratio is 1 on a 16:9 screen; at 2340x1080 it is about 2.167/1.778 ≈ 1.22, so items
       // scale uniformly with width relative to 16:9.
       vOffsetItems.localScale = new Vector3(_scale, _scale, _scale );
        m_item = Resources.Load("Prefabs/UI/Level_item") as GameObject;
        fCreatLevelItem();

        EventDelegate.Add(vBackChapterPannelBtn.onClick, fBackChapter);
        EventDelegate.Add(vUpChapterBtn.onClick, fUpChapter);
        EventDelegate.Add(vNextChapterBtn.onClick, fNextChapter);

        fAddLevel();
    }

    private void fCreatLevelItem()
    {

        vLevelItemList = new  List<LevelItem>();
        // Always creates twenty items, the most any chapter shows, 500 units apart: item j sits at
        // x = (j - 1) * 500.
        for (int j = 1; j < 21; j++)
        {
            GameObject _obj = Instantiate(m_item);

      
            _obj.transform.parent = m_grid;
            _obj.transform.localPosition = new Vector3((j - 1) * 500, 0f, 0f);
            _obj.transform.localScale = Vector3.one;
            _obj.GetComponent<LevelItem>().index = j;

            int n = j % vWaveLevelNum.Length;
            _obj.GetComponent<LevelItem>().vChildPoint.transform.localPosition = new Vector3(0, vWaveLevelNum[n], 0);
            // fStartGameClick reads the LevelItem from the button's parent, so the button must be
            // a direct child of the item root.
            UIEventListener.Get(_obj.GetComponent<LevelItem>().btn.gameObject).onClick += fStartGameClick;
            vLevelItemList.Add(_obj.GetComponent<LevelItem>());
            _obj.SetActive(false);
        }

    }

    /// <summary>
    /// Pages hold four items of 500 units, 2000 per page. Index 9 gives page 2, so the scroll view
    /// moves to x = -4000 and its clip offset to +4000, which keeps the clipped window on that
    /// page. Pages are capped at 4.
    /// </summary>
    private void fSetLevelSite(int index) {
        vScrollView.ResetPosition();
        int _kx = index / 4;
        if (_kx >= 5)
        {
            _kx = 4;
        }
        Debug.Log("kx:" + _kx);

        vScrollView.transform.localPosition = new Vector3(_kx * -2000, 0, 0);
        vScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(_kx * 2000, 0);
    }

    /// <summary>
    /// _numLevel is the number of progress entries for the chapter. With 3 entries in a 20-level
    /// chapter, items 0 and 1 are open, item 2 is the current level (clickable, vContentLevel set)
    /// and items 3 to 19 are locked. If the last entry is the chapter's final level, it is fully
    /// open instead.
    /// </summary>
    private void fAddLevel()
    {
        m_grid.gameObject.SetActive(true);
        float _numLevel = 1;

        if (SceneMsg.instance.vBonusSceneList.ContainsKey(SceneMsg.instance.vChapterInt))
        {
            _numLevel = SceneMsg.instance.vBonusSceneList[(int)SceneMsg.vBonusChapter].Count;
        }
        else {
            _numLevel = 1;
        
        }

        // _numLevel - 1 is the zero-based index of the newest level, so the view opens on its
        // page; with no chapter data it is page 0.
        fSetLevelSite((int)(_numLevel - 1));

        SceneMsg.instance.vLastState = State.LevelScene;

        fUpdateUpNextChapterBtn();
        int _levelCount = vLevelCount;
        if (SceneMsg.vBonusChapter == BonusChapter.ChapterFirst)
        {
            _levelCount = vLevelCountXu;
        }
        for (int j = 0; j < _levelCount; j++)
        {
            vLevelItemList[j].gameObject.SetActive(true);
            vLevelItemList[j].index = j + 1;

            if (SceneMsg.instance.vBonusSceneList.ContainsKey(SceneMsg.instance.vChapterInt))
            {
                if (j < _numLevel - 1)
                {

                    vLevelItemList[j].vOpenLevelBoo = true;
                    vLevelItemList[j].btn.isEnabled = true;

                } else{

                    vLevelItemList[j].vOpenLevelBoo = false;
                   vLevelItemList[j].vContentLevel = false;
                    vLevelItemList[j].btn.isEnabled = false;
                }

                if (j == _numLevel - 1)
                {
                    if (_numLevel == _levelCount)
                    {
                        vLevelItemList[j].vOpenLevelBoo = true;
                        vLevelItemList[j].btn.isEnabled = true;
                    }
                    else 
                    {
                        vLevelItemList[j].vOpenLevelBoo = false;
                        vLevelItemList[j].vContentLevel = true;
                        vLevelItemList[j].btn.isEnabled = true;
                    }
                 

                }
            }
            else {
                vLevelItemList[j].vOpenLevelBoo = false;
                vLevelItemList[j].vContentLevel = false;
                vLevelItemList[j].btn.isEnabled = false;
            }
            vLevelItemList[j].finit();
        }

        // Hides items past the chapter's count; this is needed when moving from a 20-level chapter
        // to the 4-level first chapter reuses the same items.
        for (int j = _levelCount; j < vLevelItemList.Count; j++)
        {
            vLevelItemList[j].gameObject.SetActive(false);
   

        }

        BonusBgControl.Instance.fInit();
        return;
    }

    private void fStartGameClick(GameObject obj)
    {

        if (isGo) return;
        isGo = true;

        SceneMsg.instance.vLevelIndex = obj.transform.parent.GetComponent<LevelItem>().index;

        // Records this level as the chapter's last chosen level in vBarConfig, keyed by chapter
        // number.
        SceneMsg.instance.vBarConfig[SceneMsg.instance.vChapterInt] = SceneMsg.instance.vLevelIndex;

        SceneMsg.instance.vLastState = State.GameScenes;

        Vector3 _point = new Vector3(0f, obj.transform.parent.GetComponent<LevelItem>().vChildPoint.transform.localPosition.y, 0f);

        SoundControl.instance.fPlaySound("shanguang", "Audio/bonusaudio/", false);
        // The wormhole is placed in m_grid space at the item's position plus its child point's
        // height offset, so it appears on the clicked marker.
        SceneMsg.instance.fAsyncInstan("Prefabs/Wormhole", m_grid, obj.transform.parent.localPosition + _point, new Vector3(540, 540, 540));

        // The one-second delay lets the effect and sound play before the scene changes.
        Invoke("fLoadScnee", 1);
    }

    private void fLoadScnee() {
        SceneMsg.instance.sceneManager.LoadLevel("BonusScene");
    }

	public void fBackChapter(){
		SceneMsg.instance.vLastState = State.ChapterScene;

		Application.LoadLevel("BonusChapter");
        SoundControl.instance.fPlaySound("dianJi", "Audio/bonusaudio/", false);
	}




	/// <summary>
	/// Chapter 0 hides the up button and chapter 4 hides the next button; chapters 1 to 3 show
	/// both. Each label shows the adjacent chapter's title. vChapterInt must be 0 to 4 or vStrArr
	/// is indexed out of range.
	/// </summary>
	private void fUpdateUpNextChapterBtn(){
		vChapterLable.text = vStrArr[SceneMsg.instance.vChapterInt];
		if (SceneMsg.instance.vChapterInt < 1) {
			vUpChapterBtn.gameObject.SetActive (false);
			vNextChapterBtn.gameObject.SetActive (true);
			vNextLabel.text = vStrArr [SceneMsg.instance.vChapterInt+1];
		} else if(SceneMsg.instance.vChapterInt > 3) {
			vUpChapterBtn.gameObject.SetActive (true);
			vNextChapterBtn.gameObject.SetActive (false);
			vUpLabel.text = vStrArr [SceneMsg.instance.vChapterInt-1];
		} else {
			vUpChapterBtn.gameObject.SetActive (true);
			vNextChapterBtn.gameObject.SetActive (true);
			vUpLabel.text = vStrArr [SceneMsg.instance.vChapterInt-1];
			vNextLabel.text = vStrArr [SceneMsg.instance.vChapterInt+1];
		}
	}

	private void fNextChapter(){
		SceneMsg.instance.vChapterInt++;
		SceneMsg.instance.fGetBonusData ();
		// vBonusChapter must be updated before fAddLevel, which uses it to pick the 4-item or
		// 20-item count.
		SceneMsg.vBonusChapter = (BonusChapter)SceneMsg.instance.vChapterInt;
		fUpdateUpNextChapterBtn ();
		fAddLevel ();
        SoundControl.instance.fPlaySound("dianJi", "Audio/bonusaudio/", false);
	}

	private void fUpChapter(){
		SceneMsg.instance.vChapterInt--;
		SceneMsg.instance.fGetBonusData ();
		SceneMsg.vBonusChapter = (BonusChapter)SceneMsg.instance.vChapterInt;
		fUpdateUpNextChapterBtn ();
		fAddLevel ();
        SoundControl.instance.fPlaySound("dianJi", "Audio/bonusaudio/", false);
	}
}
