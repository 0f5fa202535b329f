/*
 * Builds a bonus-level map from a text resource holding JSON under ShowMap, then drives the fold
 * animation that turns its areas one after another. ShowMapFun runs a fixed pipeline.
 * ReadJsonToMap fills the parsed fields. DrawAxisFun turns every axis entry into a pivot point and
 * a rotation axis. SpawnedAreaParent builds nested area objects and groups them into playback
 * steps, and CreateTileMap places tiles under those areas. OnRandomEnemy copies enemy and item
 * indices into BonusMADTool. PlayFun starts playback with the last group, PlayNextFun turns one
 * further area per call, and fClear resets all shared state before another map is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusLoadControl : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the first component that wakes, and any later duplicate removes itself.
    /// CreateBasicTileMap reads ModulePicture through this field rather than through this.
    /// </summary>
    public static BonusLoadControl instance;

    /// <summary>
    /// Root of every generated area, tile and axis marker. ShowMapFun activates it, and fClear
    /// destroys its children.
    /// </summary>
    public GameObject ShowMap;
    public GameObject ShowAxis;
    private GameObject squarePrefab;            // 方形砖块
    private GameObject equTrianglePrefab;       // 正三角形砖块
    private GameObject isoTrianglePrefab;       // 顶角为直角的等腰三角形
    private GameObject showPlayerPrefab;        // 玩家区域
    private GameObject showNormalPrefab;        // 道具区域
    private GameObject showEnemyPrefab;         // 怪兽区域
    private GameObject trianglePrefab;          // 自由三角形砖块
    private GameObject hexagonPrefab;           // 六边形砖块
    private GameObject octagonPrefab;           // 八边形砖块
    private GameObject halfSquPrefab;           // 半方形砖块
    // 地图读取出来的数据
    private ArrayList mapShape;             // 地图形状
    private ArrayList mapPosition;          // 地图位置
    /// <summary>
    /// Per-tile position triples split out of mapPosition. Index i lines up with the tile index
    /// used in mapShape, areaMark, tileModeLabel, tileModelScale and tileAreaProb. Raw values are
    /// divided by MADConst.POSITION_FACTOR before use.
    /// </summary>
    private ArrayList[] tileMapPosition;    // 砖块位置
    private ArrayList mapRotation;          // 地图旋转
    private ArrayList[] tileMapRotation;    // 砖块旋转
    private ArrayList pointFirst;           // 轴的第1点
    /// <summary>
    /// The axis arrays are parallel. Index i of the point, mark, shape and rotation lists all
    /// describe the same axis between two tiles.
    /// </summary>
    private ArrayList[] axisPointFirst;     // 轴的第1点
    private ArrayList pointSecond;          // 轴的第2点
    private ArrayList[] axisPointSecond;    // 轴的第2点
    private ArrayList axisMarkFirst;        // 轴的第1面标记
    private ArrayList axisMarkSecond;       // 轴的第2面标记
    private ArrayList axisShapeFirst;       // 轴的第1面形状
    private ArrayList axisShapeSecond;      // 轴的第2面形状
    private ArrayList rotationFirst;        // 轴的第1块旋转
    private ArrayList[] axisRotationFirst;  // 轴的第1块旋转
    private ArrayList rotationSecond;       // 轴的第2块旋转
    private ArrayList[] axisRotationSecond; // 轴的第2块旋转
    private ArrayList areaMark;             // 砖块区域(玩家 道具 怪兽)
    /// <summary>
    /// Each entry is a two-character area tag, then m_subLength digits of area number, then a sort
    /// number. SpawnedAreaParent and JudgeRotateDirection cut it at exactly these positions.
    /// </summary>
    private ArrayList areaOrder;            // 砖块顺序
    /// <summary>
    /// Read with the same index as areaOrder. Entry i holds the key (tag plus number) of the area
    /// that area i hangs under.
    /// </summary>
    private ArrayList areaParent;           // 砖块父级
    private ArrayList rotationNumber;       // 砖块旋转值
    /// <summary>
    /// Entry j is the rotation triple of the area whose key equals areaRotationMark[j].
    /// SpawnedAreaParent divides it by ROTATION_FACTOR, while JudgeRotateAxisY reads the raw y
    /// value.
    /// </summary>
    private ArrayList[] areaRotationNumber; // 砖块旋转值
    private ArrayList areaRotationMark;     // 砖块旋转标记
    /// <summary>
    /// Per-tile value that CreateBasicTileMap compares against 1 and 2 to choose drag permission
    /// and texture.
    /// </summary>
    private ArrayList tileAreaProb;         // 砖块概率
    private ArrayList mapCameraSize;        // 虚拟照相机的属性
    private ArrayList peperNumber;           // 每个区域的道具的总数
    /// <summary>
    /// Filled from the key "maxRandomArea". fProduceEnemy reads four lists from it: enemy labels,
    /// their indices, item types and item type indices.
    /// </summary>
    private ArrayList randomArea;           // 随机区域
    private ArrayList cameraPoint;          // 虚拟照相机的视角
    /// <summary>
    /// Position inside the group that PlayNextFun is working through. It returns to 0 each time
    /// that group is finished.
    /// </summary>
    private int playThisNumber;             // 播放当前的序号
    /// <summary>
    /// Number of groups PlayNextFun has finished. Each increment moves playback one group nearer
    /// the front of playOrderList.
    /// </summary>
    private int playNextNumber;             // 播放下一个的序号
    public GameObject T;
    public GameObject P;
    /// <summary>
    /// CreateBasicTileMap picks indices 0 to 3 from this list, so it needs at least four textures.
    /// </summary>
    public List<Texture> ModulePicture;

    /// <summary>
    /// Raised once by PlayFun and once by every PlayNextFun call that actually turns an area.
    /// fClear resets it to 0.
    /// </summary>
    public int index;                                           // 移动的步数
 
    /// <summary>
    /// Instantiated by DrawAxisFun only for axes whose area has a nonzero y rotation.
    /// </summary>
    public GameObject m_axis;                                   // 旋转轴(预制件)

    private List<GameObject> playerAreaParentList = new List<GameObject>();          // 玩家区域父级
    private List<GameObject> normalAreaParentList = new List<GameObject>();          // 道具区域父级
    private List<GameObject> enemyAreaParentList = new List<GameObject>();           // 怪兽区域父级
    /// <summary>
    /// These four lists are parallel lists of groups built by SpawnedAreaParent. Item [g][k] of
    /// playOrderList is the area object whose rotation value, pivot and axis sit at [g][k] in the
    /// other three lists. Groups run from the highest sort number down to the lowest.
    /// </summary>
    private List<List<GameObject>> playOrderList = new List<List<GameObject>>();     // 播放顺序
    private List<List<Vector3>> rotateNumberList = new List<List<Vector3>>();        // 旋转的数值
    private List<List<Vector3>> rotatePointList = new List<List<Vector3>>();         // 旋转的中心
    private List<List<Vector3>> rotateAxisList = new List<List<Vector3>>();          // 旋转的轴
    // 转轴的旋转点
    private List<Vector3> iSpinPoint = new List<Vector3>();
    // 转轴的旋转轴
    private List<Vector3> iSpinAxis = new List<Vector3>();
    /// <summary>
    /// Axis markers in creation order. PlayFun hides the first, and each PlayNextFun call hides the
    /// next one, with m_axisIndex pointing at the next marker to hide.
    /// </summary>
    private ArrayList m_axisArr = new ArrayList();              // 3D转轴数组
    private int m_axisIndex = 0;
    /// <summary>
    /// Digit count of an area number inside keys and object names. AssignMapNature sets it to 2
    /// when tileModelScale holds unscaled values and to 1 otherwise. Every Substring that extracts
    /// an area number depends on it.
    /// </summary>
    private int m_subLength = 1;                                // 区域编号位数
    // 存放区域
    private ArrayList tileModeLabel = new ArrayList();          // 砖块模型标签
    /// <summary>
    /// Entry i is a pair whose two values become the x and z of tile i's m_scale.
    /// </summary>
    private ArrayList tileModelScale = new ArrayList();         // 砖块模型缩放
    private ArrayList areaRotationLabel = new ArrayList();      // 地图旋转标签

    private List<int> vNoEnemyAreaList = new List<int>();       // 没有怪兽的区域序号

    /// <summary>
    /// Destroy(this) removes only this component from a duplicate, leaving its GameObject in place.
    /// </summary>
    private void Awake()
    {
        // 如果单例模式对象为空
        if (instance == null)
        {
            // 那么这个实例就是当前对象
            instance = this;
        }
        else
        {
            // 否则清除这个脚本
            Destroy(this);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Resources.Load yields null for a missing path, and Instantiate then throws in
        // CreateBasicTileMap or in the Ins…AreaParentPrefab methods. Start must therefore have run
        // before ShowMapFun.
        showPlayerPrefab = Resources.Load("Prefabs/ShowPlayerPrefab_B") as GameObject;
        showNormalPrefab = Resources.Load("Prefabs/ShowNormalPrefab_B") as GameObject;
        showEnemyPrefab = Resources.Load("Prefabs/ShowEnemyPrefab_B") as GameObject;
        squarePrefab = Resources.Load("Prefabs/SquarePrefab_B") as GameObject;
        equTrianglePrefab = Resources.Load("Prefabs/EquTrianglePrefab_B") as GameObject;
        isoTrianglePrefab = Resources.Load("Prefabs/IsoTrianglePrefab_B") as GameObject;
        trianglePrefab = Resources.Load("Prefabs/TrianglePrefab_B") as GameObject;
        hexagonPrefab = Resources.Load("Prefabs/HexagonPrefab_B") as GameObject;
        octagonPrefab = Resources.Load("Prefabs/OctagonPrefab_B") as GameObject;
        halfSquPrefab = Resources.Load("Prefabs/HalfSquPrefab_B") as GameObject;
    }

    #region 清理数据以及销毁预制件
    /// <summary>
    /// 清理数据
    /// </summary>
    public void fClear()
    {
        // -SemiPlay
        BonusMADTool.Instance.PLAYER_AREA_MEMBER.Clear();

        // CreateTileMap, CreateBasicTileMap and fProduceEnemy append to PLAYER_AREA_MEMBER,
        // AllBasicModule, GET_PeperType and GET_PeperTypeIndex without emptying them first. fClear
        // has to run between two ShowMapFun calls, or entries from the previous map stay in these
        // lists.
        BonusMADTool.Instance.SMALL_BOSS_INDEX_ARR.Clear();
        BonusMADTool.Instance.ENEMY_INDEX_ARR.Clear();
        BonusMADTool.Instance.BAG_BOSS_INDEX_ARR.Clear();
        BonusMADTool.Instance.AllBasicModule.Clear();
        BonusMADTool.Instance.GET_PeperType.Clear();
        BonusMADTool.Instance.GET_PeperTypeIndex.Clear();
        // Marker and step counters restart at zero so the next map hides markers from its own
        // first marker onward.
        m_axisIndex = 0;
        m_axisArr.Clear();
        index = 0;         // 移动的步数

        // -Load
        if (mapShape != null)
        {
            // Lists read from the map file stay null until a map has been loaded. For that reason
            // each one is cleared only when present.
            mapShape.Clear();
        }
        if (mapPosition != null)
        {
            mapPosition.Clear();
        }
        if (mapRotation != null)
        {
            mapRotation.Clear();
        }
        if (pointFirst != null)
        {
            pointFirst.Clear();
        }
        if (pointSecond != null)
        {
            pointSecond.Clear();
        }
        if (axisMarkFirst != null)
        {
            axisMarkFirst.Clear();
        }
        if (axisMarkSecond != null)
        {
            axisMarkSecond.Clear();
        }
        if (areaMark != null)
        {
            areaMark.Clear();
        }
        if (areaOrder != null)
        {
            areaOrder.Clear();
        }
        if (areaParent != null)
        {
            areaParent.Clear();
        }
        if (rotationNumber != null)
        {
            rotationNumber.Clear();
        }
        if (areaRotationMark != null)
        {
            areaRotationMark.Clear();
        }
        // SpawnedAreaParent refills these parent lists, and CreateTileMap and CalculateAreaParent
        // search them by name. Leftover objects from an earlier map would otherwise match those
        // searches.
        if (playerAreaParentList != null)
        {
            playerAreaParentList.Clear();
        }
        if (normalAreaParentList != null)
        {
            normalAreaParentList.Clear();
        }
        if (enemyAreaParentList != null)
        {
            enemyAreaParentList.Clear();
        }
        if (playOrderList != null)
        {
            playOrderList.Clear();
        }
        if (rotateAxisList != null)
        {
            rotateAxisList.Clear();
        }
        if (rotateNumberList != null)
        {
            rotateNumberList.Clear();
        }
        if (rotatePointList != null)
        {
            rotatePointList.Clear();
        }
        if (iSpinAxis != null)
        {
            iSpinAxis.Clear();
        }
        if (iSpinPoint != null)
        {
            iSpinPoint.Clear();
        }
        if (mapCameraSize != null)
        {
            mapCameraSize.Clear();
        }
        if (cameraPoint != null)
        {
            cameraPoint.Clear();
        }
        if (tileAreaProb != null)
        {
            tileAreaProb.Clear();
        }
        if (peperNumber != null)
        {
            peperNumber.Clear();
        }

        // With the children of ShowMap destroyed and both play counters reset, the next
        // PlayNextFun again begins with the group right after the one PlayFun plays.
        fDestroyAll(ShowMap);
        playThisNumber = 0;
        playNextNumber = 0;
        // Lets Unity release assets that were referenced only by the objects destroyed above.
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// 销毁某个物体下的所有子集
    /// </summary>
    /// <param name="target"></param>
    public void fDestroyAll(GameObject target)
    {
        // Unity's Destroy takes effect after the current frame. childCount and GetChild(i)
        // therefore stay stable inside the loop, and every direct child is reached.
        for (int i = 0; i < target.transform.childCount; i++)
        {
            Destroy(target.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 调整某个物体下的所有子集的激活状态
    /// </summary>
    public void fSetActive(GameObject target, bool boo)
    {
        // Only direct children are switched. Deeper descendants keep their own flags, though they
        // are hidden while an ancestor is inactive.
        for (int i = 0; i < target.transform.childCount; i++)
        {
            target.transform.GetChild(i).gameObject.SetActive(boo);
        }
    }
    #endregion

    #region Map数据的读取以及地图的生成
    /// <summary>
    /// 显示地图
    /// </summary>
    /// <param name="text">文件名</param>
    public void ShowMapFun(string text)
    {
        // The file name goes to BonusMADTool first because ReadJsonToMap reads it back from there.
        // The call order below matters. DrawAxisFun fills iSpinPoint and iSpinAxis, which
        // SpawnedAreaParent looks up. SpawnedAreaParent creates the area parents that
        // CreateTileMap finds by name. peperNumber must already be parsed before the player UI
        // call reads its first entry.
        BonusMADTool.Instance.READ_FILE_NAME = text;
        ShowMap.SetActive(true);
        ReadJsonToMap();
        DrawAxisFun();
        SpawnedAreaParent();
        CreateTileMap();
        OnRandomEnemy();
        BonusCameraControll.instence.fInitCameraPoinSize();
        BonusPlayerControl.instance.fProducePlayerUI(peperNumber[0].ToString());
    }
    /// <summary>
    /// 从Json文件读取到Map
    /// </summary>
    private void ReadJsonToMap()
    {
        // The decoded top level must be a JSON object. Otherwise `as Hashtable` gives null and the
        // foreach throws. Hashtable order is not defined, but AssignMapNature treats each key on
        // its own, so any order yields the same fields.
        string info = BonusFileModel.Instance.LoadTxtResources(BonusMADTool.Instance.READ_FILE_NAME);           //不用.json格式，时间长了读取会爆掉，用txt可以解决
        Hashtable dataHT = MiniJSON.jsonDecode(info) as Hashtable;
        foreach (DictionaryEntry item in dataHT)
        {
            AssignMapNature(item.Key, item.Value);
        }
    }
    /// <summary>
    /// 对地图的属性赋值
    /// </summary>
    /// <param name="iKey">地图的属性</param>
    private void AssignMapNature(object iKey, object iValue)
    {
        // Keys without a case fall through and are ignored. A key missing from the file leaves its
        // field null or holding the previous map's value, and the later steps index these fields
        // directly.
        switch (iKey.ToString())
        {
            case "mapShape":
                mapShape = iValue as ArrayList;
                break;
            case "tileMapPosition":
                mapPosition = iValue as ArrayList;
                // Each element of a triple-valued key is itself a list of three numbers. Copying
                // them into an ArrayList[] lets later code read tileMapPosition[i][0] and so on,
                // and an element that is not a list becomes null through `as`.
                tileMapPosition = new ArrayList[mapPosition.Count];
                for (int i = 0; i < mapPosition.Count; i++)
                {
                    tileMapPosition[i] = mapPosition[i] as ArrayList;
                }
                break;
            case "tileMapRotation":
                mapRotation = iValue as ArrayList;
                tileMapRotation = new ArrayList[mapRotation.Count];
                for (int i = 0; i < mapRotation.Count; i++)
                {
                    tileMapRotation[i] = mapRotation[i] as ArrayList;
                }
                break;
            case "axisPointFirst":
                pointFirst = iValue as ArrayList;
                axisPointFirst = new ArrayList[pointFirst.Count];
                for (int i = 0; i < pointFirst.Count; i++)
                {
                    axisPointFirst[i] = pointFirst[i] as ArrayList;
                }
                break;
            case "axisPointSecond":
                pointSecond = iValue as ArrayList;
                axisPointSecond = new ArrayList[pointSecond.Count];
                for (int i = 0; i < pointSecond.Count; i++)
                {
                    axisPointSecond[i] = pointSecond[i] as ArrayList;
                }
                break;
            case "axisMarkFirst":
                axisMarkFirst = iValue as ArrayList;
                break;
            case "axisMarkSecond":
                axisMarkSecond = iValue as ArrayList;
                break;
            case "axisShapeFirst":
                axisShapeFirst = iValue as ArrayList;
                break;
            case "axisShapeSecond":
                axisShapeSecond = iValue as ArrayList;
                break;
            case "axisRotationFirst":
                rotationFirst = iValue as ArrayList;
                axisRotationFirst = new ArrayList[rotationFirst.Count];
                for (int i = 0; i < rotationFirst.Count; i++)
                {
                    axisRotationFirst[i] = rotationFirst[i] as ArrayList;
                }
                break;
            case "axisRotationSecond":
                rotationSecond = iValue as ArrayList;
                axisRotationSecond = new ArrayList[rotationSecond.Count];
                for (int i = 0; i < rotationSecond.Count; i++)
                {
                    axisRotationSecond[i] = rotationSecond[i] as ArrayList;
                }
                break;
            case "areaMark":
                areaMark = iValue as ArrayList;
                break;
            case "areaOrder":
                areaOrder = iValue as ArrayList;
                break;
            case "areaParent":
                areaParent = iValue as ArrayList;
                break;
            case "areaRotationNumber":
                rotationNumber = iValue as ArrayList;
                areaRotationNumber = new ArrayList[rotationNumber.Count];
                for (int i = 0; i < rotationNumber.Count; i++)
                {
                    areaRotationNumber[i] = rotationNumber[i] as ArrayList;
                }
                break;
            case "areaRotationMark":
                areaRotationMark = iValue as ArrayList;
                break;
            case "tileAreaProb":
                tileAreaProb = iValue as ArrayList;
                break;
            case "tileModelLabel":                                      // 区域砖块模型的标签
                tileModeLabel = iValue as ArrayList;
                break;
            case "tileModelScale":                                      // 区域砖块模型的缩放
                // Only the first pair decides the mode. If the absolute value of its first value
                // exceeds 10, every pair is treated as raw and both values are divided by
                // POSITION_FACTOR in place, and area numbers are read as two digits. Otherwise the
                // list is kept unchanged and numbers are one digit. For example, a first pair of
                // 1.2 and 1.0 keeps the list as it is and m_subLength at 1.
                m_subLength = 1;
                ArrayList arr = (ArrayList)iValue;
                ArrayList sub = (ArrayList)arr[0];
                // Parsing the ToString result accepts a value whether MiniJSON decoded it as a
                // number or as a numeric string.
                float scale = float.Parse(sub[0].ToString());
                if (Mathf.Abs(scale) > 10f)
                {
                    for (int i = 0; i < arr.Count; i++)
                    {
                        sub = (ArrayList)arr[i];
                        sub[0] = float.Parse(sub[0].ToString()) / MADConst.POSITION_FACTOR;
                        sub[1] = float.Parse(sub[1].ToString()) / MADConst.POSITION_FACTOR;
                        arr[i] = sub;
                    }
                    tileModelScale = arr;
                    m_subLength = 2;
                }
                else
                {
                    tileModelScale = iValue as ArrayList;
                }
                break;
            case "areaRotationLabel":
                areaRotationLabel = iValue as ArrayList;
                // The rotation labels are also published to BonusMADTool as a list for use outside
                // this class.
                BonusMADTool.Instance.MAP_ROTATION_ARRAY = Unit.instance.fArrayToList(areaRotationLabel);
                break;
            case "peperNumber":
                peperNumber = iValue as ArrayList;
                break;
            case "maxRandomArea":
                randomArea = iValue as ArrayList;
                break;
            case "cameraPoint":
                cameraPoint = iValue as ArrayList;
                // Only the first two entries are used, each read as an x/z pair. y is set to 0 so
                // both scene points lie on the ground plane. A list with fewer than two entries
                // throws.
                ArrayList camera1 = cameraPoint[0] as ArrayList;                                        // 第一个视角
                ArrayList camera2 = cameraPoint[1] as ArrayList;                                        // 第二个视角
                BonusMADTool.Instance.SCENE_ScenePoint = new Vector3(float.Parse(camera1[0].ToString()) / MADConst.POSITION_FACTOR, 0, float.Parse(camera1[1].ToString()) / MADConst.POSITION_FACTOR);
                BonusMADTool.Instance.SCENE_LastScenePoint = new Vector3(float.Parse(camera2[0].ToString()) / MADConst.POSITION_FACTOR, 0, float.Parse(camera2[1].ToString()) / MADConst.POSITION_FACTOR);
                break;
            case "mapCameraSize":
                mapCameraSize = iValue as ArrayList;                                                    // 相机
                // Both sizes are divided by CAMERA_SIZE_FACTOR and then widened by 1.5. A raw
                // value r therefore becomes r / CAMERA_SIZE_FACTOR * 1.5.
                BonusMADTool.Instance.SCELE_CameraSize = float.Parse(mapCameraSize[0].ToString()) / MADConst.CAMERA_SIZE_FACTOR * 1.5f;
                BonusMADTool.Instance.SCELE_LastCameraSize = float.Parse(mapCameraSize[1].ToString()) / MADConst.CAMERA_SIZE_FACTOR * 1.5f;
                break;
        }
    }
    /// <summary>
    /// 生成砖块
    /// </summary>
    private void CreateTileMap()
    {
        // Positions are divided by POSITION_FACTOR, while rotations are used as raw Euler degrees.
        // The tile loop reads rotation[i] for each position, so tileMapRotation needs at least as
        // many entries as tileMapPosition.
        Vector3[] position = new Vector3[tileMapPosition.Length];
        Vector3[] rotation = new Vector3[tileMapRotation.Length];
        // 修改基本区域的位置赋值
        for (int i = 0; i < position.Length; i++)
        {
            position[i].x = float.Parse(tileMapPosition[i][0].ToString()) / MADConst.POSITION_FACTOR;
            position[i].y = float.Parse(tileMapPosition[i][1].ToString()) / MADConst.POSITION_FACTOR;
            position[i].z = float.Parse(tileMapPosition[i][2].ToString()) / MADConst.POSITION_FACTOR;
        }
        // 修改基本区域的旋转赋值
        for (int i = 0; i < rotation.Length; i++)
        {
            rotation[i].x = float.Parse(tileMapRotation[i][0].ToString());
            rotation[i].y = float.Parse(tileMapRotation[i][1].ToString());
            rotation[i].z = float.Parse(tileMapRotation[i][2].ToString());
        }
        for (int i = 0; i < position.Length; i++)
        {
            // areaMark is cut like an areaOrder key: a two-character tag, then m_subLength digits.
            // With m_subLength 2 and digits "03", areaNumber is "03". Area object names start with
            // six characters ("player", "normal" or "enemy "), so Substring(6, m_subLength) on a
            // name returns the same "03".
            MapShape shape = BonusMADTool.Instance.ChangeStringToMapShape(mapShape[i].ToString());
            string areaNumber = areaMark[i].ToString().Substring(2, m_subLength);
            string areaTag = areaMark[i].ToString().Substring(0, 2);
            // Any tag other than the player and normal tags is sent to the enemy list. Every
            // parent whose number matches receives its own tile. Duplicate numbers in one list
            // therefore yield duplicate tiles, and a tile with no match is not created.
            if (areaTag == MADConst.AREA_MARK_PLAYER_BASIC)
            {
                for (int j = 0; j < playerAreaParentList.Count; j++)
                {
                        if (playerAreaParentList[j].name.Substring(6, m_subLength) == areaNumber)
                    {
                        GameObject tile = CreateBasicTileMap(shape, playerAreaParentList[j], position[i], rotation[i], SceneMsg.instance.vScene, MapArea.Player, i);
                        // Only tiles in player areas are recorded in PLAYER_AREA_MEMBER.
                        BonusMADTool.Instance.PLAYER_AREA_MEMBER.Add(tile);
                        // The module child's local Euler angles are added onto the tile's and then
                        // zeroed, moving that rotation from the module onto the tile transform.
                        tile.transform.localEulerAngles = tile.transform.localEulerAngles + tile.GetComponent<BonusBasicShowModule>().Module.transform.localEulerAngles;
                        tile.GetComponent<BonusBasicShowModule>().Module.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }
            else if (areaTag == MADConst.AREA_MARK_NORMAL_BASIC)
            {
                for (int j = 0; j < normalAreaParentList.Count; j++)
                {
                    if (normalAreaParentList[j].name.Substring(6, m_subLength) == areaNumber)
                    {
                        GameObject tile = CreateBasicTileMap(shape, normalAreaParentList[j], position[i], rotation[i], SceneMsg.instance.vScene, MapArea.Normal, i);
                        tile.transform.localEulerAngles = tile.transform.localEulerAngles + tile.GetComponent<BonusBasicShowModule>().Module.transform.localEulerAngles;
                        tile.GetComponent<BonusBasicShowModule>().Module.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }
            else
            {
                for (int j = 0; j < enemyAreaParentList.Count; j++)
                {
                    if (enemyAreaParentList[j].name.Substring(6, m_subLength) == areaNumber)
                    {
                        GameObject tile = CreateBasicTileMap(shape, enemyAreaParentList[j], position[i], rotation[i], SceneMsg.instance.vScene, MapArea.Enemy, i);
                        tile.transform.localEulerAngles = tile.transform.localEulerAngles + tile.GetComponent<BonusBasicShowModule>().Module.transform.localEulerAngles;
                        tile.GetComponent<BonusBasicShowModule>().Module.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 通过不同的形状获取不同的砖块预制件
    /// </summary>
    /// <param name="mapShape">地图形状</param>
    /// <param name="iParent">砖块的父级</param>
    /// <param name="positon">砖块的位置</param>
    /// <param name="rotation">砖块的旋转</param>
    /// <param name="sceneType">场景类型</param>
    /// <param name="mapArea">砖块所处区域</param>
    /// <param name="index">砖块所处顺序</param>
    /// <returns>砖块</returns>
    private GameObject CreateBasicTileMap(MapShape mapShape, GameObject iParent, Vector3 positon, Vector3 rotation, Scene sceneType, MapArea mapArea, int index)
    {
        GameObject tile;
        // Any shape without its own branch falls back to the square prefab and name. Tile names
        // come from MADConst shape constants, and PlayFun later selects tiles by the first two
        // characters of these names.
        if (mapShape == MapShape.Square)
        {
            tile = Instantiate(squarePrefab);
            tile.name = MADConst.MAP_SHAPE_SQUARE;
        }
        else if (mapShape == MapShape.EquTriangle)
        {
            tile = Instantiate(equTrianglePrefab);
            tile.name = MADConst.MAP_SHAPE_EQUTRIANGLE;
        }
        else if (mapShape == MapShape.IsoTriangle)
        {
            tile = Instantiate(isoTrianglePrefab);
            tile.name = MADConst.MAP_SHAPE_ISOTRIANGLE;
        }
        else if (mapShape == MapShape.Triangle)
        {
            tile = Instantiate(trianglePrefab);
            tile.name = MADConst.MAP_SHAPE_TRIANGLE;
        }
        else if (mapShape == MapShape.Hexagon)
        {
            tile = Instantiate(hexagonPrefab);
            tile.name = MADConst.MAP_SHAPE_HEXAGON;
        }
        else if (mapShape == MapShape.Octagon)
        {
            tile = Instantiate(octagonPrefab);
            tile.name = MADConst.MAP_SHAPE_OCTAGON;
        }
        else if (mapShape == MapShape.HalfSquare)
        {
            tile = Instantiate(halfSquPrefab);
            tile.name = MADConst.MAP_SHAPE_HALF_SQUARE;
        }
        else
        {
            tile = Instantiate(squarePrefab);
            tile.name = MADConst.MAP_SHAPE_SQUARE;
        }
        // The parent is set before the local values, so position and rotation are relative to the
        // area object and the area's own rotation carries the tile. The 0.69 y scale is repeated
        // in m_scale below.
        tile.transform.parent = iParent.transform;
        tile.transform.localScale = new Vector3(1, 0.69f, 1);
        tile.transform.localPosition = positon;
        tile.transform.localRotation = Quaternion.Euler(rotation);

        BonusBasicShowModule bbsm = tile.transform.GetComponent<BonusBasicShowModule>();
        // These per-tile arrays are indexed by the tile index. tileModeLabel, tileModelScale and
        // tileAreaProb therefore need an entry for every tile position.
        bbsm.m_ModelLabel = int.Parse(tileModeLabel[index].ToString());
        bbsm.m_index = index;
        bbsm.m_rotation = rotation;
        ArrayList arr = (ArrayList)tileModelScale[index];
        bbsm.m_scale = new Vector3(float.Parse(arr[0].ToString()), 0.69f, float.Parse(arr[1].ToString()));
        bbsm.probability = float.Parse(tileAreaProb[index].ToString());
        bbsm.shape = mapShape;
        // A probability of 1 fixes the tile in place, with texture 0 for Triangle and Octagon and
        // texture 1 for other shapes. A value of 2 makes it draggable with texture 2. Any other
        // value, such as 0.5, makes it draggable with texture 3. The comparisons are exact float
        // equality, so 1.0 from the file matches but 0.999 does not.
        if (bbsm.probability == 1)
        {
            bbsm.dragBoo = false;
            if (mapShape == MapShape.Triangle || mapShape == MapShape.Octagon)
            {
                tile.GetComponent<BonusBasicShowModule>().ChangeModuleTexture(ModulePicture[0]);
            }
            else
            {
                tile.GetComponent<BonusBasicShowModule>().ChangeModuleTexture(ModulePicture[1]);
            }
        }
        else if (bbsm.probability == 2)
        {
            bbsm.dragBoo = true;
            bbsm.ChangeModuleTexture(BonusLoadControl.instance.ModulePicture[2]);
        }
        else
        {
            bbsm.dragBoo = true;
            tile.GetComponent<BonusBasicShowModule>().ChangeModuleTexture(ModulePicture[3]);
        }
        // Init runs only after every field above is set. The module is then registered in
        // AllBasicModule.
        bbsm.Init();
        BonusMADTool.Instance.AllBasicModule.Add(bbsm);
        return tile;
    }
    #endregion

    #region 父级预制件的生成以及旋转父级的播放顺序
    /// <summary>
    /// 生成玩家、道具、怪兽父级
    /// </summary>
    private void SpawnedAreaParent()
    {
        // Each areaOrder entry is split into its key and its sort number. With m_subLength 1, an
        // entry made of a two-character tag, the digit 4 and then "12" gives the key tag+"4" and
        // sort number 12. A remainder that is not an integer makes int.Parse throw.
        string[] areaOrderArray = new string[areaOrder.Count];
        int[] sortArray = new int[areaOrder.Count];
        for (int i = 0; i < areaOrder.Count; i++)
        {
            areaOrderArray[i] = areaOrder[i].ToString().Substring(0, 2 + m_subLength);
            sortArray[i] = int.Parse(areaOrder[i].ToString().Substring(2 + m_subLength));
        }
        // areaParent is read with the same index as areaOrder. Entry i must name the parent of
        // area i, and the list must be at least as long.
        string[] areaParentArray = new string[areaParent.Count];
        for (int i = 0; i < areaParent.Count; i++)
        {
            areaParentArray[i] = areaParent[i].ToString();
        }
        // 区域旋转
        Vector3[] rotateArray = new Vector3[areaOrderArray.Length];
        // Areas without a matching rotation mark keep a zero vector, which JudgeRotateNumber turns
        // into angle 0 and JudgeRotateAxis into RotateAxis.None. If a key appears twice, the last
        // match wins.
        for (int i = 0; i < areaOrderArray.Length; i++)
        {
            for (int j = 0; j < areaRotationMark.Count; j++)
            {
                if (areaOrderArray[i] == areaRotationMark[j].ToString())
                {
                    rotateArray[i].x = float.Parse(areaRotationNumber[j][0].ToString()) / MADConst.ROTATION_FACTOR;
                    rotateArray[i].y = float.Parse(areaRotationNumber[j][1].ToString()) / MADConst.ROTATION_FACTOR;
                    rotateArray[i].z = float.Parse(areaRotationNumber[j][2].ToString()) / MADConst.ROTATION_FACTOR;
                }
            }
        }
        // 转轴Point和Axis
        Vector3[] iSpinPointArray = new Vector3[areaOrderArray.Length];
        Vector3[] iSpinAxisArray = new Vector3[areaOrderArray.Length];
        // An axis belongs to an area when its two marks are that area and its parent, in either
        // order. j also indexes iSpinPoint and iSpinAxis, which DrawAxisFun filled one per axis in
        // the same order, so DrawAxisFun must have run already. Areas with no matching axis get a
        // zero pivot and a zero axis.
        for (int i = 0; i < areaOrderArray.Length; i++)
        {
            bool boo = false;
            for (int j = 0; j < axisMarkFirst.Count; j++)
            {
                if ((areaOrderArray[i] == axisMarkFirst[j].ToString() && areaParentArray[i] == axisMarkSecond[j].ToString()) || (areaOrderArray[i] == axisMarkSecond[j].ToString() && areaParentArray[i] == axisMarkFirst[j].ToString()))
                {
                    iSpinPointArray[i] = iSpinPoint[j];
                    iSpinAxisArray[i] = iSpinAxis[j];
                    boo = true;
                }
            }
            if (!boo)
            {
                iSpinPointArray[i] = Vector3.zero;
                iSpinAxisArray[i] = Vector3.zero;
            }
        }
        // 排序
        for (int i = 0; i < areaOrder.Count - 1; i++)
        {
            for (int j = i; j < areaOrder.Count; j++)
            {
                if (sortArray[i] < sortArray[j])
                {
                    int sortTemp = sortArray[i];
                    sortArray[i] = sortArray[j];
                    sortArray[j] = sortTemp;

                    string orderTemp = areaOrderArray[i];
                    areaOrderArray[i] = areaOrderArray[j];
                    areaOrderArray[j] = orderTemp;

                    string parentTemp = areaParentArray[i];
                    areaParentArray[i] = areaParentArray[j];
                    areaParentArray[j] = parentTemp;

                    Vector3 rotateTemp = rotateArray[i];
                    rotateArray[i] = rotateArray[j];
                    rotateArray[j] = rotateTemp;

                    Vector3 pointTemp = iSpinPointArray[i];
                    iSpinPointArray[i] = iSpinPointArray[j];
                    iSpinPointArray[j] = pointTemp;

                    Vector3 axisTemp = iSpinAxisArray[i];
                    iSpinAxisArray[i] = iSpinAxisArray[j];
                    iSpinAxisArray[j] = axisTemp;
                }
            }
        }

         // 播放顺序
        List<int> groupList = new List<int>();                          // 分组
        // Because the arrays are now sorted, groupList receives the distinct sort numbers from
        // highest to lowest, and the areas of one group sit next to each other. Sorted values
        // [5,3,3,2] give groups [5,3,2] with sizes [1,2,1].
        for (int i = 0; i < areaOrder.Count; i++)
        {
            if (!groupList.Contains(sortArray[i]))
            {
                groupList.Add(sortArray[i]);
            }
        }

        int groupSize = 0;
        List<int> groupSizeList = new List<int>();
        for (int i = 0; i < groupList.Count; i++)
        {
            for (int j = 0; j < areaOrder.Count; j++)
            {
                if (groupList[i] == sortArray[j])
                {
                    groupSize++;
                }
            }
            groupSizeList.Add(groupSize);
            groupSize = 0;
        }

        // orderIndex walks the sorted arrays exactly once across all groups. Areas of group 0 go
        // straight under ShowMap. Areas of later groups go under the area object named by their
        // parent key, which must have been created in an earlier group. Otherwise
        // CalculateAreaParent returns null and the Ins… method throws on parent.transform. The
        // nesting means a turning area carries its child areas and their tiles along with it.
        int orderIndex = 0;                                                   // 累加变量
        for (int i = 0; i < groupList.Count; i++)
        {
            List<GameObject> playOrder = new List<GameObject>();
            List<Vector3> rotateNumber = new List<Vector3>();           // 旋转值
            List<Vector3> rotatePoint = new List<Vector3>();            // 旋转中点
            List<Vector3> rotateAxis = new List<Vector3>();             // 旋转轴
            for (int j = 0; j < groupSizeList[i]; j++)
            {
                string areaNumber;
                GameObject areaParent;
                string areaTag = areaOrderArray[orderIndex].Substring(0, 2);
                if (areaTag == MADConst.AREA_MARK_PLAYER_BASIC)
                {
                    areaNumber = "player" + areaOrderArray[orderIndex].Substring(2, m_subLength);
                    if (i == 0)
                    {
                        areaParent = ShowMap;
                    }
                    else
                    {
                        areaParent = CalculateAreaParent(areaParentArray[orderIndex]);
                    }
                    playOrder.Add(InsPlayerAreaParentPrefab(areaParent, areaNumber));
                }
                else if (areaTag == MADConst.AREA_MARK_NORMAL_BASIC)
                {
                    areaNumber = "normal" + areaOrderArray[orderIndex].Substring(2, m_subLength);
                    if (i == 0)
                    {
                        areaParent = ShowMap;
                    }
                    else
                    {
                        areaParent = CalculateAreaParent(areaParentArray[orderIndex]);
                    }
                    playOrder.Add(InsNormalAreaParentPrefab(areaParent, areaNumber));
                }
                else
                {
                    // The trailing space keeps "enemy " six characters long like "player" and
                    // "normal", so Substring(6, m_subLength) finds the number in all three kinds
                    // of name.
                    areaNumber = "enemy " + areaOrderArray[orderIndex].Substring(2, m_subLength);
                    if (i == 0)
                    {
                        areaParent = ShowMap;
                    }
                    else
                    {
                        areaParent = CalculateAreaParent(areaParentArray[orderIndex]);
                    }
                    playOrder.Add(InsEnemyAreaParentPrefab(areaParent, areaNumber));
                }
                rotateNumber.Add(rotateArray[orderIndex]);
                rotatePoint.Add(iSpinPointArray[orderIndex]);
                rotateAxis.Add(iSpinAxisArray[orderIndex]);
                orderIndex++;
            }
            playOrderList.Add(playOrder);
            rotateNumberList.Add(rotateNumber);
            rotatePointList.Add(rotatePoint);
            rotateAxisList.Add(rotateAxis);
        }
    }

    /// <summary>
    /// 计算区域的父级
    /// </summary>
    /// <param name="iParent">父级名称</param>
    /// <returns>父级</returns>
    private GameObject CalculateAreaParent(string iParent)
    {
        // Only the list matching the tag is searched, and any tag other than player or normal
        // searches the enemy list. The first name whose number matches is returned, or null when
        // none does.
        string parentName = iParent.Substring(0, 2);

        if (parentName == MADConst.AREA_MARK_PLAYER_BASIC)
        {
            for (int i = 0; i < playerAreaParentList.Count; i++)
            {
                if (playerAreaParentList[i].name.Substring(6, m_subLength) == iParent.Substring(2, m_subLength))
                {
                    return playerAreaParentList[i];
                }
            }
        }
        else if (parentName == MADConst.AREA_MARK_NORMAL_BASIC)
        {
            for (int i = 0; i < normalAreaParentList.Count; i++)
            {
                if (normalAreaParentList[i].name.Substring(6, m_subLength) == iParent.Substring(2, m_subLength))
                {
                    return normalAreaParentList[i];
                }
            }
        }
        else
        {
            for (int i = 0; i < enemyAreaParentList.Count; i++)
            {
                if (enemyAreaParentList[i].name.Substring(6, m_subLength) == iParent.Substring(2, m_subLength))
                {
                    return enemyAreaParentList[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 生成玩家父级
    /// </summary>
    /// <param name="parent">父级</param>
    /// <param name="name">名称</param>
    private GameObject InsPlayerAreaParentPrefab(GameObject parent, string name)
    {
        // Zero local position and unit scale give the area the same frame as its parent. Adding it
        // to playerAreaParentList is what lets CreateTileMap and CalculateAreaParent find it by
        // name later.
        GameObject area = Instantiate(showPlayerPrefab);
        area.name = name;
        area.transform.parent = parent.transform;
        area.transform.localPosition = new Vector3(0, 0, 0);
        area.transform.localScale = new Vector3(1, 1, 1);
        playerAreaParentList.Add(area);
        return area;
    }
    /// <summary>
    /// 生成道具父级
    /// </summary>
    /// <param name="parent">父级</param>
    /// <param name="name">名称</param>
    private GameObject InsNormalAreaParentPrefab(GameObject parent, string name)
    {
        // Same setup as the player area, registered in normalAreaParentList for the name searches.
        GameObject area = Instantiate(showNormalPrefab);
        area.name = name;
        area.transform.parent = parent.transform;
        area.transform.localPosition = new Vector3(0, 0, 0);
        area.transform.localScale = new Vector3(1, 1, 1);
        normalAreaParentList.Add(area);
        return area;
    }
    /// <summary>
    /// 生成怪兽父级
    /// </summary>
    /// <param name="parent">父级</param>
    /// <param name="name">名称</param>
    private GameObject InsEnemyAreaParentPrefab(GameObject parent, string name)
    {
        // Same setup as the player area, registered in enemyAreaParentList, which also receives
        // every tag that is neither player nor normal.
        GameObject area = Instantiate(showEnemyPrefab);
        area.name = name;
        area.transform.parent = parent.transform;
        area.transform.localPosition = new Vector3(0, 0, 0);
        area.transform.localScale = new Vector3(1, 1, 1);
        enemyAreaParentList.Add(area);
        return area;
    }
    #endregion

    #region 轴的绘制以及播放顺序
    /// <summary>
    /// 绘制轴
    /// </summary>
    private void DrawAxisFun()
    {
        // For each axis i, first and second start as the scaled axis points, and iSpinFirst starts
        // at their midpoint. The shape rules below then replace these values. rotateDirection and
        // rotateAxisY have one entry per axis mark and are indexed by the same i.
        Vector3 first = new Vector3();              // 转轴的第1块
        Vector3 second = new Vector3();             // 转轴的第2块
        Vector3 iSpinFirst = new Vector3();         // 第1块的旋转轴点
        bool[] rotateDirection = JudgeRotateDirection();
        float[] rotateAxisY = JudgeRotateAxisY();
        for (int i = 0; i < axisPointFirst.Length; i++)
        {
            MapShape axisShapeFirstArray = BonusMADTool.Instance.ChangeStringToMapShape(axisShapeFirst[i].ToString());
            MapShape axisShapeSecondArray = BonusMADTool.Instance.ChangeStringToMapShape(axisShapeSecond[i].ToString());
            first.x = float.Parse(axisPointFirst[i][0].ToString()) / MADConst.POSITION_FACTOR;
            first.y = (float.Parse(axisPointFirst[i][1].ToString()) / MADConst.POSITION_FACTOR);
            first.z = float.Parse(axisPointFirst[i][2].ToString()) / MADConst.POSITION_FACTOR;
            second.x = float.Parse(axisPointSecond[i][0].ToString()) / MADConst.POSITION_FACTOR;
            second.y = (float.Parse(axisPointSecond[i][1].ToString()) / MADConst.POSITION_FACTOR);
            second.z = float.Parse(axisPointSecond[i][2].ToString()) / MADConst.POSITION_FACTOR;
            iSpinFirst = (first + second) / 2;
            Vector3 firstRotate = new Vector3();
            firstRotate.x = float.Parse(axisRotationFirst[i][0].ToString());
            firstRotate.y = float.Parse(axisRotationFirst[i][1].ToString());
            firstRotate.z = float.Parse(axisRotationFirst[i][2].ToString());
            Vector3 secondRotate = new Vector3();
            secondRotate.x = float.Parse(axisRotationSecond[i][0].ToString());
            secondRotate.y = float.Parse(axisRotationSecond[i][1].ToString());
            secondRotate.z = float.Parse(axisRotationSecond[i][2].ToString());
            // 转轴的坐标计算
            if (axisShapeFirstArray == MapShape.EquTriangle)
            {
                first = EquVertex.CalculateEquCenter(first, firstRotate);
            }
            else if (axisShapeFirstArray == MapShape.Triangle)
            {
                first = TriVertex.CalculateTriangelCenter(first, firstRotate);
            }
            if (axisShapeSecondArray == MapShape.EquTriangle)
            {
                second = EquVertex.CalculateEquCenter(second, secondRotate);
            }
            else if (axisShapeSecondArray == MapShape.Triangle)
            {
                second = TriVertex.CalculateTriangelCenter(second, secondRotate);
            }
            // 半方砖块和任意形状砖块
            if (axisShapeSecondArray == MapShape.HalfSquare && axisShapeFirstArray != MapShape.HalfSquare)
            {
                Vector3[] halfSuqVertex = HalfSquVertex.CalculateHalfSquVertex(second, secondRotate);
                Vector3[] hexMidVertex = HexVertex.CalculateHexMidPosition(first, firstRotate);     // 正六边形的中点顶点
                for (int j = 0; j < halfSuqVertex.Length; j++)
                {
                    for (int k = 0; k < hexMidVertex.Length; k++)
                    {
                        if (Vector3.Distance(halfSuqVertex[j], hexMidVertex[k]) < 0.05f)
                        {
                            second = halfSuqVertex[j];
                        }
                    }
                }
                Vector3[] equVertex = EquVertex.CalculateEquVertex(first, firstRotate);             // 等边三角形的4个顶点
                Vector3[] original = equVertex;
                equVertex[0] = (original[0] + original[1]) / 2;
                equVertex[1] = (original[1] + original[2]) / 2;
                equVertex[2] = (original[2] + original[0] * 2 - original[1]) / 2;
                for (int j = 0; j < halfSuqVertex.Length; j++)
                {
                    for (int k = 0; k < equVertex.Length; k++)
                    {
                        if (Vector3.Distance(halfSuqVertex[j], equVertex[k]) < 0.3f)
                        {
                            second = halfSuqVertex[j];
                        }
                    }
                }
            }
            if (axisShapeFirstArray == MapShape.HalfSquare && axisShapeSecondArray != MapShape.HalfSquare)
            {
                Vector3[] halfSuqVertex = HalfSquVertex.CalculateHalfSquVertex(first, firstRotate);
                Vector3[] hexMidVertex = HexVertex.CalculateHexMidPosition(second, secondRotate);     // 正六边形的中点顶点
                for (int j = 0; j < halfSuqVertex.Length; j++)
                {
                    for (int k = 0; k < hexMidVertex.Length; k++)
                    {
                        if (Vector3.Distance(hexMidVertex[k], halfSuqVertex[j]) < 0.05f)
                        {
                            first = halfSuqVertex[j];
                        }
                    }
                }
                Vector3[] equVertex = EquVertex.CalculateEquVertex(second, secondRotate);             // 等边三角形的4个顶点
                Vector3[] original = equVertex;
                equVertex[0] = (original[0] + original[1]) / 2;
                equVertex[1] = (original[1] + original[2]) / 2;
                equVertex[2] = (original[2] + original[0] * 2 - original[1]) / 2;
                for (int j = 0; j < halfSuqVertex.Length; j++)
                {
                    for (int k = 0; k < equVertex.Length; k++)
                    {
                        if (Vector3.Distance(halfSuqVertex[j], equVertex[k]) < 0.3f)
                        {
                            first = halfSuqVertex[j];
                        }
                    }
                }
            }
            // 等腰直角三角形和正方形
            if (axisShapeFirstArray == MapShape.IsoTriangle && axisShapeSecondArray == MapShape.Square)
            {
                Vector3[] isoVertex = IsoVertex.CalculateIsoVertex(first, firstRotate);
                Vector3 isoCenter = IsoVertex.CalculateIsoCenter(first, firstRotate);
                Vector3[] squVertex = SquVertex.CalculateSquMidPosition(second, secondRotate);
                for (int j = 0; j < isoVertex.Length; j++)
                {
                    for (int k = 0; k < squVertex.Length; k++)
                    {
                        if (Vector3.Distance(isoVertex[j], squVertex[k]) < 0.3f)
                        {
                            first = squVertex[k];
                            iSpinFirst = first;
                        }
                    }
                }
                for (int j = 0; j < squVertex.Length; j++)
                {
                    if (Vector3.Distance(isoCenter, squVertex[j]) < 0.05f)
                    {
                        first = squVertex[j];
                        iSpinFirst = first;
                    }
                }
            }
            else if (axisShapeFirstArray == MapShape.Square && axisShapeSecondArray == MapShape.IsoTriangle)
            {
                Vector3[] squVertex = SquVertex.CalculateSquMidPosition(first, firstRotate);
                Vector3[] isoVertex = IsoVertex.CalculateIsoVertex(second, secondRotate);
                Vector3 isoCenter = IsoVertex.CalculateIsoCenter(second, secondRotate);
                for (int j = 0; j < squVertex.Length; j++)
                {
                    for (int k = 0; k < isoVertex.Length; k++)
                    {
                        if (Vector3.Distance(squVertex[j], isoVertex[k]) < 0.3f)
                        {
                            second = squVertex[j];
                            iSpinFirst = second;
                        }
                    }
                }
                for (int j = 0; j < squVertex.Length; j++)
                {
                    if (Vector3.Distance(isoCenter, squVertex[j]) < 0.05f)
                    {
                        second = squVertex[j];
                        iSpinFirst = second;
                    }
                }
            }

            // With a nonzero y rotation, the pivot is the average of the first tile's vertices
            // that lie within 0.05 of a vertex of the second tile. Two squares sharing an edge
            // give two shared corners, so the pivot is the middle of that edge, and one shared
            // corner gives that corner. Only Square, IsoTriangle and EquTriangle tiles contribute
            // vertices.
            if (Mathf.Abs(rotateAxisY[i]) > 0)      // 对于等边三角形存在顶点的情况
            {
                List<Vector3> pointFirstArr = new List<Vector3>();
                List<Vector3> pointSecondArr = new List<Vector3>();
                if (axisShapeFirstArray == MapShape.Square)
                {
                    Vector3[] squArr = SquVertex.CalculateSquVertex(first, firstRotate);
                    for (int j = 0; j < squArr.Length; j++)
                    {
                        pointFirstArr.Add(squArr[j]);
                    }
                }
                else if (axisShapeFirstArray == MapShape.IsoTriangle)
                {
                    Vector3[] isoArr = IsoVertex.CalculateIsoVertex(first, firstRotate);
                    for (int j = 0; j < isoArr.Length; j++)
                    {
                        pointFirstArr.Add(isoArr[j]);
                    }
                }
                else if (axisShapeFirstArray == MapShape.EquTriangle)
                {
                    Vector3 equCenter = EquVertex.CalculateEquPosition(first, firstRotate);
                    Vector3[] equArr = EquVertex.CalculateEquVertex(equCenter, firstRotate);
                    for (int j = 0; j < equArr.Length; j++)
                    {
                        pointFirstArr.Add(equArr[j]);
                    }
                }

                if (axisShapeSecondArray == MapShape.Square)
                {
                    Vector3[] squArr = SquVertex.CalculateSquVertex(second, secondRotate);
                    for (int j = 0; j < squArr.Length; j++)
                    {
                        pointSecondArr.Add(squArr[j]);
                    }
                }
                else if (axisShapeSecondArray == MapShape.IsoTriangle)
                {
                    Vector3[] isoArr = IsoVertex.CalculateIsoVertex(second, secondRotate);
                    for (int j = 0; j < isoArr.Length; j++)
                    {
                        pointSecondArr.Add(isoArr[j]);
                    }
                }
                else if (axisShapeSecondArray == MapShape.EquTriangle)
                {
                    Vector3 equCenter = EquVertex.CalculateEquPosition(second, secondRotate);
                    Vector3[] equArr = EquVertex.CalculateEquVertex(equCenter, secondRotate);
                    for (int j = 0; j < equArr.Length; j++)
                    {
                        pointSecondArr.Add(equArr[j]);
                    }
                }

                List<Vector3> targetPointArr = new List<Vector3>();
                for (int j = 0; j < pointFirstArr.Count; j++)
                {
                    for (int k = 0; k < pointSecondArr.Count; k++)
                    {
                        if (Vector3.Distance(pointFirstArr[j], pointSecondArr[k]) < 0.05f)
                        {
                            targetPointArr.Add(pointFirstArr[j]);
                        }
                    }
                }
                Vector3 midPoint = new Vector3();
                for (int j = 0; j < targetPointArr.Count; j++)
                {
                    midPoint = midPoint + targetPointArr[j];
                }
                iSpinFirst = midPoint / targetPointArr.Count;
            }
            else                          // 对于不存在顶点的情况
            {
                // Without y rotation, rotateDirection picks whose shape helper computes the pivot.
                // true uses the first tile's shape with (first, second), and false uses the second
                // tile's shape with the arguments reversed. IsoTriangle and HalfSquare have no
                // branch and keep the pivot set earlier.
                if (rotateDirection[i])         // 方向1
                {
                    if (axisShapeFirstArray == MapShape.Square)
                    {
                        iSpinFirst = SquVertex.CalculateSquSpinPoint(first, second);
                    }
                    else if (axisShapeFirstArray == MapShape.EquTriangle)
                    {
                        iSpinFirst = EquVertex.CalculateEquSpinPoint(first, second);
                    }
                    else if (axisShapeFirstArray == MapShape.Triangle)
                    {
                        iSpinFirst = TriVertex.CalculateTriSpinPoint(first, second);
                    }
                    else if (axisShapeFirstArray == MapShape.Hexagon)
                    {
                        iSpinFirst = HexVertex.CalculateHexSpinPoint(first, second);
                    }
                    else if (axisShapeFirstArray == MapShape.Octagon)
                    {
                        iSpinFirst = OctVertex.CalculateOctSpinPoint(first, second);
                    }
                }
                else                            // 方向2
                {
                    if (axisShapeSecondArray == MapShape.Square)
                    {
                        iSpinFirst = SquVertex.CalculateSquSpinPoint(second, first);
                    }
                    else if (axisShapeSecondArray == MapShape.EquTriangle)
                    {
                        iSpinFirst = EquVertex.CalculateEquSpinPoint(second, first);
                    }
                    else if (axisShapeSecondArray == MapShape.Triangle)
                    {
                        iSpinFirst = TriVertex.CalculateTriSpinPoint(second, first);
                    }
                    else if (axisShapeSecondArray == MapShape.Hexagon)
                    {
                        iSpinFirst = HexVertex.CalculateHexSpinPoint(second, first);
                    }
                    else if (axisShapeSecondArray == MapShape.Octagon)
                    {
                        iSpinFirst = OctVertex.CalculateOctSpinPoint(second, first);
                    }
                }
                // 为了方便验证是否是组合地图，这里添加两个条件
                if (axisShapeFirstArray == MapShape.Square && axisShapeSecondArray == MapShape.Square)
                {
                    // Tile positions are rebuilt here the same way CreateTileMap does it, because
                    // CreateTileMap has not run yet when DrawAxisFun runs.
                    Vector3[] position = new Vector3[tileMapPosition.Length];
                    // 修改基本区域的位置赋值
                    for (int j = 0; j < position.Length; j++)
                    {
                        position[j].x = float.Parse(tileMapPosition[j][0].ToString()) / MADConst.POSITION_FACTOR;
                        position[j].y = float.Parse(tileMapPosition[j][1].ToString()) / MADConst.POSITION_FACTOR;
                        position[j].z = float.Parse(tileMapPosition[j][2].ToString()) / MADConst.POSITION_FACTOR;
                    }
                    for (int j = 0; j < tileMapPosition.Length; j++)                                // 如果其中一块砖块的位置 
                    {                                                                               // 等于first和second中点
                        if (Vector3.Distance(first, position[j]) < 0.1f && Vector3.Distance(second, position[j]) < 0.1f)   // 优化：为便捷立方椎之间的连接
                        {
                            iSpinFirst = (first + second) / 2;
                            break;// 加快遍历
                        }
                    }
                }
                else if (axisShapeFirstArray == MapShape.EquTriangle && axisShapeSecondArray == MapShape.EquTriangle)
                {
                    iSpinFirst = (first + second) / 2;
                }

                if (axisShapeFirstArray == MapShape.Hexagon && axisShapeSecondArray == MapShape.HalfSquare)
                {
                    iSpinFirst = second;
                }
                else if (axisShapeFirstArray == MapShape.HalfSquare && axisShapeSecondArray == MapShape.Hexagon)
                {
                    iSpinFirst = first;
                }
            }

            // 如果方向是2则交换
            if (!rotateDirection[i])
            {
                Vector3 temp = first;
                first = second;
                second = temp;
            }

            if (Mathf.Abs(rotateAxisY[i]) > 0f)      // 对于等边三角形存在顶点的情况
            {
                // A marker is placed at the pivot with y fixed at 0.3. A positive y rotation uses
                // axis (0,-1,0). A negative one uses (0,1,0) and mirrors the marker on x. Only
                // these axes get a marker, so m_axisArr can be shorter than the number of axes.
                GameObject axisObj = Instantiate(m_axis);
                axisObj.transform.parent = ShowMap.transform;
                axisObj.transform.position = new Vector3(iSpinFirst.x, 0.3f, iSpinFirst.z);
                m_axisArr.Add(axisObj);
                if (rotateAxisY[i] > 0f)
                {
                    iSpinAxis.Add(new Vector3(0, -1, 0));
                }
                else
                {
                    iSpinAxis.Add(new Vector3(0, 1, 0));
                    axisObj.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
            else                                    // 对于不存在顶点的情况
            {
                // Without y rotation the axis lies flat and perpendicular to the line from first
                // to second.
                iSpinAxis.Add(CalculateSpinAxis(first, second));
            }
            // One pivot and one axis are appended per axis entry. This keeps iSpinPoint and
            // iSpinAxis aligned with axisMarkFirst for the lookup in SpawnedAreaParent.
            iSpinPoint.Add(iSpinFirst);
        }
    }
    /// <summary>
    /// 求出砖块的旋转方向
    /// </summary>
    private bool[] JudgeRotateDirection()
    {
        // Entry i becomes true when the axis's first mark is an area and its second mark is that
        // area's parent, and false for the reverse pairing. Axes that match no area keep the
        // default false, and when several areas match, the last match decides.
        bool[] direction = new bool[axisMarkFirst.Count];
        string[] areaOrderArray = new string[areaOrder.Count];                    // 砖块序号集合
        for (int i = 0; i < areaOrder.Count; i++)
        {
            areaOrderArray[i] = areaOrder[i].ToString().Substring(0, 2 + m_subLength);
        }
        string[] areaParentArray = new string[areaParent.Count];                   // 父级标签集合
        for (int i = 0; i < areaParent.Count; i++)
        {
            areaParentArray[i] = areaParent[i].ToString();
        }
        for (int i = 0; i < axisMarkFirst.Count; i++)                               // 第一个标记集合
        {
            for (int j = 0; j < areaOrder.Count; j++)                               // 标签集合
            {
                if (axisMarkFirst[i].ToString() == areaOrderArray[j] && axisMarkSecond[i].ToString() == areaParentArray[j])
                {
                    direction[i] = true;
                }
                else if (axisMarkFirst[i].ToString() == areaParentArray[j] && axisMarkSecond[i].ToString() == areaOrderArray[j])
                {
                    direction[i] = false;
                }
            }
        }
        return direction;
    }
    /// <summary>
    /// 判定y轴的旋转方向
    /// </summary>
    /// <returns></returns>
    private float[] JudgeRotateAxisY()
    {
        // For each axis this takes the mark that names the area itself rather than its parent, and
        // reads that area's raw y rotation. DrawAxisFun uses only whether the value is zero and
        // its sign. An axis whose area has no rotation mark stays 0, meaning no y rotation.
        float[] targetValue = new float[axisMarkFirst.Count];
        bool[] direction = JudgeRotateDirection();
        string targetMark = string.Empty;
        for (int i = 0; i < direction.Length; i++)
        {
            if (direction[i])
            {
                targetMark = axisMarkFirst[i].ToString();
            }
            else
            {
                targetMark = axisMarkSecond[i].ToString();
            }
            for (int j = 0; j < areaRotationMark.Count; j++)
            {
                if (targetMark == areaRotationMark[j].ToString())
                {
                    targetValue[i] = float.Parse(areaRotationNumber[j][1].ToString());
                }
            }
        }
        return targetValue;
    }
    /// <summary>
    /// 求出转轴数组
    /// </summary>
    /// <returns></returns>
    private Vector3 CalculateSpinAxis(Vector3 iStartPos, Vector3 iEndPos)
    {
        // The returned axis is perpendicular to the start-to-end line in the XZ plane: (1,0,diff)
        // dotted with (dx,dz) gives dx + (−dx/dz)·dz = 0. For start (0,0,0) and end (1,0,1), diff
        // is −1 and the axis is (1,0,−1), returned unchanged because start z is not greater. When
        // both z values are equal, the axis is ±z, chosen by which x is larger. The result is not
        // normalized.
        if (Mathf.Abs(iEndPos.z - iStartPos.z) > 0.01f)
        {
            float diff = (iStartPos.x - iEndPos.x) / (iEndPos.z - iStartPos.z);
            Vector3 axis = new Vector3(1, 0, diff);
            if (iStartPos.z > iEndPos.z)
            {
                return -axis;
            }
            else
            {
                return axis;
            }
        }
        else
        {
            if (iStartPos.x > iEndPos.x)
            {
                return new Vector3(0, 0, 1);
            }
            else
            {
                return new Vector3(0, 0, -1);
            }
        }
    }
    /// <summary>
    /// 播放方法
    /// </summary>
    public void PlayFun()
    {
        // Playback starts with the last group, the one with the lowest sort number, and turns all
        // of its areas at once. At least one group must exist, or the index length-1 is out of
        // range.
        BonusMADTool.Instance.PLAY_MODE = PlayMode.Play;
        // 计算step
        CalculatePlaySum();
        index++;                                                        // 统计步数
        if (m_axisArr.Count > 0)
        {
            ((GameObject)m_axisArr[0]).SetActive(false);
            m_axisIndex++;
        }
        int length = playOrderList.Count;                               // 播放区域数组长度
        BonusMADTool.Instance.NEXT_AREA_COMPONENT.Clear();              // 砖块的父级
        // For each area in that group, NEXT_AREA_COMPONENT receives the children of the area's
        // parent whose names begin with MAP_SHAPE_BASIC. A name shorter than two characters would
        // make Substring throw.
        for (int i = 0; i < playOrderList[length - 1].Count; i++)
        {
            List<GameObject> componentArr = new List<GameObject>();        // 父级里面的子级（砖块）
            for (int h = 0; h < playOrderList[length - 1][i].transform.parent.transform.childCount; h++)
            {
                if (playOrderList[length - 1][i].transform.parent.transform.GetChild(h).name.Substring(0, 2) == MADConst.MAP_SHAPE_BASIC)
                {
                    componentArr.Add(playOrderList[length - 1][i].transform.parent.transform.GetChild(h).gameObject);
                }
            }
            BonusMADTool.Instance.NEXT_AREA_COMPONENT.Add(componentArr);
        }
        for (int i = 0; i < playOrderList[length - 1].Count; i++)       // 旋转
        {
            // Each area's BonusShowPrefab receives its angle, rotation axis, pivot and axis
            // vector. The pivot is lifted by 0.035 on y.
            playOrderList[length - 1][i].GetComponent<BonusShowPrefab>().isPlay = true;
            playOrderList[length - 1][i].GetComponent<BonusShowPrefab>().rotateFlag = true;
            playOrderList[length - 1][i].GetComponent<BonusShowPrefab>().target = JudgeRotateNumber(rotateNumberList[length - 1][i]);
            playOrderList[length - 1][i].GetComponent<BonusShowPrefab>().rotateAxis = JudgeRotateAxis(rotateNumberList[length - 1][i]);
            playOrderList[length - 1][i].GetComponent<BonusShowPrefab>().point = new Vector3(rotatePointList[length - 1][i].x, rotatePointList[length - 1][i].y + 0.035f, rotatePointList[length - 1][i].z);
            playOrderList[length - 1][i].GetComponent<BonusShowPrefab>().axis = rotateAxisList[length - 1][i];
        }
        SoundControl.instance.fPlaySound("zhedie", "Audio/bonusaudio/",false);
    }
    /// <summary>
    /// 播放下一个顺序
    /// </summary>
    public void PlayNextFun()
    {
        // A marker is hidden on every call while markers remain, even when no area is turned.
        if (m_axisIndex < m_axisArr.Count)                              // 转轴里面最后一个函数
        {
            ((GameObject)m_axisArr[m_axisIndex]).SetActive(false);
            m_axisIndex++;
        }
        // length-1 is the group being played. With group sizes [1,2,2,1], PlayFun plays group 3.
        // The next two calls play items 0 and 1 of group 2, after which playNextNumber becomes 1.
        // The following two calls play group 1. A fifth call finds length 1 and turns nothing, so
        // group 0 never turns.
        int length = playOrderList.Count - 1 - playNextNumber;          // 当前播放数组的长度
        if (length > 1)
        {
            index++;                                                        // 统计步数为每一次白色花播放语音
            int playIndex = playThisNumber;
            BonusMADTool.Instance.NEXT_AREA_COMPONENT.Clear();              // 砖块的父级
            List<GameObject> componentArr = new List<GameObject>();        // 父级里面的子级（砖块）
            for (int h = 0; h < playOrderList[length - 1][playIndex].transform.parent.transform.childCount; h++)
            {
                if (playOrderList[length - 1][playIndex].transform.parent.transform.GetChild(h).name.Substring(0, 2) == MADConst.MAP_SHAPE_BASIC)
                {
                    componentArr.Add(playOrderList[length - 1][playIndex].transform.parent.transform.GetChild(h).gameObject);
                }
            }
            BonusMADTool.Instance.NEXT_AREA_COMPONENT.Add(componentArr);
            playOrderList[length - 1][playIndex].GetComponent<BonusShowPrefab>().isPlay = true;
            playOrderList[length - 1][playIndex].GetComponent<BonusShowPrefab>().rotateFlag = true;
            playOrderList[length - 1][playIndex].GetComponent<BonusShowPrefab>().target = JudgeRotateNumber(rotateNumberList[length - 1][playIndex]);
            playOrderList[length - 1][playIndex].GetComponent<BonusShowPrefab>().rotateAxis = JudgeRotateAxis(rotateNumberList[length - 1][playIndex]);
            if (BonusMADTool.Instance.ANIMATION_PLAY_NUMBER == 1)
            {
                playOrderList[length - 1][playIndex].GetComponent<BonusShowPrefab>().point = new Vector3(rotatePointList[length - 1][playIndex].x, rotatePointList[length - 1][playIndex].y + 0.035f, rotatePointList[length - 1][playIndex].z);
            }
            else
            {
                playOrderList[length - 1][playIndex].GetComponent<BonusShowPrefab>().point = new Vector3(rotatePointList[length - 1][playIndex].x, rotatePointList[length - 1][playIndex].y + 0.035f, rotatePointList[length - 1][playIndex].z);
            }
            playOrderList[length - 1][playIndex].GetComponent<BonusShowPrefab>().axis = rotateAxisList[length - 1][playIndex];
            // When the group's last item has been started, the counters move on to the first item
            // of the group in front of it.
            playThisNumber++;
            if (playThisNumber == playOrderList[length - 1].Count)
            {
                playNextNumber++;
                playThisNumber = 0;
            }
            SoundControl.instance.fPlaySound("zhedie", "Audio/bonusaudio/", false);
        }
    }
    /// <summary>
    /// 计算播放的STEP数
    /// </summary>
    private void CalculatePlaySum()
    {
        // Counts the areas in every group except group 0, the ones that can ever turn. Group sizes
        // [1,2,2,1] give 5.
        BonusMADTool.Instance.ANIMATION_PLAY_NUMBER = 0;
        for (int i = 1; i < playOrderList.Count; i++)
        {
            for (int j = 0; j < playOrderList[i].Count; j++)
            {
                BonusMADTool.Instance.ANIMATION_PLAY_NUMBER++;
            }
        }
    }
    /// <summary>
    /// 计算当前旋转的角度
    /// </summary>
    /// <param name="iRotate"></param>
    private float JudgeRotateNumber(Vector3 iRotate)
    {
        // Returns the first nonzero component, checked in x, y, z order. y is returned without its
        // sign, because that sign already chose the (0,±1,0) axis in DrawAxisFun. (0,−90,0) gives
        // 90, and a zero vector gives 0.
        if (Mathf.Abs(iRotate.x) > 0)
        {
            return iRotate.x;
        }
        if (Mathf.Abs(iRotate.y) > 0)
        {
            return Mathf.Abs(iRotate.y);
        }
        if (Mathf.Abs(iRotate.z) > 0)
        {
            return iRotate.z;
        }
        return 0;
    }
    /// <summary>
    /// 计算旋转的轴
    /// </summary>
    /// <param name="iRotate"></param>
    private RotateAxis JudgeRotateAxis(Vector3 iRotate)
    {
        // Uses the same x, y, z order as JudgeRotateNumber, so an area with several nonzero
        // components reports only the first one.
        if (Mathf.Abs(iRotate.x) > 0)
        {
            return RotateAxis.RotateX;
        }
        if (Mathf.Abs(iRotate.y) > 0)
        {
            return RotateAxis.RotateY;
        }
        if (Mathf.Abs(iRotate.z) > 0)
        {
            return RotateAxis.RotateZ;
        }
        return RotateAxis.None;
    }

    #endregion

    #region 随机生成怪兽
    /// <summary>
    /// 随机生成怪兽
    /// </summary>
    private void OnRandomEnemy()
    {
        // The three index lists are emptied here, so loading again does not repeat their entries.
        // The item type lists are emptied only in fClear.
        BonusMADTool.Instance.BAG_BOSS_INDEX_ARR.Clear();
        BonusMADTool.Instance.SMALL_BOSS_INDEX_ARR.Clear();
        BonusMADTool.Instance.ENEMY_INDEX_ARR.Clear();
        vNoEnemyAreaList.Clear();
        fProduceEnemy();
    }
    private void fProduceEnemy()
    {
        // randomArea[0] and [1] are parallel. Labels [1,5] with indices [7,9] put 7 into
        // ENEMY_INDEX_ARR and 9 into BAG_BOSS_INDEX_ARR. Lists [2] and [3] are appended to the
        // item type lists as integers.
        ArrayList enemyLabel = (ArrayList)randomArea[0];
        ArrayList enemyIndex = (ArrayList)randomArea[1];
        for (int j = 0; j < enemyLabel.Count; j++)
        {
            OnRange(int.Parse(enemyLabel[j].ToString()), int.Parse(enemyIndex[j].ToString()));
        }
        ArrayList proTypeArr = (ArrayList)randomArea[2];
        for (int j = 0; j < proTypeArr.Count; j++)
        {
            BonusMADTool.Instance.GET_PeperType.Add(int.Parse(proTypeArr[j].ToString()));
        }
        ArrayList proTypeIndexArr = (ArrayList)randomArea[3];
        for (int j = 0; j < proTypeIndexArr.Count; j++)
        {
            BonusMADTool.Instance.GET_PeperTypeIndex.Add(int.Parse(proTypeIndexArr[j].ToString()));
        }
    }

    private void OnRange(int enemyLabel, int index)
    {
        // Labels other than 1, 4 and 5 are ignored, so their indices are stored nowhere.
        switch (enemyLabel)
        {
            case 1:
                BonusMADTool.Instance.ENEMY_INDEX_ARR.Add(index);
                break;
            case 4:
                BonusMADTool.Instance.SMALL_BOSS_INDEX_ARR.Add(index);
                break;
            case 5:
                BonusMADTool.Instance.BAG_BOSS_INDEX_ARR.Add(index);
                break;
        }
    }
    #endregion
}
