/*
 * Runs the store panel for chapter unlocks and diamonds. fInitData either shows the current
 * scene's refresh panel and asks InAppBilling to initialize, or opens the panel at once, choosing
 * the scene controller from SceneMsg.vLastState. Unlock state comes from the keys of
 * SceneMsg.vBonusSceneList: keys 1 to 4 grey out the matching buy button and show the matching
 * vLineList marker, and vLineList index 4 marks the buy-all button. fBuyItem starts a purchase by
 * showing vRefreshPanel and sending the clicked button's GameObject name as the product id.
 * fSuccess, fFail, fBuyGoods and fInitGoods hide the panel again and refresh the labels and
 * markers.
 */
using UnityEngine;
using System.Collections.Generic;
using com.pelvatro.billing;

public class SotreUI_N : MonoBehaviour
{

    /// <summary>
    /// Singleton. A later copy removes only its own component in Awake and leaves its GameObject
    /// alive.
    /// </summary>
    public static SotreUI_N instance;

    public List<GameObject> vLineList;
    public UIToggle vChapterTog;
    public UIToggle vDiamandTog;
    public GameObject vRefreshPanel;
    public UILabel vTotalLbl;
    public UIButton vBuyBtnChapter1_1;//解锁第一章
    public UIButton vBuyBtnChapter2_1;//解锁第二章
    public UIButton vBuyBtnChapter3_1;//解锁第三章
    public UIButton vBuyBtnChapter4_1;//解锁第四章
    public UIButton vBuyAllChapter;//解锁全部
    /// <summary>
    /// The last button the player pressed to buy; only fBuyItem assigns it.
    /// </summary>
    private Transform vLastClickTran;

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
    private void Start()
    {
        // Marks billing as initialized, so while isInit stays true fInitData goes straight to
        // fOpenUI. The panel then starts hidden until fOpenUI activates it.
        InAppBilling.isInit = true;
        this.gameObject.SetActive(false);
    }
    public void fInitData()
    {
        if (!InAppBilling.isInit)
        {
            // Scene states map to controllers: ChapterScene to BonusChapterControl, GameScenes to
            // BonusControl, and MainScene to JalrinoGameController. Any other state shows no
            // refresh panel but still starts initialization. fInitFail hides the same panel using
            // the same mapping.
            if(SceneMsg.instance.vLastState == State.ChapterScene)
            {
                BonusChapterControl.instance.vRefreshPanel.SetActive(true);
            }
            else if (SceneMsg.instance.vLastState == State.GameScenes)
            {
                BonusControl.instance.vRefreshPanel.SetActive(true);
            }
            else if (SceneMsg.instance.vLastState == State.MainScene)
            {
                JalrinoGameController.instance.vRefreshPanel.SetActive(true);
            }
            InAppBilling.instence.fInit();
        }
        else
        {
            fOpenUI();
        }
    }

    void fOpenUI()
    {
        this.gameObject.SetActive(true);
        // Coming from the chapter scene opens the chapter tab first; from the game or main scene
        // the diamond tab opens first. Each open sets both toggles, so the tab chosen on the
        // previous open does not persist.
        if (SceneMsg.instance.vLastState == State.ChapterScene)
        {
            BonusChapterControl.instance.vRefreshPanel.SetActive(false);
            vChapterTog.startsActive = true;
            vDiamandTog.startsActive = false;
        }
        else if (SceneMsg.instance.vLastState == State.GameScenes)
        {
            BonusControl.instance.vRefreshPanel.SetActive(false);
            vChapterTog.startsActive = false;
            vDiamandTog.startsActive = true;
        }else if (SceneMsg.instance.vLastState == State.MainScene)
        {
            JalrinoGameController.instance.vRefreshPanel.SetActive(false);
            vChapterTog.startsActive = false;
            vDiamandTog.startsActive = true;
        }
        fInit();

    }

    public void fInitFail()
    {
        if (SceneMsg.instance.vLastState == State.ChapterScene)
        {
            BonusChapterControl.instance.vRefreshPanel.SetActive(false);
        }
        else if (SceneMsg.instance.vLastState == State.GameScenes)
        {
            BonusControl.instance.vRefreshPanel.SetActive(false);
        }
        else if (SceneMsg.instance.vLastState == State.MainScene)
        {
            JalrinoGameController.instance.vRefreshPanel.SetActive(false);
        }
    }

    /// <summary>
    /// This pass only disables. A key from 1 to 4 greys out that chapter's button and shows its
    /// marker, other keys are ignored, and nothing is re-enabled for a missing key.
    /// </summary>
    void fInit()
    {

        //章节解锁判断
        foreach (int _index in SceneMsg.instance.vBonusSceneList.Keys)
        {
            if (_index == 1)
            {
                vBuyBtnChapter1_1.isEnabled = false;
                vLineList[0].SetActive(true);
            }//到此为止
            if (_index == 2)
            {
                vBuyBtnChapter2_1.isEnabled = false;
                vLineList[1].SetActive(true);
            }//到此为止
            if (_index == 3)
            {
                vBuyBtnChapter3_1.isEnabled = false;
                vLineList[2].SetActive(true);
            }//到此为止
            if (_index == 4)
            {
                vBuyBtnChapter4_1.isEnabled = false;
                vLineList[3].SetActive(true);
            }//到此为止
        }//到此为止

        // With exactly two chapters owned, the buy-all button is relabelled as the
        // remaining-levels offer and its GameObject is renamed to that product id, which fBuyItem
        // then sends. With three or more it is disabled and marker 4 is shown. With zero or one it
        // keeps its name and label. For example, keys {1, 3} give Count 2 and the remaining-levels
        // offer.
        if (SceneMsg.instance.vBonusSceneList.Keys.Count == 2)
        {
            vTotalLbl.text = "6元解锁剩余关卡";
            vBuyAllChapter.name = "com.teldelia.shengyuguanqia";
        }
        else if (SceneMsg.instance.vBonusSceneList.Keys.Count > 2)
        {
            vBuyAllChapter.isEnabled = false;
            vLineList[4].SetActive(true);
        }
    }

    /// <summary>
    /// Unlock view for types 1 to 4 only: it spawns the ChapterUnlook prefab under that button's
    /// parent, disables the button and shows its marker. Any other type, including 5, does nothing
    /// here.
    /// </summary>
    void fInitUI(int type)
    {
        if (type == 1)
        {
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter1_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            vBuyBtnChapter1_1.isEnabled = false;
            vLineList[0].SetActive(true);
        }
        else if (type == 2)
        {
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter2_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            vBuyBtnChapter2_1.isEnabled = false;
            vLineList[1].SetActive(true);
        }
        else if (type == 3)
        {
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter3_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            vBuyBtnChapter3_1.isEnabled = false;
            vLineList[2].SetActive(true);
        }
        else if (type == 4)
        {
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter4_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            vBuyBtnChapter4_1.isEnabled = false;
            vLineList[3].SetActive(true);
        }
    }
    /// <summary>
    /// Unlike fBuyGoods, type 5 here marks every chapter and the buy-all button without spawning
    /// ChapterUnlook prefabs. BonusChapterControl.fUnLock receives every type value, and the
    /// closing Count check re-evaluates the buy-all button.
    /// </summary>
    public void fInitGoods(int type)
    {
        vRefreshPanel.SetActive(false);

        if (type == 1)
        {
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter1_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            vBuyBtnChapter1_1.isEnabled = false;
            vLineList[0].SetActive(true);
        }
        else if (type == 2)
        {
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter2_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            vBuyBtnChapter2_1.isEnabled = false;
            vLineList[1].SetActive(true);
        }
        else if (type == 3)
        {
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter3_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            vBuyBtnChapter3_1.isEnabled = false;
            vLineList[2].SetActive(true);
        }
        else if (type == 4)
        {
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter4_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            vBuyBtnChapter4_1.isEnabled = false;
            vLineList[3].SetActive(true);
        }
        else if (type == 5)
        {
            vBuyBtnChapter1_1.isEnabled = false;
            vLineList[0].SetActive(true);
            vBuyBtnChapter2_1.isEnabled = false;
            vLineList[1].SetActive(true);
            vBuyBtnChapter3_1.isEnabled = false;
            vLineList[2].SetActive(true);
            vBuyBtnChapter4_1.isEnabled = false;
            vLineList[3].SetActive(true);
            vBuyAllChapter.isEnabled = false;
            vLineList[4].SetActive(true);
        }
        BonusChapterControl.instance.fUnLock(type);

        if (SceneMsg.instance.vBonusSceneList.Keys.Count == 2)
        {
            vTotalLbl.text = "6元解锁剩余关卡";
            vBuyAllChapter.name = "com.teldelia.shengyuguanqia";
        }
        else if (SceneMsg.instance.vBonusSceneList.Keys.Count > 2)
        {
            vBuyAllChapter.isEnabled = false;
            vLineList[4].SetActive(true);
        }
    }

    /// <summary>
    /// 购买过存储的数据
    /// </summary>
    public void fRestore()
    {
        // Shows the waiting panel before asking InAppBilling to restore earlier purchases; the
        // panel stays up until one of the methods here hides it.
        vRefreshPanel.SetActive(true);
        InAppBilling.fRestore();
    }


    public void fBuyGoods(int type)
    {
        vRefreshPanel.SetActive(false);
        // Diamond totals are redrawn from SceneMsg.vDiamondNum into BulbControl's label in the
        // game scene or JalrinoGameController's label in the main scene. From the chapter scene no
        // label is updated.
        if (SceneMsg.instance.vLastState == State.GameScenes)
            BulbControl.Instance.vDiamonNum.text = SceneMsg.instance.vDiamondNum + "";
        else if (SceneMsg.instance.vLastState == State.MainScene)
        {
            JalrinoGameController.instance.vZuanShiLbl.text = SceneMsg.instance.vDiamondNum + "";
        }

        fInitUI(type);
        // fInitUI handles only types 1 to 4, so for type 5 this block spawns the ChapterUnlook
        // prefab beside all four chapter buttons and marks all five entries.
        if (type == 5)
        {
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter1_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter2_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter3_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            SceneMsg.instance.fAsyncInstan("Prefabs/ChapterUnlook", vBuyBtnChapter4_1.transform.parent, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            vBuyBtnChapter1_1.isEnabled = false;
            vLineList[0].SetActive(true);
            vBuyBtnChapter2_1.isEnabled = false;
            vLineList[1].SetActive(true);
            vBuyBtnChapter3_1.isEnabled = false;
            vLineList[2].SetActive(true);
            vBuyBtnChapter4_1.isEnabled = false;
            vLineList[3].SetActive(true);
            vBuyAllChapter.isEnabled = false;
            vLineList[4].SetActive(true);
        }
        BonusChapterControl.instance.fUnLock(type);

        if (SceneMsg.instance.vBonusSceneList.Keys.Count == 2)
        {
            vTotalLbl.text = "6元解锁剩余关卡";
            vBuyAllChapter.name = "com.teldelia.shengyuguanqia";
        }
        else if (SceneMsg.instance.vBonusSceneList.Keys.Count > 2)
        {
            vBuyAllChapter.isEnabled = false;
            vLineList[4].SetActive(true);
        }
    }

    public void fSuccess()
    {
        // Refreshes the diamond label the same way fBuyGoods does, then spawns the Purchase popup
        // under the last clicked button's parent at scale 540 on each axis, so fBuyItem must have
        // run first.
        if (SceneMsg.instance.vLastState == State.GameScenes)
            BulbControl.Instance.vDiamonNum.text = SceneMsg.instance.vDiamondNum + "";
        else if (SceneMsg.instance.vLastState == State.MainScene)
        {
            JalrinoGameController.instance.vZuanShiLbl.text = SceneMsg.instance.vDiamondNum + "";
        }
        //弹出支付成功提示
        SceneMsg.instance.fAsyncInstan("Prefabs/Purchase", vLastClickTran.parent, new Vector3(0, 0, 0), new Vector3(540, 540, 540));
        vRefreshPanel.SetActive(false);

    }
    public void fFail()
    {
        // Only hides the waiting panel; no labels or unlock markers change.
        vRefreshPanel.SetActive(false);
    }

    public void fBuyItem(GameObject go)
    {
        Debug.Log("------------------name:" + go.name);
        // The button's GameObject name is the product id sent to InAppBilling. fInit and the Count
        // checks may already have renamed the buy-all button to the remaining-levels id.
        vLastClickTran = go.transform;
        vRefreshPanel.SetActive(true);
        InAppBilling.instence.fBuyItem(go.name);
    }


    public void fClickBack()
    {
        // Hides the panel only; billing state and unlock markers stay as they are for the next
        // fInitData.
        this.gameObject.SetActive(false);
    }
}
