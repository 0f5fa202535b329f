/*
 * Runs the player side of a bonus round. It builds the pepper picker UI from a digit string and
 * lets the player drag peppers onto basic modules. When the burn button fires, it drops unplaced
 * peppers, plays each pepper's attack and attaches a bomb object to its module. It then works
 * through the modules one at a time, triggering lightning, cross bombs or moving boxes, and ends
 * by opening the win or defeat panel. m_chilipeperList and m_basicModule are removed from by index
 * together, and m_peperDragYet allows only one pepper to be dragged at a time. Other singletons
 * supply the shared state: BonusControl, BulbControl, BonusCameraControll and BonusMADTool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 
 
public class BonusPlayerControl : MonoBehaviour
{

    /// <summary>
    /// Singleton set in Awake; the first instance wins and later copies remove their own component.
    /// </summary>
    public static BonusPlayerControl instance;

    public List<PeperUiItem> m_peperUiList = new List<PeperUiItem>();

    public List<BonusChiliPeper> m_chilipeperList = new List<BonusChiliPeper>();

    public List<BonusBasicShowModule> m_basicModule = new List<BonusBasicShowModule>();

    public Camera m_UIcamera;
    public PeperItem[] m_peperPrefabArr;
    public GameObject m_PeperPrefab;
    int m_peperSelectIndex = 0;

    /// <summary>
    /// The pepper being dragged; it is null whenever no drag is in progress.
    /// </summary>
    public GameObject m_peperCurrentObj = null;
    /// <summary>
    /// Master switch for dragging; fInit and fPlayItemBurm clear it.
    /// </summary>
    public bool m_peperDragBoo = false;
    /// <summary>
    /// True when no drag is in progress; fAddCurrentPeper clears it and foverResetCurrent sets it
    /// again.
    /// </summary>
    public bool m_peperDragYet = true;

    public UIButton m_peperBurmButton;
    public GameObject m_bombPrefab;
    public GameObject m_bomb;
    public GameObject m_lightning;
    public GameObject m_palm;

    public enum Peper
    {
        Common,
        shove,
        Lightning,
        Cross
    }

    /// <summary>
    /// UI item that started the current drag; its count goes down only when the pepper lands on a
    /// module.
    /// </summary>
    PeperUiItem vCurrentPeper;
    /// <summary>
    /// Position in m_basicModule of the next module fPlayNextFunction will play; fInit resets it.
    /// </summary>
    int v_basicIndex = 0;

    /// <summary>
    /// Checked at the end of playback: zero opens the win panel, anything else opens the defeat
    /// panel.
    /// </summary>
    public int vEnemyNumber = 0;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Destroys only this component, not its GameObject.
            Destroy(this);
        }
    }
    private void Start()
    {
        // Clicking the burn button ends placement and starts playback through fPlayItemBurm.
        EventDelegate.Add(m_peperBurmButton.onClick, fPlayItemBurm);
    }
    public void fInit()
    {
        // Stops pending playback coroutines so they cannot act on the state being reset below.
        StopAllCoroutines();
        fResetHandBulBul();
        v_basicIndex = 0;
        m_peperDragBoo = false;
        m_peperDragYet = true;
        if (m_peperCurrentObj != null)
        {
            Destroy(m_peperCurrentObj);
            m_peperCurrentObj = null;
        }
        // UI items are only hidden, not destroyed, because they are the m_item_control objects of
        // m_peperPrefabArr that fProducePlayerUI reuses.
        foreach (PeperUiItem item in m_peperUiList)
        {
            item.gameObject.SetActive(false);
        }
        m_peperUiList.Clear();
 
        for (int i = 0; i < m_chilipeperList.Count; i++)
        {
            // Entries can be null after fRemoveAtPeper, so they are checked before destroying.
            if (m_chilipeperList[i] != null)
            {
                Destroy(m_chilipeperList[i].gameObject);
            }
        }
        m_chilipeperList.Clear();
        m_basicModule.Clear();
    }
    public void fAddCurrentPeper(PeperUiItem peperItem)
    {
        // Both gates must pass: dragging is enabled and no other pepper is already being dragged.
        if (!m_peperDragBoo){return;}
        if (!m_peperDragYet) { return; }
        m_peperDragYet = false; 
        vCurrentPeper = peperItem; 
        // m_oldIndex is the item's position in m_peperPrefabArr, so the matching prefab is
        // spawned.
        m_peperCurrentObj = Instantiate(m_peperPrefabArr[peperItem.m_oldIndex].m_prefab);
        m_peperCurrentObj.AddComponent<BonusChiliPeper>();
        m_peperCurrentObj.GetComponent<BonusChiliPeper>().m_animator = m_peperCurrentObj.GetComponent<Chili>().mator;
        m_peperCurrentObj.GetComponent<BonusChiliPeper>().v_myMesh = m_peperCurrentObj.GetComponent<Chili>().vBody;
        // Passes the current list count, which is the index the pepper takes if foverResetCurrent
        // appends it.
        m_peperCurrentObj.GetComponent<BonusChiliPeper>().fInit(m_chilipeperList.Count, m_peperPrefabArr[peperItem.m_oldIndex].m_type, peperItem.m_index);
        // Turns off the colliders of every other placed pepper while this one is dragged;
        // fshowPeperAll turns them back on.
        fensconcePeperAll(m_peperCurrentObj.GetComponent<BonusChiliPeper>());
        m_peperCurrentObj.GetComponent<BonusChiliPeper>().fcurrentChiliMove();
        m_peperCurrentObj.GetComponent<BonusChiliPeper>().fcurrentChiliMove();
    }
    public void foverResetCurrent()
    {
        if (m_peperCurrentObj == null){return;}
        if (vCurrentPeper == null){return;}
        if (m_peperDragYet) { return; }
        // A null oldBasic means the pepper was dropped off any module, so it is discarded and the
        // others become selectable again.
        if (m_peperCurrentObj.GetComponent<BonusChiliPeper>().oldBasic == null)
        {
            fshowPeperAll();
            Destroy(m_peperCurrentObj);
            m_peperCurrentObj = null;
            m_peperDragYet = true;
        }
        else
        {
            // On a module, the pepper is kept, its UI count goes down and the drag slot is freed.
            m_chilipeperList.Add(m_peperCurrentObj.GetComponent<BonusChiliPeper>());
            vCurrentPeper.fUpdatePeperNumber(true);
            vCurrentPeper = null;
            m_peperCurrentObj.GetComponent<BonusChiliPeper>().fUp();
            m_peperCurrentObj = null;
            m_peperDragYet = true;
              
        }
        // While BonusControl.instance.vPlaceBoo is false, the burn button's visibility is
        // refreshed.
        if (!BonusControl.instance.vPlaceBoo)
        {
            fresetShowGoBtn();
        }
    }
    public void fcurrentMove()
    {
        if (m_peperCurrentObj != null)
        {
            m_peperCurrentObj.GetComponent<BonusChiliPeper>().fcurrentChiliMove();
        }
    }

    /// <summary>
    /// Each character is a digit count for the prefab at the same index. For "203": index 0 gets
    /// count 2 and m_index 0; index 1 is hidden and hiddenNum becomes 1; index 2 gets count 3 and
    /// m_index 1. int.Parse throws on a non-digit, and a string longer than m_peperPrefabArr runs
    /// past the array.
    /// </summary>
    public void fProducePlayerUI(string peperStr)
    { 
        m_peperUiList.Clear();
        int hiddenNum = 0;
        for (int i = 0; i < peperStr.Length; i++)
        {
            int peperNumber = int.Parse(peperStr.Substring(i, 1));
            if (peperNumber == 0)
            {
                hiddenNum++;
                 
                m_peperPrefabArr[i].m_item_control.gameObject.SetActive(false);
            }
            else {
                m_peperPrefabArr[i].m_item_control.m_oldIndex = i;
                m_peperPrefabArr[i].m_item_control.m_index = i - hiddenNum;
                m_peperPrefabArr[i].m_item_control.m_peperNumber = peperNumber;
                m_peperPrefabArr[i].m_item_control.m_peperConstNumber = peperNumber;
                m_peperPrefabArr[i].m_item_control.fSetPeperNum();
                m_peperUiList.Add(m_peperPrefabArr[i].m_item_control);
                // Runs once per added item, so the layout is rebuilt after every addition.
                frefreshPeperUIList();
            }
        }
    }
    /// <summary>
    /// Shows items with a count above zero, 180 units apart in list order, and hides empty ones.
    /// For counts 2, 0, 1 the visible items sit at x 0 and x 180.
    /// </summary>
    public void frefreshPeperUIList()
    {
        int index = 0;
        foreach (PeperUiItem item in m_peperUiList) {
            if (item.m_peperNumber > 0)
            {
                item.gameObject.SetActive(true);
                item.transform.localPosition = new Vector3(index * 180, 0,0);
                index++;
            }
            else { 
                item.gameObject.SetActive(false);
            }
        }
        if (!BonusControl.instance.vPlaceBoo)
        {
            fresetShowGoBtn();
        }
    }
    public void fAddPeperUiList(int index)
    {
        // index points into m_peperUiList, not into m_peperPrefabArr.
        m_peperUiList[index].m_peperNumber++;
        m_peperUiList[index].fSetPeperNum();
        frefreshPeperUIList();
    }

    /// <summary>
    /// Ends the placement phase: dragging is turned off, any pepper still being dragged is
    /// destroyed, this object and the button are hidden, and delayed playback starts.
    /// </summary>
    public void fPlayItemBurm()
    {
        m_peperDragBoo = false;
      
        BulbControl.Instance.vOpenBulbOff = false;
        BulbControl.Instance.fInit();
        BonusCameraControll.instence.fCameraToCameraSizeEndPoint();
        if (m_peperCurrentObj != null)
        {
 
            Destroy(m_peperCurrentObj);
            m_peperCurrentObj = null;
        } 
        StartCoroutine(OnDifferenceTimePlayItemBurm());
        BonusLoadControl.instance.fSetActive(gameObject, false);
        m_peperBurmButton.gameObject.SetActive(false);
        BonusCameraControll.instence.vHandleBoo = false;
        fResetHandBulBul();
    }
    IEnumerator OnDifferenceTimePlayItemBurm()
    {  
        yield return new WaitForSeconds(0.5f);
        
        // Walks backward because fRemoveAtPeperAndBasic shifts later entries. Peppers with no
        // module, or with vDrag false, are removed together with the module entry at their
        // m_peperIndex.
        for (int i = m_chilipeperList.Count - 1; i >= 0; i--)
        {
            BonusChiliPeper _item = m_chilipeperList[i];
            if (_item.oldBasic == null || !_item.vDrag)
            { 
                if (_item.oldBasic != null) {
                    _item.oldBasic.fSetModuleColor(false);
                }
                instance.fRemoveAtPeperAndBasic(_item.m_peperIndex);
                Destroy(_item.gameObject); 
            }
        }
 
        fshowPeperAll();
        if (m_chilipeperList.Count > 0) Debug.Log("m_chilipeperList.count : " + m_chilipeperList.Count +"|"+ m_chilipeperList[0].m_oldIndex);
        // Each remaining pepper attacks, and 0.9 s later its module gets a bomb. With 3 peppers,
        // fGameGoPlan runs after 0.5 + 2.7 + 1 = 4.2 s.
        for (int i = 0; i < m_chilipeperList.Count; i++)
        {
            m_chilipeperList[i].oldBasic.fSetModuleColor(false);
            m_chilipeperList[i].fattack();
            yield return new WaitForSeconds(0.9f);
            fjudgeBombTypeaddBox(m_chilipeperList[i]);
        }
        yield return new WaitForSeconds(1f);
        BonusControl.instance.fGameGoPlan();
    }
    public void fPlayerItemMove()
    {
        // Nothing is scheduled when there are no modules.
        if (m_basicModule.Count <= 0) {
            return;
        }
        StartCoroutine(IE_PlayerItemMoveTime());
    }
    IEnumerator IE_PlayerItemMoveTime()
    {
        yield return new WaitForSeconds(1f);
        BonusControl.instance.fSetBultBasic(false);
        BonusControl.instance.fSetEnemyBoxCollider();
        fPlayNextBasicModel();
    }
    /// <summary>
    /// Parents a bomb to the pepper's module at scale (0.2, 1, 0.2) and points its collision model
    /// at the module. Lightning and Cross add a child effect and copy its BasicBomb references onto
    /// the parent bomb. shove adds a palm under the module. Common only starts a frame animation.
    /// </summary>
    private void fjudgeBombTypeaddBox(BonusChiliPeper peper)
    {
        BonusBasicShowModule _module = peper.oldBasic;
        GameObject bomb = GameObject.Instantiate(m_bombPrefab);
        _module.v_bomb = bomb;
        bomb.transform.parent = _module.transform;
        bomb.transform.localPosition = Vector3.zero;
        bomb.transform.localRotation = Quaternion.identity;
        bomb.transform.localScale = new Vector3(0.2f,1,0.2f);
        bomb.GetComponent<BonusCollistion>().model = _module.Module;
        if (_module.m_basicType == Peper.Lightning)
        {
            GameObject lightning = GameObject.Instantiate(instance.m_lightning);
            lightning.transform.parent = _module.v_bomb.transform;
            lightning.transform.localPosition = new Vector3(0, 0.1f, 0f);
            lightning.transform.localRotation = Quaternion.identity;
            lightning.transform.localScale  = Vector3.one;
            bomb.GetComponent<BasicBomb>().v_railGun = lightning.GetComponent<BasicBomb>().v_railGun;
            bomb.GetComponent<BasicBomb>().v_shlowPoint = lightning.GetComponent<BasicBomb>().v_shlowPoint;
        }
        else if (_module.m_basicType == Peper.Cross)
        {
            GameObject crossBomb = GameObject.Instantiate(instance.m_bomb);
            // Only the Cross type tints its module.
            _module.Module.GetComponent<MeshRenderer>().material.color = new Color(1f, 0.65f, 0.65f);
            crossBomb.transform.parent = _module.v_bomb.transform;
            crossBomb.transform.localPosition = new Vector3(0, 0.1f, 0f);
            crossBomb.transform.localRotation = Quaternion.identity;
            crossBomb.transform.localScale = Vector3.one;
            bomb.GetComponent<BasicBomb>().v_railGun = crossBomb.GetComponent<BasicBomb>().v_railGun;
            bomb.GetComponent<BasicBomb>().v_shlowPoint = crossBomb.GetComponent<BasicBomb>().v_shlowPoint;
            bomb.GetComponent<BasicBomb>().v_bombCub = crossBomb.GetComponent<BasicBomb>().v_bombCub;
        }
        else if (_module.m_basicType == Peper.shove)
        {
            GameObject palm = GameObject.Instantiate(instance.m_palm);
            palm.transform.parent = _module.transform;
            palm.transform.localPosition = new Vector3(0, 0.1f, 0f);
            palm.transform.localRotation = Quaternion.identity;
        }
        else {
            BonusFrameAniControl.instance.fStarFrameAni(_module.Module);
        }
    }
    
    public void fPlayNextBasicModel()
    {
        StartCoroutine(IE_PlayNextTimerDelay());
    }
    IEnumerator IE_PlayNextTimerDelay()
    {
        yield return new WaitForSeconds(0.5f);
        fPlayNextFunction();
    }

    /// <summary>
    /// Plays one module per call and moves the index on. Lightning and Cross fire straight through
    /// BonusCollistion. Common and shove clone the module's Box and hand it to the bomb as a moving
    /// object. Once every module is done, the end panel coroutine runs.
    /// </summary>
    void fPlayNextFunction()
    {

        if (v_basicIndex >= m_basicModule.Count)
        {
            StartCoroutine(IE_OpenPannel());
            return;
        }
        BonusBasicShowModule _basic = m_basicModule[v_basicIndex];
        
        if (_basic.m_basicType == Peper.Lightning)
        {
            _basic.v_bomb.GetComponent<BonusCollistion>().fLightning();
           
        }
        else if (_basic.m_basicType == Peper.Cross)
        {
            _basic.v_bomb.GetComponent<BonusCollistion>().frayGetFrontObj();
            _basic.v_bomb.GetComponent<BonusCollistion>().fbomb();
        }
        else
        {
            if (_basic.m_basicType == Peper.Common)
            {

                SoundControl.instance.fPlaySound("yidong", "Audio/bonusaudio/", false);

            }
            else if (_basic.m_basicType == Peper.shove) {
                SoundControl.instance.fPlaySound("tuidong", "Audio/bonusaudio/", false);
            }
            // The Box is moved up to the module's parent before it is cloned.
            _basic.Box.transform.parent = _basic.transform.parent;
            GameObject box = GameObject.Instantiate(_basic.Box);

            box.AddComponent<BulletItem>();
            box.name = "boxTwo";
            // The clone is first placed under the module so the zero position, identity rotation
            // and 0.7 scale are module-relative. It is then moved under the bomb, and Unity's
            // parent setter keeps the world placement.
            box.transform.parent = _basic.transform;
            box.transform.localPosition = Vector3.zero;
            box.transform.localRotation = Quaternion.identity;
            box.transform.localScale = new Vector3(0.7f, 1, 0.7f);
            box.transform.parent = _basic.v_bomb.transform;
            _basic.v_bomb.GetComponent<BonusCollistion>().v_twoBox = box;
            // Kinematic and without gravity, so code moves it rather than physics, while it still
            // gets collision events.
            Rigidbody _rigidbody = box.AddComponent<Rigidbody>();
            _rigidbody.useGravity = false;
            _rigidbody.isKinematic = true;
            _basic.v_bomb.GetComponent<BonusCollistion>().frayGetFrontObj();
            _basic.v_bomb.GetComponent<BonusCollistion>().isMove = true;
        }
        v_basicIndex++;
    }

    IEnumerator IE_OpenPannel()
    {
        // The use time is submitted before the 1.5 s pause that leads to the result panel.
        BonusControl.instance.fSubmitUseTime();

        yield return new WaitForSeconds(1.5f); 
        if (vEnemyNumber == 0)
        {
            BonusControl.instance.fOverOpenWinPannel(true);
        }
        else {
            BonusControl.instance.fOverOpenDefeatedPannel(true);
        }
        
    }

    /// <summary>
    /// Marked serializable so the Inspector can edit m_peperPrefabArr entries.
    /// </summary>
    [System.Serializable]
    public class PeperItem
    {
        public GameObject m_prefab;
        public PeperUiItem m_item_control;
        public Peper m_type;
    }

    /// <summary>
    /// Removes the same index from both lists, then renumbers m_peperIndex so every pepper's index
    /// again equals its list position.
    /// </summary>
    public void fRemoveAtPeperAndBasic(int index)
    {
        m_chilipeperList.RemoveAt(index);
        m_basicModule.RemoveAt(index);
        for (int i = 0; i < m_chilipeperList.Count; i++)
        {
            BonusChiliPeper _peper = m_chilipeperList[i];
            _peper.m_peperIndex = i;
        }
    }
    public void fRemoveAtPeper(int index)
    { 
        // Clears the slot without shrinking the list, so the indices of the other peppers stay the
        // same.
        m_chilipeperList[index] = null;
    }
    public void fresetShowGoBtn()
    {
        // The button shows only when at least one pepper is in the list.
        if (m_chilipeperList.Count >= 1)
        {
            m_peperBurmButton.gameObject.SetActive(true);
        }
        else
        {
            m_peperBurmButton.gameObject.SetActive(false);
        }
    }
    public void fensconcePeperAll(BonusChiliPeper peper)
    {
        for (int i = 0; i < m_chilipeperList.Count; i++)
        {
            BonusChiliPeper _peper = m_chilipeperList[i];
            if (_peper == peper)
            {
                continue;
            } 
            _peper.GetComponent<BoxCollider>().enabled = false;
        }
    }
    public void fshowPeperAll()
    {
        for (int i = 0; i < m_chilipeperList.Count; i++)
        {
            BonusChiliPeper _peper = m_chilipeperList[i];
            _peper.GetComponent<BoxCollider>().enabled = true;
        }
    }
    /// <summary>
    /// Rebuilds a placement from BonusMADTool. Each value of typelist is a type from 1 to 4 that
    /// picks a prefab, and the matching indexlist entry picks the module. Each pepper stands at its
    /// module's x and z with y 0, and the module takes the prefab's type.
    /// </summary>
    public void fAddPeperToBasic()
    {
        foreach (BonusChiliPeper item in m_chilipeperList) {
            item.oldBasic.fSetModuleColor(false);
            Destroy(item.gameObject); 
        }
        m_chilipeperList.Clear();
        m_basicModule.Clear();
        List<int> typelist = BonusMADTool.Instance.GET_PeperType;
        List<int> indexlist = BonusMADTool.Instance.GET_PeperTypeIndex;
        int[] peperType = new int[] { 0, 0, 0, 0 };
        for (int i = 0; i < typelist.Count; i++) {
            GameObject _peper = Instantiate(m_peperPrefabArr[typelist[i]-1].m_prefab);
            peperType[typelist[i]-1]++;
            BonusBasicShowModule _basic = BonusMADTool.Instance.AllBasicModule[indexlist[i]];
            _peper.AddComponent<BonusChiliPeper>();
            _peper.GetComponent<BonusChiliPeper>().m_animator = _peper.GetComponent<Chili>().mator;
            _peper.GetComponent<BonusChiliPeper>().oldBasic = _basic;
            _peper.GetComponent<BonusChiliPeper>().v_myMesh = _peper.GetComponent<Chili>().vBody;
            _peper.transform.position = new Vector3(_basic.transform.position.x, 0, _basic.transform.position.z);
            _basic.m_basicType = m_peperPrefabArr[typelist[i] - 1].m_type;
            _peper.GetComponent<BonusChiliPeper>().m_animator.Play("Idel");
            m_chilipeperList.Add(_peper.GetComponent<BonusChiliPeper>());
            _basic.fSetModuleColor(true);
            m_basicModule.Add(_basic);
        }
        // UI counts go back to their starting values before the used peppers are subtracted.
        foreach (PeperUiItem item in m_peperUiList) {
            item.m_peperNumber = item.m_peperConstNumber;
            item.gameObject.SetActive(false);
        }
        // Subtracts each used type from the next UI item in order, counting only used types. For
        // typelist {1, 1, 3}, peperType is {2, 0, 1, 0}, so item 0 loses 2 and item 1 loses 1.
        int peperUiIndex = 0;
        for (int i=0;i<4;i++) {
            if (peperType[i] > 0) {
                m_peperUiList[peperUiIndex].m_peperNumber -= peperType[i];
                peperUiIndex++;
            }
        }
        // Starts playback right away, as if the burn button had been pressed.
        fPlayItemBurm();

    }
    public void fAddHandBulBul()
    {
        // Loads the guide hand from Resources and places it beside the burn button;
        // fResetHandBulBul removes it.
        vGuidingHand = GameObject.Instantiate(Resources.Load("Prefabs/Guide/GuidingAnimationDirectHand") as GameObject);
        vGuidingHand.transform.parent = m_peperBurmButton.transform.parent;
        vGuidingHand.transform.localPosition = Vector3.zero;
        vGuidingHand.transform.localScale = Vector3.one;
    }
    GameObject vGuidingHand = null;
    public void fResetHandBulBul()
    {
        if (vGuidingHand != null)
        {
            // The placement hint is cleared only when a hand exists.
            BonusControl.instance.fClearPeperPlaceHint();
            Destroy(vGuidingHand);
            vGuidingHand = null;
        }
    }
    /// <summary>
    /// Moves every UI item to z 0, then brings one to z -600. With index 1 and items active,
    /// inactive, active: at i=1 hiddenNum becomes 1, and at i=2 it matches 1 + 1, so item 2 (the
    /// second visible one) is moved.
    /// </summary>
    public void fSetPeper3DUiPoint(int index = -1)
    {

        for (int i = 0; i < m_peperUiList.Count; i++) {
            m_peperUiList[i].transform.localPosition = new Vector3(m_peperUiList[i].transform.localPosition.x, m_peperUiList[i].transform.localPosition.y, 0);
        }
        int hiddenNum = 0;
        for (int i = 0; i < m_peperUiList.Count; i++) {
            if (!m_peperUiList[i].gameObject.activeInHierarchy) {
                hiddenNum++;
            }
            if (i == hiddenNum + index) {
                m_peperUiList[hiddenNum + index].transform.localPosition = new Vector3(m_peperUiList[hiddenNum + index].transform.localPosition.x, m_peperUiList[hiddenNum + index].transform.localPosition.y, -600);
            }
        } 

    }
}
