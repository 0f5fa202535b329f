/*
 * Runs the level-complete screen. fOpenSettlementUI fills in stars, time, score and percentile
 * rank, and updates the stored LevelInfo for the current scene and level. It then either shows
 * newly earned badges or goes straight to the unlock tip, the three-star reward and the save. The
 * next-level, replay and back buttons leave through methods that act only on the first press after
 * each opening; each sends a timing record, restores the scene tint and ends the page-stay
 * analytics timer. Most state lives on the SceneMsg singleton, whose vSceneList is indexed by
 * scene and then by level ID minus one.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SettlementUI_N : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake; later duplicates remove their own component.
    /// </summary>
    public static SettlementUI_N instance;

    /// <summary>
    ///     结算界面下移父物体
    /// </summary>
    public GameObject vOffsetTran;

    /// <summary>
    /// Indexed by the Scene enum order China, Thailand, Mexico, India, so it needs at least four
    /// textures.
    /// </summary>
    public Texture[] vBgLists;
    public UITexture vBg;
    public GameObject vMainCamera;
    public UIButton vNextBtn;
    public UIButton vGrowthBtn;

    public UISprite vSprChili;
    public UISprite vSprMonster;

    /// <summary>
    ///     辣椒数量
    /// </summary>
    public UILabel vLblChiliNum;

    /// <summary>
    /// Its fillAmount is starNum / 3, so one, two or three stars give about 0.33, 0.67 or 1.
    /// </summary>
    public UISprite vSprStarFill;

    /// <summary>
    ///     完成关卡时间
    /// </summary>
    public UILabel vTimeLbl;

    /// <summary>
    ///     完成关卡分数
    /// </summary>
    public UILabel vLblScore;

    /// <summary>
    ///     排名
    /// </summary>
    public UILabel vLblRanks;

    /// <summary>
    ///     关卡数
    /// </summary>
    public UILabel vLevelTxt;

    /// <summary>
    ///     分享UI界面
    /// </summary>
    public GameObject vShareUIPanel;

    public UIButton vWxFriendbtn;
    public UIButton vWxQuanbtn;
    public UIButton vWeibobtn;

    /// <summary>
    ///     报告1,2,3星
    /// </summary>
    public UIToggle vT1;

    public UIToggle vT2;
    public UIToggle vT3;

    /// <summary>
    ///     防止多次点击按钮
    /// </summary>
    private int once;

    public UIAnchor vTopRight;
    private readonly int[] ranList = {0, 1, 2};

    /// <summary>
    ///     烟花特效
    /// </summary>
    private GameObject vFireworkGo;

    /// <summary>
    ///     回合
    /// </summary>
    private string vTrial;

    /// <summary>
    ///     时间
    /// </summary>
    private string vTimeRecode;

    /// <summary>
    ///     排名
    /// </summary>
    private double vRankd;

    private int chiliNum;
    private float starNum;
    /// <summary>
    /// Whole seconds taken on the level, kept so fGetBadge can test the 30-second badge after
    /// opening.
    /// </summary>
    private int vTime;
    private GameObject vGetDimandGo;

    /// <summary>
    ///     破解界面
    /// </summary>
    public GameObject vUnLockPanel;

    public GameObject vClickTween;
    public GameObject vTweenGo;
    public UILabel vUnlockTipLbl;
    public GameObject vTipShowGo;
    private GameObject vBadgeUI;
    /// <summary>
    /// True from fOpenSettlementUI until one exit method runs, so repeated clicks on next, replay
    /// or back act only once per opening.
    /// </summary>
    private bool vIsTrue;

    /// <summary>
    /// Reused for each record built in fReadRecord and fSumitRecode; it is replaced, not cleared,
    /// before each use.
    /// </summary>
    private Hashtable table;

    private void Awake()
    {
        // Destroy(this) removes only this component from a duplicate, not its GameObject.
        if (instance == null)
            instance = this;
        else
            Destroy(this);
    }

    private void Start()
    {
        // Reads the saved "Tip" value from PlayerPrefs; if the key was never stored, this is 0.
        once = PlayerPrefs.GetInt("Tip");
        fInitUI();
        UIEventListener.Get(vGrowthBtn.gameObject).onClick += fClickGrowTh;
        UIEventListener.Get(vClickTween).onClick += fCloseUnlock;
        // Listeners are attached before the panel hides itself; fOpenSettlementUI activates it
        // again when a level ends.
        gameObject.SetActive(false);
    }

    /// <summary>
    ///     初始化UI
    /// </summary>
    private void fInitUI()
    {
        vMainCamera = Camera.main.gameObject;
        // Scales the UI by the screen aspect against 16:9. For example, 1920x1080 gives 1, and
        // 2048x1536 (4:3) gives 1.333 / 1.778 = 0.75.
        var vRatio = Screen.width / 1f / Screen.height / (16f / 9f);
        transform.localScale = new Vector3(vRatio, vRatio, 1);
        vTopRight.enabled = true;
        // Scenes outside these four cases keep whatever sprite names are already set.
        switch (SceneMsg.instance.vScene)
        {
            case Scene.China:
                vSprChili.spriteName = "chili1";
                vSprMonster.spriteName = "monster1";
                break;
            case Scene.Thailand:
                vSprChili.spriteName = "chili2";
                vSprMonster.spriteName = "monster2";
                break;
            case Scene.Mexico:
                vSprChili.spriteName = "chili3";
                vSprMonster.spriteName = "monster3";
                break;
            case Scene.India:
                vSprChili.spriteName = "chili4";
                vSprMonster.spriteName = "monster4";
                break;
        }
    }

    /// <summary>
    ///     出现结算界面
    /// </summary>
    /// <param name="Trial">回合</param>
    /// <param name="chiliNum">辣椒数量</param>
    /// <param name="score">分数</param>
    /// <param name="timeStr">用时字符串</param>
    /// <param name="time">用时s</param>
    public void fOpenSettlementUI(string Trial, string chiliNum, int score, string timeStr, int time)
    {
        vIsTrue = true;
        gameObject.SetActive(true);
        // A pending ad-loading flag is turned into a finished flag once the level ends.
        if (SceneMsg.instance.isLoadingAD)
        {
            SceneMsg.instance.isLoadingAD = false;
            SceneMsg.instance.isFinishAd = true;
        }
        SceneMsg.instance.vLastLevelID++;
        if (SceneMsg.instance.vScene == Scene.China)
        {
            // Tints the China background; fRestore sets it back to white when the page is left.
            SceneMapControl.instance.vSenceBg.color = new Color(0.92f, 0.92f, 1);
        }
        vTime = time;
        TalkingData.instance.fOnBegin("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "反馈页面停留");
        // Percentile of the score under a normal distribution with the level's average and spread
        // (cumulative), giving a value from 0 to 1.
        vRankd = NormalDistribution.NORMDIST(score, JalrinoGameController.instance.norm.average,
            JalrinoGameController.instance.norm.poor, true);
        vLevelTxt.text = "Level  " + SceneMsg.instance.vLevelID;
        vLblRanks.text = string.Empty;
        switch (SceneMsg.instance.vScene)
        {
            case Scene.China:
                vBg.mainTexture = vBgLists[0];
                break;
            case Scene.Thailand:
                vBg.mainTexture = vBgLists[1];
                break;
            case Scene.Mexico:
                vBg.mainTexture = vBgLists[2];
                break;
            case Scene.India:
                vBg.mainTexture = vBgLists[3];
                break;
        }
        // Counts stars: one for finishing, one for exactly 3 chilies, and one for beating
        // limiTime. For example, chili "3" with time within the limit gives 3; chili "2" within
        // the limit gives 2.
        starNum = 1;
        if (int.Parse(chiliNum) == 3) starNum++;
        if (time <= JalrinoGameController.instance.norm.limiTime)
        {
            starNum++;
        }
        vTrial = Trial;
        vTimeRecode = timeStr;
        SceneMsg.instance.fInstan("Prefabs/Firework01_Loop", fInstanFire);
        vLblChiliNum.text = "[b]" + chiliNum + "[-]";
        vTimeLbl.text = "[b]" + timeStr + "[-]";
        Debug.Log("------StarNum:" + starNum);
        vT1.value = true;
        if (int.Parse(chiliNum) == 3)
            vT2.value = true;
        else
            vT2.value = false;
        if (time <= JalrinoGameController.instance.norm.limiTime)
        {
            vT3.value = true;
        }
        else
        {
            vT3.value = false;
        }
        // The next button is enabled in both branches; only the first branch also sets vUnLock,
        // when the next level has no stored entry yet.
        if (!SceneMsg.instance.fCheckContainsLevelID(SceneMsg.instance.vLevelID + 1))
        {
            SceneMsg.instance.vUnLock = true;
            vNextBtn.isEnabled = true;
        }
        else
        {
            vNextBtn.isEnabled = true;
        }
        vSprStarFill.fillAmount = starNum / 3;
        vLblScore.text = "[b]" + score + "[-]";
        // Keeps the best stars and best score seen on this level and counts another play. A level
        // played for the first time is added with a play count of 1.
        if (SceneMsg.instance.fCheckContainsLevelID(SceneMsg.instance.vLevelID))
        {
            // Indexing by vLevelID - 1 assumes vSceneList holds levels in ID order, which
            // fNextLevel keeps by adding each new level as it is reached.
            if (SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID - 1].vStarNum <
                starNum)
            {
                SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID - 1].vStarNum =
                    (int)starNum;
            }
            if (SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID - 1].vScore <
                score)
            {
                SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID - 1].vScore = score;
            }
            SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID - 1].vNum++;
        }
        else
        {
            SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene].Add(new LevelInfo(SceneMsg.instance.vLevelID,
                (int)starNum, score, 1, 0, 0));
        }
        Debug.Log("----------ranked:" + vRankd);
        // ToString("0%") would round values at or above 0.995 to "100%", so they are capped at
        // 99%. For example, 0.874 shows as "87%".
        if (vRankd >= 0.995f)
        {
            vLblRanks.text = "[b]99%[-]";
        }
        else
        {
            vLblRanks.text = "[b]" + vRankd.ToString("0%") + "[-]";
        }

        // When new badges are earned, the unlock tip, three-star reward and save are put off until
        // fCloseBadgeUI; otherwise they run right here.
        if (fGetBadge().Count > 0)
        {
            if (vBadgeUI == null)
            {
                SceneMsg.instance.fInstan("Prefabs/UI/BadgeUI", fInstanBadgeUI);
            }
            else
            {
                vBadgeUI.SetActive(true);
                // Scale is reset to zero before ScaleTo so that the bounce plays again on a reused
                // badge panel.
                vBadgeUI.GetComponent<BadgeUI_N>().vTweenGo.transform.localScale = new Vector3(0, 0, 0);
                iTween.ScaleTo(vBadgeUI.GetComponent<BadgeUI_N>().vTweenGo,
                    iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "looptype",
                        iTween.LoopType.none));
                vBadgeUI.GetComponent<BadgeUI_N>().fOpenUI(SceneMsg.instance.vBadeList, SceneMsg.instance.vBadgDataList);
            }
        }
        else
        {
            if (SceneMsg.instance.fGetTips(vUnlockTipLbl))
            {
                vUnLockPanel.SetActive(true);
                iTween.ScaleTo(vTweenGo,
                    iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "looptype",
                        iTween.LoopType.none));
            }
            // A diamond is given only the first time a level is cleared with three stars;
            // fDimandGoOver raises vPassNum so later runs skip it.
            if ((int)starNum == 3)
            {
                Debug.Log("------------;" + SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID - 1].vPassNum);
                if (SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID-1].vPassNum < 1)
                {
                    fDimandGoOver();
                    fTipShowTween();
                }
            }
            SceneMsg.instance.fSaveFile();
        }
        // Sent only on the first play, when vNum is 1, so the reported repeat count is 0.
        if (SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID - 1].vNum < 2)
        {
            TalkingData.instance.fOnEvent("场景" + ((int)SceneMsg.instance.vScene + 1) + "关卡" + SceneMsg.instance.vLevelID + "重复玩的次数",
                SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID - 1].vNum - 1 + ",次数");
        }
    }

    /// <summary>
    /// Callback for the badge prefab. It parents the panel to the game controller, resets its
    /// position and scale, and then plays the same bounce-in as the reuse branch.
    /// </summary>
    private void fInstanBadgeUI(GameObject go)
    {
        vBadgeUI = go;
        vBadgeUI.transform.parent = JalrinoGameController.instance.transform;
        vBadgeUI.transform.localPosition = new Vector3(0, 0, 0);
        vBadgeUI.transform.localScale = new Vector3(1, 1, 1);
        vBadgeUI.GetComponent<BadgeUI_N>().vTweenGo.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(vBadgeUI.GetComponent<BadgeUI_N>().vTweenGo,
            iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "looptype",
                iTween.LoopType.none));
        vBadgeUI.GetComponent<BadgeUI_N>().fOpenUI(SceneMsg.instance.vBadeList, SceneMsg.instance.vBadgDataList);
    }

    private void fInstanFire(GameObject go)
    {
        vFireworkGo = go;
    }

    /// <summary>
    /// Adds one diamond, records the reward for analytics, and marks this level's three-star reward
    /// as claimed. The count goes to PlayerPrefs, which is saved to disk by a later
    /// PlayerPrefs.Save.
    /// </summary>
    private void fDimandGoOver()
    {
        SceneMsg.instance.vDiamondNum++;
        TalkingData.instance.fOnReward(1d, "3星通关!");
        SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID-1].vPassNum++;
        PlayerPrefs.SetInt("DiamondNum", SceneMsg.instance.vDiamondNum);
    }

    /// <summary>
    ///     点击打开报告页面
    /// </summary>
    private void fClickGrowTh(GameObject go)
    {
        SoundControl.instance.fPlaySound("key");
        fComplete();
    }

    /// <summary>
    ///     继续按钮回调
    /// </summary>
    public void fComplete()
    {
        // Hides the settlement content before the report page opens, and drops the firework
        // effect.
        vOffsetTran.SetActive(false);
        Debug.Log("--------------------Complete---------------Settlement");
        fReadRecord();
        Destroy(vFireworkGo);
        ReportUI_N.instance.fOpenUI();
    }

    /// <summary>
    ///     关闭结算界面显示
    /// </summary>
    public void fCloseUI()
    {
        // Leaves the panel itself as it is and only turns off the controller's refresh flag.
        JalrinoGameController.instance.fSetRefresh(false);
    }

    /// <summary>
    ///     读取记录
    /// </summary>
    private void fReadRecord()
    {
        // Each line of NumRecord.log is tab-separated with at least five fields. Each is sent as a
        // "Type" 0 JSON record, keyed by the sixth character of its first field.
        if (File.Exists(Application.persistentDataPath + "/NumRecord.log"))
        {
            using (var vFs = new FileStream(Application.persistentDataPath + "/NumRecord.log", FileMode.Open))
            {
                using (var vSr = new StreamReader(vFs))
                {
                    string line;
                    while ((line = vSr.ReadLine()) != null)
                    {
                        var vStr = line.Split('\t');
                        table = new Hashtable();
                        table.Add("LevelRound", vStr[0]);
                        table.Add("Type", 0);
                        table.Add("StartOperationTime", vStr[1]);
                        table.Add("StartToClickOKTime", vStr[2]);
                        table.Add("UpdateChiliSiteNum", vStr[3]);
                        table.Add("ErrorNum", vStr[4]);
                        var convertJson = MiniJSON.jsonEncode(table);
                        // Substring(5, 1) throws when the first field is shorter than six
                        // characters, which stops the whole loop.
                        SceneMsg.instance.vHttpCommandHander.fSendRecode(vStr[0].Substring(5, 1), convertJson);
                    }
                    vSr.Close();
                }
            }
        }
    }

    /// <summary>
    /// Slides the tip in; after two seconds fScale plays the tween back out.
    /// </summary>
    public void fTipShowTween()
    {
        vTipShowGo.SetActive(true);
        vTipShowGo.GetComponent<TweenPosition>().PlayForward();
        // Invoke looks the method up by its name string, so renaming fScale breaks this call
        // without a compile error.
        Invoke("fScale",2);
    }
    private void fScale()
    {
        vTipShowGo.GetComponent<TweenPosition>().PlayReverse();
    }
    /// <summary>
    /// 微信分享成功
    /// </summary>
    public void fActiveWeixin()
    {
        // Same show-or-create path as the badge branch of fOpenSettlementUI, but it always shows
        // badge 11 only and leaves vBadgDataList unchanged.
        if (vBadgeUI == null)
        {
            SceneMsg.instance.fInstan("Prefabs/UI/BadgeUI", fInstanBadgeWeixin);
        }
        else
        {
            vBadgeUI.SetActive(true);
            vBadgeUI.GetComponent<BadgeUI_N>().vTweenGo.transform.localScale = new Vector3(0, 0, 0);
            iTween.ScaleTo(vBadgeUI.GetComponent<BadgeUI_N>().vTweenGo,
                iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "looptype",
                    iTween.LoopType.none));
            vBadgeUI.GetComponent<BadgeUI_N>().fOpenUI(SceneMsg.instance.vBadeList, new List<int>() { 11 });
        }
    }
    /// <summary>
    /// Same setup as fInstanBadgeUI, except that it opens the panel with badge 11 only.
    /// </summary>
    private void fInstanBadgeWeixin(GameObject go)
    {
        vBadgeUI = go;
        vBadgeUI.transform.parent = JalrinoGameController.instance.transform;
        vBadgeUI.transform.localPosition = new Vector3(0, 0, 0);
        vBadgeUI.transform.localScale = new Vector3(1, 1, 1);
        vBadgeUI.GetComponent<BadgeUI_N>().vTweenGo.transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(vBadgeUI.GetComponent<BadgeUI_N>().vTweenGo,
            iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "looptype",
                iTween.LoopType.none));
        vBadgeUI.GetComponent<BadgeUI_N>().fOpenUI(SceneMsg.instance.vBadeList, new List<int>() { 11 });
    }
    /// <returns>新获得的徽章</returns>
    private List<int> fGetBadge()
    {
        // Builds a new list of badge IDs 1 to 10 whose vBadeList slot is still 0 and whose
        // condition now holds, and stores it on SceneMsg for the badge panel. vBadeList needs at
        // least 11 entries.
        SceneMsg.instance.vBadgDataList = new List<int>();
        // Percentile thresholds overlap: a rank of 0.96 with neither badge owned adds both 1 and
        // 2.
        if (SceneMsg.instance.vBadeList[1] == 0 && vRankd >= 0.8)
        {
            SceneMsg.instance.vBadgDataList.Add(1);
        }
        if (SceneMsg.instance.vBadeList[2] == 0 && vRankd >= 0.95)
        {
            SceneMsg.instance.vBadgDataList.Add(2);
        }
        // Uses the raw seconds from fOpenSettlementUI, not starNum or limiTime.
        if (SceneMsg.instance.vBadeList[3] == 0 && vTime<=30)
        {
            SceneMsg.instance.vBadgDataList.Add(3);
        }
        if (SceneMsg.instance.vBadeList[4] == 0 && SceneMsg.instance.fGetTotalScore() >= 10000)
        {
            SceneMsg.instance.vBadgDataList.Add(4);
        }
        if (SceneMsg.instance.vBadeList[5] == 0 && SceneMsg.instance.fGetTotalScore() >= 100000)
        {
            SceneMsg.instance.vBadgDataList.Add(5);
        }
        // Scene indices 0 to 3 match the Scene enum order used for badges 6 to 9.
        if (SceneMsg.instance.vBadeList[6] == 0 && SceneMsg.instance.fGetLevelNum(0) == 27)
        {
            SceneMsg.instance.vBadgDataList.Add(6);
        }
        if (SceneMsg.instance.vBadeList[7] == 0 && SceneMsg.instance.fGetLevelNum(1) == 27)
        {
            SceneMsg.instance.vBadgDataList.Add(7);
        }
        if (SceneMsg.instance.vBadeList[8] == 0 && SceneMsg.instance.fGetLevelNum(2) == 27)
        {
            SceneMsg.instance.vBadgDataList.Add(8);
        }
        if (SceneMsg.instance.vBadeList[9] == 0 && SceneMsg.instance.fGetLevelNum(3) == 27)
        {
            SceneMsg.instance.vBadgDataList.Add(9);
        }
        if (SceneMsg.instance.vBadeList[10] == 0 && SceneMsg.instance.fGetAllStarNum() == 108)
        {
            SceneMsg.instance.vBadgDataList.Add(10);
        }
        return SceneMsg.instance.vBadgDataList;
    }
    /// <summary>
    /// Runs the tip, three-star reward and save that fOpenSettlementUI puts off when it shows
    /// badges.
    /// </summary>
    public void fCloseBadgeUI()
    {
        if (SceneMsg.instance.fGetTips(vUnlockTipLbl))
        {
            vUnLockPanel.SetActive(true);
            iTween.ScaleTo(vTweenGo,
                iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1f, "easetype", iTween.EaseType.easeOutBounce, "looptype",
                    iTween.LoopType.none));
        }
        if ((int)starNum == 3 && SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene][SceneMsg.instance.vLevelID-1].vPassNum < 1)
        {
            fDimandGoOver();
            fTipShowTween();
        }
        SceneMsg.instance.fSaveFile();
        // Writes the diamond count from fDimandGoOver to disk together with the save file.
        PlayerPrefs.Save();
    }

    private void fCloseUnlock(GameObject go)
    {
        Debug.Log("-----------");
        // Scale is set back to zero so the next ScaleTo to 1 bounces in from nothing.
        vTweenGo.transform.localScale = new Vector3(0f, 0f, 0f);
        vUnLockPanel.SetActive(false);
    }

    /// <summary>
    ///     点击分享
    /// </summary>
    public void fClickShare()
    {
        SoundControl.instance.fPlaySound("key");
        // Toggles the share panel on each click.
        if (vShareUIPanel.activeSelf)
        {
            vShareUIPanel.SetActive(false);
        }
        else
        {
            vShareUIPanel.SetActive(true);
        }
    }

    /// <summary>
    ///     分享确定
    /// </summary>
    public void fShare(GameObject go)
    {
        SoundControl.instance.fPlaySound("key");
        // The clicked object's name must be an integer share type; any other name makes int.Parse
        // throw before the share is sent.
        var shareType = int.Parse(go.name);
        // SceneMsg.shareType is reset to 0 whatever button was pressed; the parsed value is passed
        // straight to the share call instead.
        SceneMsg.instance.shareType = 0;
        //获得分享接口
        ShareToWeChat.instance.fSendShareUrlReqToWeiXin("http://api.spaceranger.example/kjyx", "让《思维擂台》Dr.陈都紧张的游戏，挑战你的空间思维极限！", "空间游侠，让脑力觉醒！", shareType);
    }

    /// <summary>
    ///     下一关
    /// </summary>
    public void fNextLevel()
    {
        // Ignored unless the page is open and not yet left.
        if (vIsTrue)
        {
            vTipShowGo.GetComponent<TweenPosition>().ResetToBeginning();
            vTipShowGo.SetActive(false);
            gameObject.SetActive(false);
            // Levels 1 to 8 move on to the next level in the same scene; from level 9 it returns
            // to level selection through fBackLevel, which also clears vIsTrue.
            if (SceneMsg.instance.vLevelID < 9)
            {
                // fRestore runs before vLevelID is raised, so the analytics timer it ends has the
                // same key as the one fOpenSettlementUI started.
                fSumitRecode();
                fRestore();
                SceneMsg.instance.vLevelID++;
                // An empty entry is added for a newly reached level so that
                // vSceneList[scene][vLevelID - 1] stays in ID order.
                if (!SceneMsg.instance.fCheckContainsLevelID(SceneMsg.instance.vLevelID))
                {
                    SceneMsg.instance.vSceneList[(int)SceneMsg.instance.vScene].Add(new LevelInfo(SceneMsg.instance.vLevelID, 0, 0, 0, 0, 0));
                }
                JalrinoGameController.instance.fUnLoad();
                JalrinoGameController.instance.fStarInit();
            }
            else
            {
                fBackLevel();
            }
            vIsTrue = false;
        }
    }

    /// <summary>
    ///     重试当前关卡
    /// </summary>
    public void fReplayLevel()
    {
        // Sends the record and restores state, then unloads and restarts the same level.
        if (vIsTrue)
        {
            vTipShowGo.GetComponent<TweenPosition>().ResetToBeginning();
            vTipShowGo.SetActive(false);
            fSumitRecode();
            fRestore();
            gameObject.SetActive(false);
            JalrinoGameController.instance.fUnLoad();
            JalrinoGameController.instance.fStarInit();
            vIsTrue = false;
        }
    }

    /// <summary>
    /// Undoes what fOpenSettlementUI set up: the China tint, the page-stay timer and the firework.
    /// </summary>
    private void fRestore()
    {
        if (SceneMsg.instance.vScene == Scene.China)
        {
            SceneMapControl.instance.vSenceBg.color = new Color(1, 1, 1);
        }
        // This key must match the fOnBegin string in fOpenSettlementUI character for character, or
        // the timer is never ended.
        TalkingData.instance.fOnCompleted("场景" + ((int) SceneMsg.instance.vScene + 1) + "关卡" +
                                          SceneMsg.instance.vLevelID + "反馈页面停留");
        Destroy(vFireworkGo);
    }

    /// <summary>
    ///     返回选关界面
    /// </summary>
    public void fBackLevel()
    {
        // Destroying vFireworkGo again after fRestore has no further effect once it is destroyed.
        if (vIsTrue)
        {
            fRestore();
            Destroy(vFireworkGo);
            fSumitRecode();
            gameObject.SetActive(false);
            JalrinoGameController.instance.fBackLevel();
            vIsTrue = false;
        }
    }

    /// <summary>
    /// Sends a "Type" 1 record holding the round and time-string values saved by fOpenSettlementUI.
    /// </summary>
    private void fSumitRecode()
    {
        table = new Hashtable();
        table.Add("LevelRound", vTrial);
        table.Add("Type", 1);
        table.Add("Time", vTimeRecode);
        var convertJson = MiniJSON.jsonEncode(table);
        // The key uses the scene number counted from 1, for example Mexico (enum value 2) becomes
        // "Scene:3".
        SceneMsg.instance.vHttpCommandHander.fSendRecode("Scene:" + ((int)SceneMsg.instance.vScene + 1),
            convertJson);
    }
}
