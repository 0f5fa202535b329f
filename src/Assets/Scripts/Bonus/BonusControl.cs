/*
 * Runs one bonus round. Start creates the pause, store and frame-animation objects, resets every
 * cooperating controller through fEmptyAll, then starts fBang. fBang loads the map for the current
 * chapter and level and waits a second. It then spawns monsters on the enemy modules, enables
 * pepper dragging and starts the timer that Update accumulates. Replay, next trial and exit all go
 * through fEmptyAll first. On a win, fOverOpenWinPannel updates the chapter's progress list in
 * SceneMsg and unlocks the next level. It saves, then chains tweens that end in either the diamond
 * effect or the win panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusControl : MonoBehaviour {

    public static BonusControl instance;

    public GameObject vRefreshPanel;

    public Transform vFloor;
    public Transform vTarget;
    public Transform vCenterPoint;

    public Camera vUICamera;
    public Mode vMode;
    public GameObject vOperationPanel;
    private GameObject vPepperPPrefab;
    private GameObject vScenePrefab;
    private GameObject vFrameAniPrefab;
    public UIButton vPauseGameBtn;

    /// <summary>
    /// Set true by fGameGoPlan and false by fCompleted.
    /// </summary>
    [HideInInspector]
    public bool vMianGameStartBoo = false;
    /// <summary>
    /// True while play runs and false while the pause panel is shown; fClickPauseGmae flips it and
    /// fBang resets it to true.
    /// </summary>
    [HideInInspector]
    public bool vGamePauseBoo = true;
    public GameObject vPeperPlaceHint;
    public bool vPlaceBoo = false;

    /// <summary>
    /// Seconds since fBang's delay ended, advanced in Update only while isTimer is true, and
    /// reported by fSubmitUseTime.
    /// </summary>
    private float vTime;

    public bool isTimer;

    private GameObject m_pausePannel;
    private GameObject m_pause3Dpeper;


    [HideInInspector]
    public bool noOpenPause = false;

    /// <summary>
    /// Starts at 1 and rises by one on each fNextTrail.
    /// </summary>
    private int vLevelSevenNum = 1;

    [HideInInspector]
    public ArrayList m_EnemyUpRotArr = new ArrayList();


    public GameObject vMonsterGo;

    public GameObject vDefeatedPannel;
    public GameObject vWinPannel;
    public GameObject vOver_MhBg;
    public GameObject vWinBg;

    public GameObject vDiamond_Effect;

    /// <summary>
    /// Set by fOverOpenWinPannel to 0 on a level's first clear and 1 on a repeat; fForwardScaleOver
    /// uses it to choose the diamond effect or the win panel.
    /// </summary>
    private int vLastType;

    /// <summary>
    /// Maps a pepper UI entry's m_oldIndex to the type passed to ChiliEntity, in reverse: index 0
    /// gives 3 and index 3 gives 0.
    /// </summary>
    private int[] vTypeList = { 3, 2, 1, 0 };


	void Awake(){

        // Singleton: a later copy removes only its own component.
        if(instance == null){

            instance = this;

		}else{

            Destroy(this);
        }
	
	}
	void Start ()
    {
        vFrameAniPrefab = Instantiate(Resources.Load("Prefabs/FrameAni/BonusThaiFrameAni") as GameObject);


        m_pause3Dpeper = Instantiate(Resources.Load("Prefabs/UI/StopPannelRoot") as GameObject);
        m_pause3Dpeper.SetActive(false);

        m_pausePannel = Instantiate(Resources.Load("Prefabs/UI/BonusPauseGmaeUI") as GameObject);
        SceneMsg.instance.fAsyncInstan("Prefabs/UI/StoreUI", transform, Vector3.zero, Vector3.one);

        m_pausePannel.transform.parent = transform;
        m_pausePannel.transform.localScale = Vector3.one;
        m_pausePannel.transform.localPosition = new Vector3(0, 0, -150);

        m_pausePannel.SetActive(false);

        EventDelegate.Add(vPauseGameBtn.onClick, fClickPauseGmae);

        vTarget = SceneMsg.instance.transform;

        SceneMsg.instance.vLastState = State.GameScenes;

        m_pausePannel.GetComponent<PausePannelEvent>().fInit();

        // Resetting must come before fBang so the previous round's monsters, hint and camera state
        // are gone when the new map loads.
        fEmptyAll();

        StartCoroutine(fBang());
    }

    /// <summary>
    /// Started only for chapter 0. After one second it loads the guidance prefab named after the
    /// level index and parents it to the player object, scaled to match the 540-unit scene.
    /// </summary>
    private IEnumerator IE_AddPlaceHint() {
        yield return new WaitForSeconds(1f);
        vPlaceBoo = true;
        vPeperPlaceHint = Instantiate(Resources.Load("Prefabs/Guidance/GuidingLevel_" + SceneMsg.instance.vLevelIndex) as GameObject);
        vPeperPlaceHint.transform.parent = BonusPlayerControl.instance.transform;
        vPeperPlaceHint.transform.localScale = new Vector3(540, 540, 5);
        vPeperPlaceHint.transform.localPosition = Vector3.zero;
    }

    public void fRemoveGameObject(GameObject obj){

         // Destroy only takes effect at frame end, so childCount stays fixed during the loop and
         // each child is visited once.
         for (int i = 0; i < obj.transform.childCount; i++)
         {
             Destroy(obj.transform.GetChild(i).gameObject);
         }

    }

    public void fNextTrail(){
        fEmptyAll();
        StartCoroutine(fBang());
        vLevelSevenNum++;
    }


    
	/// <summary>
	/// The map name joins chapter and level, for example chapter 1 level 3 gives "Chapter1Level3".
	/// Monsters, dragging, the bulb and the timer start only after the one-second wait.
	/// </summary>
	IEnumerator fBang ()
    {
        if(SceneMsg.instance.vChapterInt == 0)
            StartCoroutine(IE_AddPlaceHint());


        string _levelName = "Chapter" + SceneMsg.instance.vChapterInt + "Level" + SceneMsg.instance.vLevelIndex;
        BonusLoadControl.instance.ShowMapFun(_levelName);


        vGamePauseBoo = true;
        yield return new WaitForSeconds(1f);
        StartCoroutine(fStartVillainLogin());
        BonusPlayerControl.instance.m_peperDragBoo = true;
        BulbControl.Instance.vOpenBulbOff = true;
        noOpenPause = false;
        vTime = 0;
        isTimer = true;
	}

    private void fTimerforUpdate(){
        vTime += Time.deltaTime;
        Debug.Log("Time : " + vTime);
    }
	/// <summary>
	/// Pausing hides the placement hint, map and background effects and stops the timer. It shows
	/// the 3D pause object and the panel labelled with the level number. Resuming reverses each
	/// step. The hand bulb reset and the click sound run in both cases.
	/// </summary>
	public void fClickPauseGmae(){

        if(noOpenPause)return;
        
        vGamePauseBoo = !vGamePauseBoo;

        if(!vGamePauseBoo){

            isTimer = false;

            if(vPeperPlaceHint != null) vPeperPlaceHint.SetActive(false);

            m_pause3Dpeper.SetActive(true);

            m_pausePannel.GetComponent<PausePannelEvent>().vLevelLbl.text = SceneMsg.instance.vLevelIndex + string.Empty;

            m_pausePannel.SetActive(true);
            vPauseGameBtn.gameObject.SetActive(false);
            BonusLoadControl.instance.ShowMap.SetActive(false);
            BonusBgControl.Instance.vEffectParent.SetActive(false);

            BonusPlayerControl.instance.fResetHandBulBul();

        }else{

            isTimer = true;

            if (vPeperPlaceHint != null) vPeperPlaceHint.SetActive(true);
      
            vPauseGameBtn.gameObject.SetActive(true);
            m_pause3Dpeper.SetActive(false);
            m_pausePannel.SetActive(false);
            BonusLoadControl.instance.ShowMap.SetActive(true);
            BonusBgControl.Instance.vEffectParent.SetActive(true);

            BonusPlayerControl.instance.fResetHandBulBul();
        }

        SoundControl.instance.fPlaySound("dianJi", "Audio/bonusaudio/",false);
    }

    public void fSubmitUseTime(){
        isTimer = false;

        // The reported chapter number is vChapterInt + 5, so chapter 0 level 2 is sent as chapter
        // 5; the same offset is used in the begin, complete and fail events.
        TalkingData.instance.fOnEvent("章节" + (SceneMsg.instance.vChapterInt + 5) + "关卡" + SceneMsg.instance.vLevelIndex, vTime + "s,所用时间");
    }
    public void fCompleted(){

        noOpenPause = true;
        vMianGameStartBoo = false;
 
        BonusCameraControll.instence.fCameraToLastCameraSizeEndPoint();

        fAllLookCameraObjects();

        BonusPlayerControl.instance.fPlayerItemMove();
    }
    /// <summary>
    /// Uses the Legacy Transparent/Diffuse shader, looked up by name.
    /// </summary>
    void fAllLookCameraObjects() {

        Shader shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");


        for (int i = 0,max = BonusMADTool.Instance.AllBasicModule.Count; i < max; i++){
           
            // A ray from the module toward the main camera; if it hits anything, the module is
            // treated as hidden and left unchanged.
            if (Physics.Raycast(BonusMADTool.Instance.AllBasicModule[i].transform.position, Camera.main.transform.position - BonusMADTool.Instance.AllBasicModule[i].transform.position)){
                continue; 
            }


            // Modules the player placed keep their look; the rest that passed the ray test get
            // vfront_back set and turn 30 percent opaque.
            bool _placed = false;
            foreach (BonusBasicShowModule _basic in BonusPlayerControl.instance.m_basicModule){

                if (BonusMADTool.Instance.AllBasicModule[i] == _basic)
                {
                    _placed = true; break;
                }
            }

            if (_placed) continue;

            BonusMADTool.Instance.AllBasicModule[i].vfront_back = true;
            BonusMADTool.Instance.AllBasicModule[i].Module.GetComponent<MeshRenderer>().material.shader = shader;
            BonusMADTool.Instance.AllBasicModule[i].Module.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.3f);
        }
    }


    public void fGameGoPlan(){
        vMianGameStartBoo = true;
        BonusCameraControll.instence.fCamraRestore();
        BonusCameraControll.instence.fCameraRestoreSize();
        BonusLoadControl.instance.PlayFun();
    }

    /// <summary>
    /// Starts the map's scale tween and waits one frame before spawning. All crush colliders are
    /// then disabled until fSetEnemyBoxCollider turns them back on.
    /// </summary>
    IEnumerator fStartVillainLogin(){

        BonusLoadControl.instance.ShowMap.GetComponent<TweenScale>().PlayForward();

        yield return 0;
        OnExecuteEnemyStart(BonusMADTool.Instance.ENEMY_INDEX_ARR, EnemyType.EnemyBoss);
        OnExecuteEnemyStart(BonusMADTool.Instance.SMALL_BOSS_INDEX_ARR, EnemyType.SmallBoss);
        OnExecuteEnemyStart(BonusMADTool.Instance.BAG_BOSS_INDEX_ARR, EnemyType.BagBoss);

    
        BonusPlayerControl.instance.vEnemyNumber = m_EnemyUpRotArr.Count;
        foreach (GameObject _obj in  m_EnemyUpRotArr)
        {
            _obj.GetComponent<BonusUIFrameAni>().vCrush.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// The list holds indices into AllBasicModule. Each such module becomes undraggable, takes the
    /// texture at ModulePicture[4] and gets a monster. The timing-begin event fires once per call,
    /// even for an empty list, so three times per round.
    /// </summary>
    void OnExecuteEnemyStart(List<int> list, EnemyType enemyType)
    {
        for (int i = 0; i < list.Count; i++)
        {
 
            BonusBasicShowModule _item = BonusMADTool.Instance.AllBasicModule[list[i]];
            _item.dragBoo = false;

            _item.ChangeModuleTexture(BonusLoadControl.instance.ModulePicture[4]);
            fVillainLogin(_item, enemyType);
        }
        TalkingData.instance.fOnBegin("场景" + (SceneMsg.instance.vChapterInt + 5) + "关卡" + SceneMsg.instance.vLevelIndex + "所用时间");
    }

	private void fVillainLogin(BonusBasicShowModule item, EnemyType enemyType)
	{
		switch (enemyType) {

        case EnemyType.BagBoss:

            fInstanMonster(Instantiate(Resources.Load("Prefabs/Monster/IndMonster") as GameObject), item);
			break;

        case EnemyType.SmallBoss:

            fInstanMonster(Instantiate(Resources.Load("Prefabs/Monster/MexcioMonster") as GameObject),item);
			break;

        case EnemyType.EnemyBoss:

            fInstanMonster(Instantiate(Resources.Load("Prefabs/Monster/ChinaMonster") as GameObject),item);
			break;
		}
	}

    /// <summary>
    /// The spawn point is taken before re-parenting. The new BonusUIFrameAni is filled with
    /// references from the prefab's Monster component. A helper object 0.4 units above the module
    /// is stored as its vPointObj. vMonsterGo ends up holding the last monster spawned.
    /// </summary>
    private void fInstanMonster(GameObject go, BonusBasicShowModule item)
    {
        Vector3 _startPoint = Unit.instance.fGetObjectPoint_B(item.gameObject);
        vMonsterGo = go;
         vMonsterGo.name = "Crush";
         vMonsterGo.AddComponent<BonusUIFrameAni>();
         vMonsterGo.GetComponent<BonusUIFrameAni>().m_EnemyAnimation = vMonsterGo.GetComponent<Monster>().vAni;
        vMonsterGo.GetComponent<BonusUIFrameAni>().vCrush = vMonsterGo.GetComponent<Monster>().vCrush;
        vMonsterGo.GetComponent<BonusUIFrameAni>().vCrush.SetActive(true);
        vMonsterGo.GetComponent<BonusUIFrameAni>().vShadanGo = vMonsterGo.GetComponent<Monster>().vShadowGo;
        vMonsterGo.GetComponent<BonusUIFrameAni>().l_blood = vMonsterGo.GetComponent<Monster>().l_blood;
        vMonsterGo.GetComponent<BonusUIFrameAni>().m_EnemyAnimation.transform.localEulerAngles = new Vector3(0,102,0);
        vMonsterGo.GetComponent<BonusUIFrameAni>().v_lightningSP = vMonsterGo.GetComponent<Monster>().v_lightningSP;
         vMonsterGo.GetComponent<BonusUIFrameAni>().vAlienSingEffect = vMonsterGo.GetComponent<Monster>().vParticle;
         vMonsterGo.GetComponent<BonusUIFrameAni>().m_player = vMonsterGo.GetComponent<Monster>().m_player;

        vMonsterGo.transform.parent = item.gameObject.transform.parent;

        GameObject _pointObj = new GameObject();

        _pointObj.transform.parent = item.transform;
        _pointObj.transform.localPosition = new Vector3(0f, 0.4f, 0f);

        item.vPointObj = _pointObj.transform;


        vMonsterGo.transform.position = _startPoint;
        vMonsterGo.transform.eulerAngles = Vector3.zero;
        vMonsterGo.transform.localScale = Vector3.one;
        m_EnemyUpRotArr.Add(vMonsterGo);
    }

	public void fSetEnemyBoxCollider(){

		foreach (GameObject _obj in  m_EnemyUpRotArr)
		{
            _obj.GetComponent<BonusUIFrameAni>().vCrush.GetComponent<BoxCollider>().enabled = true;
		}

	}
    /// <summary>
    /// With true, each pepper-type module gets a ping-pong TweenColor toward 70% grey, one new
    /// component per call; with false, the first TweenColor found is destroyed.
    /// </summary>
    public void fSetBultBasic(bool boo = true)
    {
        List<int> _list = BonusMADTool.Instance.GET_PeperTypeIndex;
        for (int i = 0; i < _list.Count; i++)
        {
            BonusBasicShowModule _item = BonusMADTool.Instance.AllBasicModule[_list[i]];
             if (boo)
             {
                 TweenColor _tween = _item.Module.gameObject.AddComponent<TweenColor>();
                 _tween.to = new Color(0.7f,0.7f,0.7f);
                 _tween.style = UITweener.Style.PingPong;
             }
             else 
             {
                 if (_item.Module.GetComponent<TweenColor>() != null)
                 {
                     Destroy(_item.Module.GetComponent<TweenColor>());
                 }
             }
        }
    }

    /// <summary>
    /// Common reset for Start, next trial, replay and exit. Pausing is blocked first and the
    /// monster list cleared. The map, bulb, background, camera, sound and player controllers are
    /// then reset, and the hint is destroyed. Unused assets are unloaded last, after those destroys
    /// are queued.
    /// </summary>
    public void fEmptyAll(){

        vPlaceBoo = false;

        noOpenPause = true;
        m_EnemyUpRotArr.Clear();
        BonusLoadControl.instance.fClear();

        vTarget.parent = null;

        vCenterPoint.parent = null;

        BonusLoadControl.instance.ShowMap.GetComponent<TweenScale>().ResetToBeginning();
        BulbControl.Instance.fInit();

        BonusLoadControl.instance.ShowMap.transform.position = Vector3.zero;

        BonusBgControl.Instance.fInit();
        BonusCameraControll.instence.fInitCameraPoinSize();
      

        SoundControl.instance.fInit();
        BonusPlayerControl.instance.fInit();
        fClearPeperPlaceHint();
        
        if (vPeperPlaceHint != null) {
            vPeperPlaceHint.GetComponent<GuigeControl>().fRemoveChild();
        }
        Resources.UnloadUnusedAssets();
    }

    public void fExcGame(){

        fEmptyAll();
        SceneMsg.instance.vLastState = State.LevelScene;
        Application.LoadLevel("BonusLevel");
    }

    /// <summary>
    /// vGamePauseBoo is cleared here and set back to true at the start of fBang.
    /// </summary>
    public void fReplayTrial (){

        fEmptyAll();

        vGamePauseBoo = false;
        BonusFrameAniControl.instance.OnInit();
        StartCoroutine(fBang());
    }

    public void fOverOpenDefeatedPannel(bool key) {
        if (SceneMsg.instance.vMusic){
                    SoundControl.instance.fStopBgAudio(false);
                }
        BulbControl.Instance.gameObject.SetActive(false);
        vDefeatedPannel.SetActive(key);
        vOver_MhBg.SetActive(key);
        if (key) vOver_MhBg.GetComponent<OverPannelMH_bg>().fSetMH_BG();
        TalkingData.instance.fOnFaildWithCause("场景" + (SceneMsg.instance.vChapterInt + 5) + "关卡" + SceneMsg.instance.vLevelIndex + "所用时间", "未攻击成功!");

        SoundControl.instance.fPlaySound("shibai", "Audio/bonusaudio/", false);
    }

    /// <summary>
    /// If the level has an entry with diamond type 0, it becomes 1, vLastType becomes 0 and the
    /// next level is added. An existing type 1 only sets vLastType to 1. A missing entry is
    /// appended as LevelInfo(index, 1), followed by the next level. Entries are read at vLevelIndex
    /// - 1, so list order must match level numbers.
    /// </summary>
    public void fOverOpenWinPannel(bool key)
    {
        if (SceneMsg.instance.vMusic)
        {
            SoundControl.instance.fStopBgAudio(false);
        }
        if (vDiamond_Effect == null)
            vDiamond_Effect = Instantiate(Resources.Load("Prefabs/UI/Diamond_Effect") as GameObject);
        else
            vDiamond_Effect.SetActive(true);
        vDiamond_Effect.transform.position = new Vector3(100, 0, 0);
        Instantiate(Resources.Load("Prefabs/Firework01_Loop") as GameObject);

        vWinBg.SetActive(true);
        vWinBg.GetComponent<TweenScale>().PlayForward();
        vWinBg.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
        vOver_MhBg.SetActive(key);

        Debug.Log("-----------------------");
        if ( SceneMsg.instance.fCheckContainsBonusLevelID(SceneMsg.instance.vLevelIndex) )
        {
            // For example, a chapter holding levels 1 to 3, with level 3 at type 0: winning level
            // 3 sets it to 1 and appends LevelInfo(4, 0), so fAddLevel later shows levels 1 to 3
            // open and 4 current.
            if (SceneMsg.instance.vBonusSceneList[SceneMsg.instance.vChapterInt][SceneMsg.instance.vLevelIndex - 1].vDiamandType == 0) 
            {
                Debug.Log("---------1--------------");
                SoundControl.instance.fPlaySound("tongguan2", "Audio/bonusaudio/", false);
                vLastType = 0;
                SceneMsg.instance.vBonusSceneList[SceneMsg.instance.vChapterInt][SceneMsg.instance.vLevelIndex - 1].vDiamandType = 1;
                fAddNextLevel();
            }
            else
            {
                Debug.Log("-----------2------------");
                SoundControl.instance.fPlaySound("tongguan", "Audio/bonusaudio/", false);
                vLastType = 1;
            }
        }
        else 
        {
            Debug.Log("------------3-----------");
            vLastType = 0;
            SceneMsg.instance.vBonusSceneList[SceneMsg.instance.vChapterInt].Add(new LevelInfo(SceneMsg.instance.vLevelIndex, 1));
            fAddNextLevel();
        }

        Invoke("fForwardScaleOver", 0.6f);

        TalkingData.instance.fOnCompleted("场景" + (SceneMsg.instance.vChapterInt + 5) + "关卡" + SceneMsg.instance.vLevelIndex + "所用时间");
        TalkingData.instance.fSetLevel(SceneMsg.instance.fGetBonusLevelNum());
        SceneMsg.instance.fSaveBonusFile();
        if (key) vOver_MhBg.GetComponent<OverPannelMH_bg>().fSetMH_BG();
    }

    /// <summary>
    /// Appends the following level with diamond type 0, except after level vLevelCountXu (4) in
    /// chapter 0 or level 24 in other chapters.
    /// </summary>
    private void fAddNextLevel() {
        if (SceneMsg.instance.vChapterInt == 0)
        {
            if (SceneMsg.instance.vLevelIndex != BonusLevelControl.vLevelCountXu)
            {
                SceneMsg.instance.vBonusSceneList[SceneMsg.instance.vChapterInt].Add(new LevelInfo(SceneMsg.instance.vLevelIndex + 1, 0));
            }
        }
        else {
            if (SceneMsg.instance.vLevelIndex != 24)
            {
                SceneMsg.instance.vBonusSceneList[SceneMsg.instance.vChapterInt].Add(new LevelInfo(SceneMsg.instance.vLevelIndex + 1, 0));
            }
        }
    }

    /// <summary>
    /// Runs 0.6 s after the win. It switches the win background tween to play once in reverse, then
    /// goes on to the diamond effect or the win panel based on vLastType.
    /// </summary>
    private void fForwardScaleOver() {
        vWinBg.GetComponent<TweenScale>().style = UITweener.Style.Once;
        vWinBg.GetComponent<TweenScale>().PlayReverse();
        if (vLastType == 0)
        {
            vWinBg.GetComponent<TweenScale>().SetOnFinished(fReverseScaleOver);
        }
        else 
        {
            vWinBg.GetComponent<TweenScale>().SetOnFinished(fPlaySettem);
        }
    }

    /// <summary>
    /// Collects pepper entries with a count above 0, for example m_oldIndex 1 with 2 left gives
    /// ChiliEntity(2, 2), and passes them to the diamond effect.
    /// </summary>
    private void fReverseScaleOver() {
       
        List<ChiliEntity> list = new List<ChiliEntity>();
        for (int j = 0, max = BonusPlayerControl.instance.m_peperUiList.Count; j < max; j++)
        {
            Debug.Log("peperNumber : " + BonusPlayerControl.instance.m_peperUiList[j].m_peperNumber);
            if (BonusPlayerControl.instance.m_peperUiList[j].m_peperNumber > 0)
            {
                list.Add(new ChiliEntity(vTypeList[BonusPlayerControl.instance.m_peperUiList[j].m_oldIndex], BonusPlayerControl.instance.m_peperUiList[j].m_peperNumber));
            }
        }
        vDiamond_Effect.GetComponent<DiaEffControl>().fOpenDiaEff(list);
    }

    public void fPlaySettem() {
        vWinPannel.SetActive(true);
    }
    /// <summary>
    /// Destroys the hint's separate animator object before the hint itself, then clears the
    /// reference and vPlaceBoo.
    /// </summary>
    public void fClearPeperPlaceHint() {
        if (vPeperPlaceHint != null)
        {
            if (vPeperPlaceHint.GetComponent<GuigeControl>().vWoldAnimator != null)
            {
                Destroy(vPeperPlaceHint.GetComponent<GuigeControl>().vWoldAnimator.gameObject);
            }
            Destroy(vPeperPlaceHint);
            vPeperPlaceHint = null;
            vPlaceBoo = false;
        }
    }

    /// <summary>
    /// The timer advances only between fBang's start and a pause, submit or reset.
    /// </summary>
    void Update()
    {
        if (isTimer)
        {
            fTimerforUpdate();
        }
    }
}
