/*
 * Builds a foldable tile map from a JSON level file and then drives its fold and rotate animations
 * one step at a time. ShowMapFun loads the file into the ArrayList fields through ReadJsonToMap
 * and AssignMapNature. It may then turn one player area into the enemy area by weighted random
 * choice, and after that it must run DrawAxisFun, SpawnedAreaParent and CreateTileMap in that
 * order, because each one reads lists the previous one fills. The result is a tree of area objects
 * under ShowMap, grouped by play order into playOrderList, with matching rotation amounts, pivot
 * points and axes. PlayFun and PlayNextFun/fNextFun animate the groups from the lowest play order
 * upward, ReplayFun and ReplayNextFun play them back with negated angles, and fClear resets the
 * shared lists, counters and MADTool state before another map is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Most state lives in parallel ArrayLists decoded from JSON. Each list is indexed per tile, per
/// area or per axis, so the lists in each of those families must have matching lengths.
/// </summary>
public class MapControl : MonoBehaviour
{
    //======公有参数=====//
    //变量
    public static MapControl instance;
    //物体
    public GameObject ShowMap;
    public GameObject ShowAxis;
    /// <summary>
    /// Tile prefabs chosen by shape in CreateBasicTileMap; squarePrefab also serves any shape
    /// without its own branch. Each must carry a BasicShowModule component, which is read right
    /// after instantiation.
    /// </summary>
    public GameObject squarePrefab;
    public GameObject equTrianglePrefab;
    public GameObject isoTrianglePrefab;
    /// <summary>
    /// Area container prefabs used by the Ins...AreaParentPrefab methods; the play and replay
    /// methods read a ShowPrefab component from these containers.
    /// </summary>
    public GameObject showPlayerPrefab;
    public GameObject showNormalPrefab;
    public GameObject showEnemyPrefab;
    public GameObject trianglePrefab;
    public GameObject hexagonPrefab;
    public GameObject octagonPrefab;
    public GameObject halfSquPrefab;

    /// <summary>
    /// Indexed per tile, in step with mapPosition, mapRotation, areaMark, tileModeLabel and
    /// tileModelScale; CreateTileMap and CreateBasicTileMap read them all with the same index.
    /// </summary>
    private ArrayList mapShape;//瓷砖形状数组

    private ArrayList mapPosition; //瓷砖位置数组
    /// <summary>
    /// Same rows as mapPosition, cast so that each [x,y,z] row can be indexed as [row][component];
    /// values are divided by POSITION_FACTOR where used.
    /// </summary>
    private ArrayList[] tileMapPosition; //瓷砖位置二维数组

    private ArrayList mapRotation;//瓷砖旋转角度数组
    private ArrayList[] tileMapRotation; //瓷砖旋转角度二维数组

    /// <summary>
    /// One row per axis. The axis point, mark, shape and rotation lists all share this index, which
    /// DrawAxisFun, JudgeRotateDirection and SpawnedAreaParent rely on.
    /// </summary>
    private ArrayList pointFirst;//轴直径第一个点空位置数组
    private ArrayList[] axisPointFirst;//轴直径第一个点空位置二维数组
    private ArrayList pointSecond;//轴直径第二个点空位置数组
    private ArrayList[] axisPointSecond;//轴直径第二个点空位置二维数组

    private ArrayList axisMarkFirst;//轴直径第一个点序号数组
    private ArrayList axisMarkSecond;//轴直径第二个点序号数组

    private ArrayList axisShapeFirst;//轴直径第一个点形状数组
    private ArrayList axisShapeSecond;//轴直径第二个点形状数组

    private ArrayList rotationFirst; //第一个瓷砖旋转轴数组
    private ArrayList[] axisRotationFirst; //第一个瓷砖旋转轴二维数组
    private ArrayList rotationSecond; //第二个瓷砖旋转轴数组
    private ArrayList[] axisRotationSecond; //第二个瓷砖旋转轴二维数组

    /// <summary>
    /// Per tile: a two-character type prefix followed by m_subLength characters of area id.
    /// </summary>
    private ArrayList areaMark; //区域序号数组
    /// <summary>
    /// Per area: prefix, id, then the play order number; areaParent holds the parent's prefix and
    /// id at the same index.
    /// </summary>
    private ArrayList areaOrder; //区域演出顺序序号数组
    private ArrayList areaParent; //区域方格父区域数组

    /// <summary>
    /// Rows of [x,y,z] matched to areas through areaRotationMark at the same index.
    /// SpawnedAreaParent divides them by ROTATION_FACTOR, while JudgeRotateAxisY reads y undivided,
    /// where only its sign and whether it is zero matter.
    /// </summary>
    private ArrayList rotationNumber; //区域旋转度数数组
    private ArrayList[] areaRotationNumber; //区域旋转度数二维数组
    private ArrayList areaRotationMark; //区域旋转度数序号数组

    private ArrayList areaPlayerProb; //区域玩家概率数组
    private ArrayList areaEnemyProb; //区域敌人概率数组

    private ArrayList mapCameraSize; //地图相机大小

    /// <summary>
    /// Forward cursors for fNextFun: playThisNumber is the member within the current group, and
    /// playNextNumber counts groups finished after PlayFun's first batch.
    /// </summary>
    private int playThisNumber;
    private int playNextNumber;
    /// <summary>
    /// The same pair for ReplayNextFun; PlayFun resets them to 0.
    /// </summary>
    private int replayThisNumber;
    private int replayNextNumber;  
    //地图大小
    //mapShape: [[area1,area2,...],[....],...], mapPosition: [[x1,y1,z1],[x2,y2,z2],...]
    //mapRotation: [[x1,y1,z1],[x2,y2,z2],...],mapSize: [size1,size2,...]
    //axisPointFirst: [[ix1,iy1,iz1],[ix2,iy2,iz2],...],axisPointSecond: [[ox1,oy1,oz1],[ox2,oy2,oz2],...]
    //axisShape: [[ishape1,oshape1],[ishape2,oshape2],...]
    //axisMark: [[i1,j1],[i2,j2],...],axisMarkSecond: [[iorder1,jorder1],[iorder2,jorder2]...]
    //axisRotation: [[iRot1,oRot1],[iRot2,oRot2],...],
    //areaMark: [...], areaOrder: [...], areaParent: [...]
    // areaRotationNumber: [...]
    // areaRotationMark: [...]
    //areaPlayerProb: [...], areaEnemyProb: [...]
    //mapCameraSize
    private bool m_oldBoo;
    public GameObject T;
    public GameObject P;
    public List<Texture> ModulePicture;
    public ArrayList t_MapCameraSize;
    public int[] t_ModelShapeLabel;
    public int[][] t_ModelScale;
    float t_mapCameraSizeNum;
    float t_lastMapCameraSizeNum;

    /// <summary>
    /// Group bound used by PlayFun and fNextFun for the batch being played; SpawnedAreaParent
    /// declares its own local with the same name.
    /// </summary>
    int count;
    /// <summary>
    /// Raised once by PlayFun and once per fNextFun step; index - 1 selects the MAP_ROTATION_ARRAY
    /// entry that decides rotate or fold for that step.
    /// </summary>
    public int index;
    /// <summary>
    /// Prefab for the markers placed at vertical-axis pivots; the created markers are kept in
    /// m_axisArr so PlayFun can hide them.
    /// </summary>
    public GameObject m_axis;
    private int m_axisIndex;
    public ArrayList m_axisArr = new ArrayList();
    static Dictionary<String, int> le;
    //======私有参数=====//
    List<GameObject> playerAreaParentList = new List<GameObject>();//玩家区域父列表
    List<GameObject> normalAreaParentList = new List<GameObject>();//空地区域父列表
    List<GameObject> enemyAreaParentList = new List<GameObject>();//敌人区域父列表
    /// <summary>
    /// Group g holds the areas sharing one play order number, and group 0 has the highest number.
    /// rotateNumberList, rotatePointList and rotateAxisList hold each area's values at the same
    /// [group][member] position.
    /// </summary>
    private List<List<GameObject>> playOrderList = new List<List<GameObject>>();//瓷砖顺序列表
    private List<List<Vector3>> rotateNumberList = new List<List<Vector3>>();//瓷砖旋转度数列表
    private List<List<Vector3>> rotatePointList = new List<List<Vector3>>();//瓷砖旋转点列表
    private List<List<Vector3>> rotateAxisList = new List<List<Vector3>>();//瓷砖旋转轴列表
    /// <summary>
    /// One entry per axis row, appended by DrawAxisFun in axis order.
    /// </summary>
    private List<Vector3> iSpinPoint = new List<Vector3>();//轴旋转点列表
    private List<Vector3> iSpinAxis = new List<Vector3>();//轴旋转轴列表

    /// <summary>
    /// Count of id characters after the two-character prefix; set from the first areaOrder entry
    /// and not reset by fClear.
    /// </summary>
    private int m_subLength = 1;//截取长度

    /// <summary>
    /// Per-tile label and scale arrays, read by tile index in CreateBasicTileMap.
    /// </summary>
    private ArrayList tileModeLabel = new ArrayList();
    private ArrayList tileModelScale = new ArrayList();
    private ArrayList areaRotationLabel = new ArrayList();
    private ArrayList dfficulty = new ArrayList();
    /// <summary>
    /// Keeps the first instance as the singleton; any later copy destroys its whole GameObject, not
    /// just this component.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Undoes everything a loaded map left so that ShowMapFun can load another. It must follow a
    /// load, because the ArrayList fields are only created by ReadJsonToMap. The MADTool
    /// probability lists must be emptied here because AssignMapNature appends to them rather than
    /// replacing them.
    /// </summary>
    public void fClear()
    {
        JalrinoGameController.instance.isClick = false;
        MADTool.Instance.PLAYER_AREA_MEMBER.Clear();
        MADTool.Instance.PLAYER_AREA_PROB.Clear();
        MADTool.Instance.NORMAL_AREA_MEMBER.Clear();
        MADTool.Instance.ENEMY_AREA_MEMBER.Clear();
        MADTool.Instance.ENEMY_AREA_PROB.Clear();
        m_axisIndex = 0;
        m_axisArr.Clear();
        index = 0;
        mapShape.Clear();
        mapPosition.Clear();
        mapRotation.Clear();
        pointFirst.Clear();
        pointSecond.Clear();
        axisMarkFirst.Clear();
        axisMarkSecond.Clear();
        areaMark.Clear();
        areaOrder.Clear();
        areaParent.Clear();
        rotationNumber.Clear();
        areaRotationMark.Clear();
        playerAreaParentList.Clear();
        normalAreaParentList.Clear();
        enemyAreaParentList.Clear();
        playOrderList.Clear();
        rotateAxisList.Clear();
        rotateNumberList.Clear();
        rotatePointList.Clear();
        iSpinAxis.Clear();
        iSpinPoint.Clear();
        fDestroyAll(ShowMap);
        playThisNumber = 0;
        playNextNumber = 0;
        replayThisNumber = 0;
        replayNextNumber = 0;
        // Frees assets that are no longer referenced now that the map objects are queued for
        // destruction.
        Resources.UnloadUnusedAssets();
    }
    void fDestroyAll(GameObject target)
    {
        // Destroy takes effect at the end of the frame, so childCount stays constant during this
        // loop and every child index is visited.
        for (int i = 0; i < target.transform.childCount; i++)
        {
            Destroy(target.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 通过读取本地json文件，绘制地图瓷砖
    /// </summary>
    public void ShowMapFun(string text)
    {
        // Stores the file name where ReadJsonToMap reads it. The later steps depend on this order:
        // the enemy swap must rewrite the mark lists before the builders read them, DrawAxisFun
        // must fill iSpinPoint and iSpinAxis before SpawnedAreaParent looks them up, and
        // SpawnedAreaParent must create the containers CreateTileMap parents tiles to.
        MADTool.Instance.READ_FILE_NAME = text;
        ShowMap.SetActive(true);
        //读取本地json文件并获取瓷砖地图中的参数
        ReadJsonToMap();

        //创建出玩家随机概率列表
        List<float> probsAll = new List<float>();
        // Player probabilities come first and enemy ones after, so a chosen index below the player
        // count means a player entry and higher indices are offset by that count.
        for (int iterProb = 0; iterProb < MADTool.Instance.PLAYER_AREA_PROB.Count; iterProb++)
        {
            probsAll.Add(MADTool.Instance.PLAYER_AREA_PROB[iterProb]);
        }
        for (int iterProb = 0; iterProb < MADTool.Instance.ENEMY_AREA_PROB.Count; iterProb++)
        {
            probsAll.Add(MADTool.Instance.ENEMY_AREA_PROB[iterProb]);
        }
        // Index into probsAll of the entry with the highest random draw; it is 0 when every
        // probability is zero.
        int enemyMarkNumber = ChooseEnemyArea(probsAll);
        //创建敌人和玩家区域数组和概率列表
        List<string> playMark = new List<string>();
        List<string> enemyMark = new List<string>();
        // playMark and enemyMark get one entry per tile, so an area's mark repeats once for each
        // of its tiles; normal-prefixed marks go to neither list.
        for (int i = 0; i < areaMark.Count; i++)
        {
            string mark = areaMark[i].ToString().Substring(0, 2);
            if (mark == MADConst.AREA_MARK_PLAYER_BASIC)
            {
                playMark.Add(areaMark[i].ToString());
            }
            else if (mark == MADConst.AREA_MARK_ENEMY_BASIC)
            {
                enemyMark.Add(areaMark[i].ToString());
            }
        }
        //根据概率选择敌人区域
        string enemyMarkType = string.Empty;
        List<float> probsEnemyAppear = new List<float>();
        // An index below playMark.Count selects from playMark; anything higher is shifted down by
        // that count into enemyMark. probsEnemyAppear then collects, for each tile carrying the
        // chosen mark, the probability at that tile's position in the matching MADTool list.
        if (enemyMarkNumber < playMark.Count)
        {
            enemyMarkType = playMark[enemyMarkNumber];
            for (int i = 0; i < playMark.Count; i++)
            {
                if (enemyMarkType == playMark[i])
                {
                    probsEnemyAppear.Add(MADTool.Instance.PLAYER_AREA_PROB[i]);
                }
            }
        }
        else
        {
            enemyMarkType = enemyMark[enemyMarkNumber - playMark.Count];
            for (int i = 0; i < enemyMark.Count; i++)
            {
                if (enemyMarkType == enemyMark[i])
                {
                    probsEnemyAppear.Add(MADTool.Instance.ENEMY_AREA_PROB[i]);
                }
            }
        }
        //如果玩家区域存在不为0的概率，则交换敌人区域
        if (IsSickScene(MADTool.Instance.PLAYER_AREA_PROB))
        {
            ChangeEnemyArea(enemyMarkNumber);
        }
        //绘制旋转轴
        DrawAxisFun();
        //创建出画线的区域
        SpawnedAreaParent();
        //按照预先读取地图瓷砖父子关系，生成地图瓷砖
        CreateTileMap();
        // A second weighted draw, over probsEnemyAppear, picks which enemy tile becomes
        // ENEMY_APPEAR_POS. An index past ENEMY_AREA_MEMBER falls back to the first enemy tile, so
        // the map needs at least one enemy tile.
        int enemyAppearNumber = ChooseEnemyArea(probsEnemyAppear);
        
        if (enemyAppearNumber < MADTool.Instance.ENEMY_AREA_MEMBER.Count)
        {
            MADTool.Instance.ENEMY_APPEAR_POS = MADTool.Instance.ENEMY_AREA_MEMBER[enemyAppearNumber];
        }
        else
        {
            MADTool.Instance.ENEMY_APPEAR_POS = MADTool.Instance.ENEMY_AREA_MEMBER[0];
        }
        // MAP_FAST_CAMERA_SIZE was set from the mapCameraSize key during the read.
        CameraImprove.instance.fSetDis(MADTool.Instance.MAP_FAST_CAMERA_SIZE);
        
    }

    void ReadJsonToMap()
    {
        // Loads the level text named by READ_FILE_NAME and passes each top-level JSON key and
        // value to AssignMapNature. Hashtable order is not defined, so every case there stands
        // alone and none reads a field that another key sets.
        string json = FileModel.Instance.LoadTxtResources(MADTool.Instance.READ_FILE_NAME);
        Hashtable hash = (Hashtable)MiniJSON.jsonDecode(json);
        foreach (DictionaryEntry pair in hash)
        {
            AssignMapNature(pair.Key, pair.Value);
        }
    }

    void AssignMapNature(object iKey, object iValue)
    {
        // Stores one decoded JSON entry in its field. Keys that hold rows of coordinates also get
        // an ArrayList[] view, so rows can be indexed as [row][component]. Values stay as decoded
        // objects and are converted with float.Parse(ToString()) where used. Unknown keys are
        // ignored.
        switch (iKey.ToString())
        {
            case "mapShape":
                mapShape = (ArrayList)iValue;
                break;
            case "tileMapPosition":
                mapPosition = (ArrayList)iValue;
                tileMapPosition = new ArrayList[mapPosition.Count];
                for (int i = 0; i < mapPosition.Count; i++)
                {
                    tileMapPosition[i] = (ArrayList)mapPosition[i];
                }
                break;
            case "tileMapRotation":
                mapRotation = (ArrayList)iValue;
                tileMapRotation = new ArrayList[mapRotation.Count];
                for (int i = 0; i < mapRotation.Count; i++)
                {
                    tileMapRotation[i] = (ArrayList)mapRotation[i];
                }
                break;
            case "axisPointFirst":
                pointFirst = (ArrayList)iValue;
                axisPointFirst = new ArrayList[pointFirst.Count];
                for (int i = 0; i < pointFirst.Count; i++)
                {
                    axisPointFirst[i] = (ArrayList)pointFirst[i];
                }
                break;
            case "axisPointSecond":
                pointSecond = (ArrayList)iValue;
                axisPointSecond = new ArrayList[pointSecond.Count];
                for (int i = 0; i < pointSecond.Count; i++)
                {
                    axisPointSecond[i] = (ArrayList)pointSecond[i];
                }
                break;
            case "axisMarkFirst":
                axisMarkFirst = (ArrayList)iValue;
                break;
            case "axisMarkSecond":
                axisMarkSecond = (ArrayList)iValue;
                break;
            case "axisShapeFirst":
                axisShapeFirst = (ArrayList)iValue;
                break;
            case "axisShapeSecond":
                axisShapeSecond = (ArrayList)iValue;
                break;
            case "axisRotationFirst":
                rotationFirst = (ArrayList)iValue;
                axisRotationFirst = new ArrayList[rotationFirst.Count];
                for (int i = 0; i < rotationFirst.Count; i++)
                {
                    axisRotationFirst[i] = (ArrayList)rotationFirst[i];
                }
                break;
            case "axisRotationSecond":
                rotationSecond = (ArrayList)iValue;
                axisRotationSecond = new ArrayList[rotationSecond.Count];
                for (int i = 0; i < rotationSecond.Count; i++)
                {
                    axisRotationSecond[i] = (ArrayList)rotationSecond[i];
                }
                break;
            case "areaMark":
                areaMark = (ArrayList)iValue;
                break;
            case "areaOrder":
                areaOrder = (ArrayList)iValue;
                // The first entry sets the id width. A length of 4 means two prefix characters,
                // one id character and one order digit, so m_subLength is 1; any longer entry
                // gives 2; a length below 4 leaves the current value.
                string tempOrderValue = areaOrder[0].ToString();
                if (tempOrderValue.Length == 4)
                {
                    m_subLength = 1;
                }
                if (tempOrderValue.Length > 4)
                {
                    m_subLength = 2;
                }
                break;
            case "areaParent":
                areaParent = (ArrayList)iValue;
                break;
            case "areaRotationNumber":
                rotationNumber = (ArrayList)iValue;
                areaRotationNumber = new ArrayList[rotationNumber.Count];
                for (int i = 0; i < rotationNumber.Count; i++)
                {
                    areaRotationNumber[i] = (ArrayList)rotationNumber[i];
                }
                break;
            case "areaRotationMark":
                areaRotationMark = (ArrayList)iValue;
                break;
            case "areaPlayerProb":
                areaPlayerProb = (ArrayList)iValue;
                for (int i = 0; i < areaPlayerProb.Count; i++)
                {
                    // Appended to the MADTool list after dividing by PROB_FACTOR; fClear empties
                    // the list between maps.
                    MADTool.Instance.PLAYER_AREA_PROB.Add(float.Parse(areaPlayerProb[i].ToString()) / MADConst.PROB_FACTOR);
                }
                break;
            case "areaEnemyProb":
                areaEnemyProb = (ArrayList)iValue;
                for (int i = 0; i < areaEnemyProb.Count; i++)
                {
                    MADTool.Instance.ENEMY_AREA_PROB.Add(float.Parse(areaEnemyProb[i].ToString()) / MADConst.PROB_FACTOR);
                }
                break;
            case "mapCameraSize":
                mapCameraSize = (ArrayList)iValue;
                // Only the first element is used, divided by CAMERA_SIZE_FACTOR; ShowMapFun passes
                // the result to CameraImprove at the end.
                MADTool.Instance.MAP_FAST_CAMERA_SIZE = float.Parse(mapCameraSize[0].ToString()) / MADConst.CAMERA_SIZE_FACTOR;
                break;
            case "tileModelLabel":
                m_oldBoo = false;
                tileModeLabel = (ArrayList)iValue;
                break;
            case "tileModelScale":
                m_oldBoo = false;
                ArrayList bArr = (ArrayList)iValue;
                ArrayList bArr1 = (ArrayList)bArr[0];
                float fS = float.Parse(bArr1[0].ToString());
                // Scale pairs come either as scaled integers or as plain values, and the first x
                // value tells which. For example, 150 exceeds 10, so elements 0 and 1 of every row
                // are divided by POSITION_FACTOR in place, while 1.5 keeps the list as decoded.
                if (Mathf.Abs(fS) > 10)
                {
                    for (int i = 0; i < bArr.Count; i++)
                    {
                        bArr1 = (ArrayList)bArr[i];
                        bArr1[0] = float.Parse(bArr1[0].ToString()) / MADConst.POSITION_FACTOR;
                        bArr1[1] = float.Parse(bArr1[1].ToString()) / MADConst.POSITION_FACTOR;
                        bArr[i] = bArr1;
                    }
                    tileModelScale = bArr;
                }
                else
                {
                    tileModelScale = (ArrayList)iValue;

                }
                break;
            case "areaRotationLabel":
                areaRotationLabel = (ArrayList)iValue;
                // Each entry is the switch that PlayFun and fNextFun read as
                // MAP_ROTATION_ARRAY[index - 1]: 1 selects rotate mode and any other value selects
                // fold.
                MADTool.Instance.MAP_ROTATION_ARRAY = Unit.instance.fArrayToList(areaRotationLabel);
                break;
            case "difficulty":
                dfficulty = (ArrayList)iValue;
                // Only the first element of the difficulty array is kept.
                MADTool.Instance.DIFFICULTY = float.Parse(dfficulty[0].ToString());
                break;
            default:
                break;
        }
    }

    void CreateTileMap()
    {
        // Creates one tile per tileMapPosition row under the area container whose id matches the
        // tile's areaMark. Positions are divided by POSITION_FACTOR and rotations are used as raw
        // Euler degrees. mapShape, areaMark and tileMapRotation need at least as many rows as
        // tileMapPosition.
        Vector3[] posArray = new Vector3[tileMapPosition.Length];
        Vector3[] rotArray = new Vector3[tileMapRotation.Length];
        for (int i = 0; i < posArray.Length; i++)
        {
            posArray[i].x = float.Parse(tileMapPosition[i][0].ToString()) / MADConst.POSITION_FACTOR;
            posArray[i].y = float.Parse(tileMapPosition[i][1].ToString()) / MADConst.POSITION_FACTOR;
            posArray[i].z = float.Parse(tileMapPosition[i][2].ToString()) / MADConst.POSITION_FACTOR;
        }
        for (int i = 0; i < rotArray.Length; i++)
        {
            rotArray[i].x = float.Parse(tileMapRotation[i][0].ToString());
            rotArray[i].y = float.Parse(tileMapRotation[i][1].ToString());
            rotArray[i].z = float.Parse(tileMapRotation[i][2].ToString());

        }
        for (int i = 0; i < posArray.Length; i++)
        {
            MapShape tempMapShape = MADTool.Instance.ChangeStringToMapShape(mapShape[i].ToString());
            // areaMark splits into prefix and id; for example, with m_subLength 1 the prefix is
            // characters 0 to 1 and the id is character 2. Any prefix other than the player and
            // normal ones falls to the enemy branch.
            string areaName = areaMark[i].ToString().Substring(2, m_subLength);
            string areaMarkType = areaMark[i].ToString().Substring(0, 2);
            if (areaMarkType == MADConst.AREA_MARK_PLAYER_BASIC)
            {
                for (int k = 0; k < playerAreaParentList.Count; k++)
                {
                    // Container names are a six-character word followed by the id, so Substring(6,
                    // m_subLength) recovers the id. If two containers share an id, the tile is
                    // created under each of them.
                    if (playerAreaParentList[k].name.Substring(6, m_subLength) == areaName)
                    {
                        GameObject tileMapObj = CreateBasicTileMap(tempMapShape, playerAreaParentList[k], posArray[i], rotArray[i], SceneMsg.instance.vScene, MapArea.Player, i);
                        MADTool.Instance.PLAYER_AREA_MEMBER.Add(tileMapObj);
                        // Moves the Module child's local rotation onto the tile and zeroes the
                        // child, so the tile root carries the combined rotation and the child is
                        // left unrotated.
                        tileMapObj.transform.localEulerAngles += tileMapObj.GetComponent<BasicShowModule>().Module.transform.localEulerAngles;
                        tileMapObj.GetComponent<BasicShowModule>().Module.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }
            else if (areaMarkType == MADConst.AREA_MARK_NORMAL_BASIC)
            {
                for (int k = 0; k < normalAreaParentList.Count; k++)
                {
                    if (normalAreaParentList[k].name.Substring(6, m_subLength) == areaName)
                    {
                        GameObject tileMapObj = CreateBasicTileMap(tempMapShape, normalAreaParentList[k], posArray[i], rotArray[i], SceneMsg.instance.vScene, MapArea.Normal, i);
                        MADTool.Instance.NORMAL_AREA_MEMBER.Add(tileMapObj);
                        tileMapObj.transform.localEulerAngles += tileMapObj.GetComponent<BasicShowModule>().Module.transform.localEulerAngles;
                        tileMapObj.GetComponent<BasicShowModule>().Module.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }
            else
            {
                // Same matching as above, against the enemy containers.
                for (int k = 0; k < enemyAreaParentList.Count; k++)
                {
                    if (enemyAreaParentList[k].name.Substring(6, m_subLength) == areaName)
                    {
                        GameObject tileMapObj = CreateBasicTileMap(tempMapShape, enemyAreaParentList[k], posArray[i], rotArray[i], SceneMsg.instance.vScene, MapArea.Enemy, i);
                        MADTool.Instance.ENEMY_AREA_MEMBER.Add(tileMapObj);
                        tileMapObj.transform.localEulerAngles += tileMapObj.GetComponent<BasicShowModule>().Module.transform.localEulerAngles;
                        tileMapObj.GetComponent<BasicShowModule>().Module.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }
        }
    }

   
    GameObject CreateBasicTileMap(MapShape mapShape, GameObject iParent, Vector3 positon, Vector3 rotation, Scene sceneType, MapArea mapArea,int index)
    {
        // Instantiates the prefab for the shape, using the square for any unmatched value, names
        // it with the shape constant, textures it, places it under iParent in local space and
        // configures its BasicShowModule. index is the tile's row, so tileModeLabel and
        // tileModelScale need one row per tile.
        GameObject tileMapObject;
        if (mapShape == MapShape.Square)
        {
            tileMapObject = Instantiate(squarePrefab);
            tileMapObject.name = MADConst.MAP_SHAPE_SQUARE;
        }
        else if (mapShape == MapShape.EquTriangle)
        {
            tileMapObject = Instantiate(equTrianglePrefab);
            tileMapObject.name = MADConst.MAP_SHAPE_EQUTRIANGLE;
        }
        else if (mapShape == MapShape.IsoTriangle)
        {
            tileMapObject = Instantiate(isoTrianglePrefab);
            tileMapObject.name = MADConst.MAP_SHAPE_ISOTRIANGLE;
        }
        else if (mapShape == MapShape.Triangle)
        {
            tileMapObject = Instantiate(trianglePrefab);
            tileMapObject.name = MADConst.MAP_SHAPE_TRIANGLE;
        }
        else if (mapShape == MapShape.Hexagon)
        {
            tileMapObject = Instantiate(hexagonPrefab);
            tileMapObject.name = MADConst.MAP_SHAPE_HEXAGON;
        }
        else if (mapShape == MapShape.Octagon)
        {
            tileMapObject = Instantiate(octagonPrefab);
            tileMapObject.name = MADConst.MAP_SHAPE_OCTAGON;
        }
        else if (mapShape == MapShape.HalfSquare)
        {
            tileMapObject = Instantiate(halfSquPrefab);
            tileMapObject.name = MADConst.MAP_SHAPE_HALF_SQUARE;
        }
        else
        {
            tileMapObject = Instantiate(squarePrefab);
            tileMapObject.name = MADConst.MAP_SHAPE_SQUARE;
        }
        // ModulePicture needs at least four textures: 0 for player tiles, 3 for player triangles
        // and octagons, 2 for triangles and octagons in other areas, and 1 for all remaining
        // tiles.
        if (mapArea == MapArea.Player)
        {
            if (mapShape == MapShape.Triangle || mapShape == MapShape.Octagon)
            {
                tileMapObject.GetComponent<BasicShowModule>().ChangeModuleTexture(ModulePicture[3]);
            }
            else
            {
                tileMapObject.GetComponent<BasicShowModule>().ChangeModuleTexture(ModulePicture[0]);
            }
        }
        else if (mapShape == MapShape.Triangle || mapShape == MapShape.Octagon)
        {
            tileMapObject.GetComponent<BasicShowModule>().ChangeModuleTexture(ModulePicture[2]);
        }
        else
        {
            tileMapObject.GetComponent<BasicShowModule>().ChangeModuleTexture(ModulePicture[1]);
        }
        // The tile is parented before its local transform is set, so position and rotation are
        // relative to the area container.
        tileMapObject.transform.parent = iParent.transform;
        tileMapObject.transform.localScale = new Vector3(1.005f, 0.69f, 1.005f);
        tileMapObject.transform.localPosition = positon;
        tileMapObject.transform.localRotation = Quaternion.Euler(rotation);
        BasicShowModule tempBasicShowModule = tileMapObject.transform.GetComponent<BasicShowModule>();
        tempBasicShowModule.m_ModelLabel = int.Parse(tileModeLabel[index].ToString());
        tempBasicShowModule.m_rotation = rotation;
        ArrayList tempScal = (ArrayList)tileModelScale[index];
        MapShape tempMapShape = MADTool.Instance.ChangeStringToMapShape(tileMapObject.name);                             
        // m_scale takes x and z from the tile's scale row and keeps y at 0.69, the same y as the
        // local scale set above. Init runs last, so it sees the label, rotation and scale already
        // assigned.
        tempBasicShowModule.m_scale = new Vector3(float.Parse(tempScal[0].ToString()), 0.69f, float.Parse(tempScal[1].ToString()));
        tempBasicShowModule.Init();              
        return tileMapObject;
    }

    //创建演出顺序序号和旋转点、旋转轴数组
    void SpawnedAreaParent()
    {
        // Builds the container tree and the per-group play data. Each areaOrder entry splits into
        // order (prefix plus id) and number (the trailing play order). areaParent holds the parent
        // mark at the same index, so the two lists must line up row for row.
        string[] order = new string[areaOrder.Count];
        int[] number = new int[areaOrder.Count];
        for (int i = 0; i < areaOrder.Count; i++)
        {
            order[i] = areaOrder[i].ToString().Substring(0, 2 + m_subLength);
            number[i] = int.Parse(areaOrder[i].ToString().Substring(2 + m_subLength, areaOrder[i].ToString().Length - (2 + m_subLength)));
        }
        string[] parent = new string[areaParent.Count];
        for (int i = 0; i < areaParent.Count; i++)
        {
            parent[i] = areaParent[i].ToString();
        }
        // An area's rotation comes from the areaRotationMark row with the same mark, divided by
        // ROTATION_FACTOR. A later duplicate mark overwrites an earlier one, and an area with no
        // row keeps Vector3.zero.
        Vector3[] rotateArray = new Vector3[order.Length];
        for (int i = 0; i < order.Length; i++)
        {
            for (int j = 0; j < areaRotationMark.Count; j++)
            {
                if (order[i] == areaRotationMark[j].ToString())
                {
                    rotateArray[i].x = float.Parse(areaRotationNumber[j][0].ToString()) / MADConst.ROTATION_FACTOR;
                    rotateArray[i].y = float.Parse(areaRotationNumber[j][1].ToString()) / MADConst.ROTATION_FACTOR;
                    rotateArray[i].z = float.Parse(areaRotationNumber[j][2].ToString()) / MADConst.ROTATION_FACTOR;
                }
            }
        }
        Vector3[] pointArray = new Vector3[order.Length];
        Vector3[] axisArray = new Vector3[order.Length];
        // Finds the axis joining the area and its parent, in either column order, and takes the
        // spin point and axis that DrawAxisFun stored at that axis index. Without such an axis,
        // both values stay zero.
        for (int i = 0; i < order.Length; i++)
        {
            bool hasAxis = false;
            for (int j = 0; j < axisMarkFirst.Count; j++)
            {
                if (order[i] == axisMarkFirst[j].ToString() && parent[i] == axisMarkSecond[j].ToString()
                    || order[i] == axisMarkSecond[j].ToString() && parent[i] == axisMarkFirst[j].ToString())
                {
                    pointArray[i] = iSpinPoint[j];
                    axisArray[i] = iSpinAxis[j];
                    hasAxis = true;
                }
            }
            if (!hasAxis)
            {
                pointArray[i] = Vector3.zero;
                axisArray[i] = Vector3.zero;
            }
        }
        // Swap sort by number in descending order that moves every parallel array along with it.
        // For example, numbers 0, 2, 1, 2 end as 2, 2, 1, 0; equal numbers may change their
        // relative order.
        for (int i = 0; i < areaOrder.Count - 1; i++)
        {
            for (int j = i; j < areaOrder.Count; j++)
            {
                if (number[i] < number[j])
                {
                    int tempOrder = number[i];
                    number[i] = number[j];
                    number[j] = tempOrder;
                    string temp = order[i];
                    order[i] = order[j];
                    order[j] = temp;
                    string temp2 = parent[i];
                    parent[i] = parent[j];
                    parent[j] = temp2;
                    Vector3 temp3 = rotateArray[i];
                    rotateArray[i] = rotateArray[j];
                    rotateArray[j] = temp3;
                    Vector3 temp4 = pointArray[i];
                    pointArray[i] = pointArray[j];
                    pointArray[j] = temp4;
                    Vector3 temp5 = axisArray[i];
                    axisArray[i] = axisArray[j];
                    axisArray[j] = temp5;
                }
            }
        }
        // Collects the distinct numbers in that descending order and counts how many areas share
        // each. With the example above, iterPlayOrder is 2, 1, 0 and numberOrderSum is 2, 1, 1.
        // Equal numbers are now adjacent, so count can walk the sorted arrays group by group.
        List<int> iterPlayOrder = new List<int>();
        for (int i = 0; i < areaOrder.Count; i++)
        {
            if (!iterPlayOrder.Contains(number[i]))
            {
                iterPlayOrder.Add(number[i]);
            }
        }
        int equalNumber = 0;
        List<int> numberOrderSum = new List<int>();
        for (int i = 0; i < iterPlayOrder.Count; i++)
        {
            for (int j = 0; j < areaOrder.Count; j++)
            {
                if (iterPlayOrder[i] == number[j])
                {
                    equalNumber++;
                }
            }
            numberOrderSum.Add(equalNumber);
            equalNumber = 0;
        }
        int count = 0;
        // 创建父子关系的演出区域，并存放在obj的子成员列表中.

        for (int i = 0; i < iterPlayOrder.Count; i++)
        {
            //第i次演出可能会有多个区域演出.
            //一个区域演出记为obj.
            List<GameObject> iterPlayOrderList = new List<GameObject>();
            List<Vector3> rotateNumber = new List<Vector3>();
            List<Vector3> rotateRotatePoint = new List<Vector3>();
            List<Vector3> rotateAxis = new List<Vector3>();
            for (int j = 0; j < numberOrderSum[i]; j++)
            {
                GameObject tempParent;
                string tempMarkType = order[count].Substring(0, 2);
                if (tempMarkType == MADConst.AREA_MARK_PLAYER_BASIC)
                {
                    string tempName = "player" + order[count].Substring(2, m_subLength);
                    // The first group, which holds the highest number, hangs directly under
                    // ShowMap; every later area goes under the container of its parent mark. That
                    // container must already exist, so a parent needs a higher play number than
                    // its child, or CalculateAreaParent returns null.
                    if (i == 0)
                    {
                        tempParent = ShowMap;
                    }
                    else
                    {
                        tempParent = CalculateAreaParent(parent[count]);
                    }
                    iterPlayOrderList.Add(InsPlayerAreaParentPrefab(tempParent, tempName));
                }
                else if (tempMarkType == MADConst.AREA_MARK_NORMAL_BASIC)
                {
                    string tempName = "normal" + order[count].Substring(2, m_subLength);
                    if (i == 0)
                    {
                        tempParent = ShowMap;
                    }
                    else
                    {
                        tempParent = CalculateAreaParent(parent[count]);
                    }
                    iterPlayOrderList.Add(InsNormalAreaParentPrefab(tempParent, tempName));
                }
                else
                {
                    // The trailing space keeps all three container names at six characters before
                    // the id.
                    string tempName = "enemy " + order[count].Substring(2, m_subLength);
                    if (i == 0)
                    {
                        tempParent = ShowMap;
                    }
                    else
                    {
                        tempParent = CalculateAreaParent(parent[count]);
                    }
                    iterPlayOrderList.Add(InsEnemyAreaParentPrefab(tempParent, tempName));
                }
                // Rotation, point and axis are added in the same order as the containers, keeping
                // playOrderList[g][k] aligned with the three value lists.
                rotateNumber.Add(rotateArray[count]);
                rotateRotatePoint.Add(pointArray[count]);
                rotateAxis.Add(axisArray[count]);
                count++;
            }
            playOrderList.Add(iterPlayOrderList);
            rotateNumberList.Add(rotateNumber);
            rotatePointList.Add(rotateRotatePoint);
            rotateAxisList.Add(rotateAxis);
        }
    }

    GameObject CalculateAreaParent(string iParent)
    {
        // Maps a parent mark (prefix plus id) to the first already-created container of that type
        // whose name carries the same id, or to null when none exists. Any prefix other than the
        // player and normal ones searches the enemy list.
        string tempParentMarkType = iParent.Substring(0, 2);
        if (tempParentMarkType == MADConst.AREA_MARK_PLAYER_BASIC)
        {
            for (int j = 0; j < playerAreaParentList.Count; j++)
            {
                if (playerAreaParentList[j].name.Substring(6, m_subLength) == iParent.Substring(2, m_subLength))
                {
                    return playerAreaParentList[j];
                }
            }
        }
        else if (tempParentMarkType == MADConst.AREA_MARK_NORMAL_BASIC)
        {
            for (int j = 0; j < normalAreaParentList.Count; j++)
            {
                if (normalAreaParentList[j].name.Substring(6, m_subLength) == iParent.Substring(2, m_subLength))
                {
                    return normalAreaParentList[j];
                }
            }
        }
        else
        {
            for (int j = 0; j < enemyAreaParentList.Count; j++)
            {
                if (enemyAreaParentList[j].name.Substring(6, m_subLength) == iParent.Substring(2, m_subLength))
                {
                    return enemyAreaParentList[j];
                }
            }
        }
        return null;
    }
    GameObject InsPlayerAreaParentPrefab(GameObject parent, string name)
    {
        // Creates a container at the parent's local origin with unit scale and records it in the
        // player list, where CreateTileMap and CalculateAreaParent find it by name. The normal and
        // enemy versions below differ only in prefab and list.
        GameObject area = Instantiate(showPlayerPrefab);
        area.name = name;
        area.transform.parent = parent.transform;
        area.transform.localPosition = new Vector3(0, 0, 0);
        area.transform.localScale = new Vector3(1, 1, 1);
        playerAreaParentList.Add(area);
        return area;
    }
    GameObject InsNormalAreaParentPrefab(GameObject parent, string name)
    {
        GameObject area = Instantiate(showNormalPrefab);
        area.name = name;
        area.transform.parent = parent.transform;
        area.transform.localPosition = new Vector3(0, 0, 0);
        area.transform.localScale = new Vector3(1, 1, 1);
        normalAreaParentList.Add(area);
        return area;
    }
    GameObject InsEnemyAreaParentPrefab(GameObject parent, string name)
    {
        GameObject area = Instantiate(showEnemyPrefab);
        area.name = name;
        area.transform.parent = parent.transform;
        area.transform.localPosition = new Vector3(0, 0, 0);
        area.transform.localScale = new Vector3(1, 1, 1);
        enemyAreaParentList.Add(area);
        return area;
    }
    // 绘制旋转轴
    void DrawAxisFun()
    {

        // For each axis row, computes a pivot point and a rotation axis between the two tiles the
        // row joins, appending one entry to iSpinPoint and iSpinAxis per row. Rows whose moving
        // area turns about y also get a marker object under ShowMap. firstPos and secondPos start
        // as the stored points divided by POSITION_FACTOR and are adjusted per shape pair before
        // the pivot is chosen.
        Vector3 firstPos = new Vector3();
        Vector3 secondPos = new Vector3();
        Vector3 point = new Vector3();
        // directionArray[i] is true when the first column names the moving area;
        // rotateAxisNumber[i] is that area's raw y rotation, and a non-zero value selects the
        // vertical-axis path below.
        bool[] directionArray = JudgeRotateDirection();
        float[] rotateAxisNumber = JudgeRotateAxisY();
        for (int i = 0; i < axisPointFirst.Length; i++)
        {
            MapShape firstMapShape = MADTool.Instance.ChangeStringToMapShape(axisShapeFirst[i].ToString());

            MapShape secondMapShape = MADTool.Instance.ChangeStringToMapShape(axisShapeSecond[i].ToString());
            firstPos.x = float.Parse(axisPointFirst[i][0].ToString()) / MADConst.POSITION_FACTOR;
            firstPos.y = float.Parse(axisPointFirst[i][1].ToString()) / MADConst.POSITION_FACTOR;
            firstPos.z = float.Parse(axisPointFirst[i][2].ToString()) / MADConst.POSITION_FACTOR;
            secondPos.x = float.Parse(axisPointSecond[i][0].ToString()) / MADConst.POSITION_FACTOR;
            secondPos.y = float.Parse(axisPointSecond[i][1].ToString()) / MADConst.POSITION_FACTOR;
            secondPos.z = float.Parse(axisPointSecond[i][2].ToString()) / MADConst.POSITION_FACTOR;
            // The default pivot is the midpoint of the two stored points; the shape-specific
            // branches below may replace it.
            point = (firstPos + secondPos) / 2;
            Vector3 firstRotation = new Vector3();
            firstRotation.x = float.Parse(axisRotationFirst[i][0].ToString());
            firstRotation.y = float.Parse(axisRotationFirst[i][1].ToString());
            firstRotation.z = float.Parse(axisRotationFirst[i][2].ToString());
            Vector3 secondRotation = new Vector3();
            secondRotation.x = float.Parse(axisRotationSecond[i][0].ToString());
            secondRotation.y = float.Parse(axisRotationSecond[i][1].ToString());
            secondRotation.z = float.Parse(axisRotationSecond[i][2].ToString());
            // 如果中心为三角形一边中点坐标则反算三角形中心坐标.
            if (firstMapShape == MapShape.EquTriangle)
            {
                // Only the tile positions change here; point keeps the midpoint of the stored
                // points until a later branch replaces it.
                firstPos = EquVertex.CalculateEquCenter(firstPos, firstRotation);
            }
            else if (firstMapShape == MapShape.Triangle)
            {
                firstPos = TriVertex.CalculateTriangelCenter(firstPos, firstRotation);
            }
            if (secondMapShape == MapShape.EquTriangle)
            {
                secondPos = EquVertex.CalculateEquCenter(secondPos, secondRotation);
            }
            else if (secondMapShape == MapShape.Triangle)
            {
                secondPos = TriVertex.CalculateTriangelCenter(secondPos, secondRotation);
            }
            // Half-square beside another shape: the half-square position moves to whichever of its
            // vertices lies within 0.05 of a point HexVertex.CalculateHexMidPosition gives for the
            // other tile, and then to one lying within 0.3 of the test points built from the other
            // tile's triangle vertices. Later matches overwrite earlier ones.
            if (secondMapShape == MapShape.HalfSquare && firstMapShape != MapShape.HalfSquare)
            {
                Vector3[] tempSecondVertex = HalfSquVertex.CalculateHalfSquVertex(secondPos, secondRotation);
                Vector3[] tempFirstVertex = HexVertex.CalculateHexMidPosition(firstPos, firstRotation);
                for (int j = 0; j < tempSecondVertex.Length; j++)
                {
                    for (int k = 0; k < tempFirstVertex.Length; k++)
                    {
                        if (Vector3.Distance(tempSecondVertex[j], tempFirstVertex[k]) < 0.05f)
                        {
                            secondPos = tempSecondVertex[j];
                        }
                    }
                }
                Vector3[] tempThirdVertex = EquVertex.CalculateEquVertex(firstPos, firstRotation);
                // ThirdVertex refers to the same array as tempThirdVertex, so each line reads the
                // entries already replaced above it. For vertices a, b and c, the three test
                // points become (a+b)/2, (b+c)/2 and a/2 + b/4 + c/4.
                Vector3[] ThirdVertex = tempThirdVertex;
                tempThirdVertex[0] = (ThirdVertex[0] + ThirdVertex[1]) / 2;
                tempThirdVertex[1] = (ThirdVertex[1] + ThirdVertex[2]) / 2;
                tempThirdVertex[2] = (ThirdVertex[2] + ThirdVertex[0] * 2 - ThirdVertex[1]) / 2;
                for (int j = 0; j < tempSecondVertex.Length; j++)
                {
                    for (int k = 0; k < tempThirdVertex.Length; k++)
                    {
                        if (Vector3.Distance(tempSecondVertex[j], tempThirdVertex[k]) < 0.3f)
                        {
                            secondPos = tempSecondVertex[j];
                        }
                    }
                }
            }
            // Mirror of the block above with the half-square in the first column, so firstPos
            // moves instead.
            if (firstMapShape == MapShape.HalfSquare && secondMapShape != MapShape.HalfSquare)
            {
                Vector3[] tempSecondVertex = HalfSquVertex.CalculateHalfSquVertex(firstPos, firstRotation);
                Vector3[] tempFirstVertex = HexVertex.CalculateHexMidPosition(secondPos, secondRotation);
                for (int j = 0; j < tempSecondVertex.Length; j++)
                {
                    for (int k = 0; k < tempFirstVertex.Length; k++)
                    {
                        if (Vector3.Distance(tempFirstVertex[k], tempSecondVertex[j]) < 0.05f)
                        {
                            firstPos = tempSecondVertex[j];
                        }
                    }
                }
                Vector3[] tempThirdVertex = EquVertex.CalculateEquVertex(secondPos, secondRotation);
                Vector3[] ThirdVertex = tempThirdVertex;
                tempThirdVertex[0] = (ThirdVertex[0] + ThirdVertex[1]) / 2;
                tempThirdVertex[1] = (ThirdVertex[1] + ThirdVertex[2]) / 2;
                tempThirdVertex[2] = (ThirdVertex[2] + ThirdVertex[0] * 2 - ThirdVertex[1]) / 2;
                for (int j = 0; j < tempSecondVertex.Length; j++)
                {
                    for (int k = 0; k < tempThirdVertex.Length; k++)
                    {
                        if (Vector3.Distance(tempSecondVertex[j], tempThirdVertex[k]) < 0.3f)
                        {
                            firstPos = tempSecondVertex[j];
                        }
                    }
                }
            }
            // 如果中心点为等腰直角三角形并且相对应对方为正方形时，返回中心点为正方形和等腰直角的相接点
            if (firstMapShape == MapShape.IsoTriangle && secondMapShape == MapShape.Square)
            {
                // Isosceles triangle beside a square: the pivot and the triangle's position become
                // the square edge midpoint lying within 0.3 of a triangle vertex. If the
                // triangle's centre lies within 0.05 of a square edge midpoint, that midpoint is
                // used instead.
                Vector3[] tempFirstVertex = IsoVertex.CalculateIsoVertex(firstPos, firstRotation);
                Vector3 tempFirstCenter = IsoVertex.CalculateIsoCenter(firstPos, firstRotation);
                Vector3[] tempSecondVertex = SquVertex.CalculateSquMidPosition(secondPos, secondRotation);
                for (int j = 0; j < tempFirstVertex.Length; j++)
                {
                    for (int k = 0; k < tempSecondVertex.Length; k++)
                    {
                        if (Vector3.Distance(tempFirstVertex[j], tempSecondVertex[k]) < 0.3f)
                        {
                            firstPos = tempSecondVertex[k];
                            point = firstPos;
                        }
                    }
                }
                for (int j = 0; j < tempSecondVertex.Length; j++)
                {
                    if (Vector3.Distance(tempFirstCenter, tempSecondVertex[j]) < 0.05f)
                    {
                        firstPos = tempSecondVertex[j];
                        point = firstPos;
                    }
                }
            }
            else if (firstMapShape == MapShape.Square && secondMapShape == MapShape.IsoTriangle)
            {
                // The same rule with the columns swapped, so secondPos and point move to the
                // square's matching edge midpoint.
                Vector3[] tempFirstVertex = SquVertex.CalculateSquMidPosition(firstPos, firstRotation);
                Vector3[] tempSecondVertex = IsoVertex.CalculateIsoVertex(secondPos, secondRotation);
                Vector3 tempSecondCenter = IsoVertex.CalculateIsoCenter(secondPos, secondRotation);
                for (int j = 0; j < tempFirstVertex.Length; j++)
                {
                    for (int k = 0; k < tempSecondVertex.Length; k++)
                    {
                        if (Vector3.Distance(tempFirstVertex[j], tempSecondVertex[k]) < 0.3f)
                        {
                            secondPos = tempFirstVertex[j];
                            point = secondPos;
                        }
                    }
                }
                for (int j = 0; j < tempFirstVertex.Length; j++)
                {
                    if (Vector3.Distance(tempSecondCenter, tempFirstVertex[j]) < 0.05f)
                    {
                        secondPos = tempFirstVertex[j];
                        point = secondPos;
                    }
                }
            }
            // Rotation about y: the pivot is the average of the vertices the two tiles share
            // within 0.05. Only square, equilateral and isosceles triangle tiles add vertices, and
            // at least one vertex must be shared, since the average divides by the number found.
            // For example, two squares sharing a full edge give the midpoint of that edge.
            if (Mathf.Abs(rotateAxisNumber[i]) > 0)
            {
                List<Vector3> firstVertexList = new List<Vector3>();
                List<Vector3> secondVertexList = new List<Vector3>();
                if (firstMapShape == MapShape.Square)
                {
                    Vector3[] v = SquVertex.CalculateSquVertex(firstPos, firstRotation);
                    for (int j = 0; j < v.Length; j++)
                    {
                        firstVertexList.Add(v[j]);
                    }
                }
                else if (firstMapShape == MapShape.EquTriangle)
                {
                    // For an equilateral triangle, the stored point is first turned into a centre
                    // with CalculateEquPosition, and the vertices are computed from that centre.
                    Vector3 tempFirstEquCenter = EquVertex.CalculateEquPosition(firstPos, firstRotation);
                    Vector3[] tempFirstVertex = EquVertex.CalculateEquVertex(tempFirstEquCenter, firstRotation);
                    for (int j = 0; j < tempFirstVertex.Length; j++)
                    {
                        firstVertexList.Add(tempFirstVertex[j]);
                    }
                }
                else if (firstMapShape == MapShape.IsoTriangle)
                {
                    Vector3[] tempFirstVertex = IsoVertex.CalculateIsoVertex(firstPos, firstRotation);
                    for (int j = 0; j < tempFirstVertex.Length; j++)
                    {
                        firstVertexList.Add(tempFirstVertex[j]);
                    }
                }
                if (secondMapShape == MapShape.Square)
                {
                    Vector3[] tempSecondVertex = SquVertex.CalculateSquVertex(secondPos, secondRotation);
                    for (int j = 0; j < tempSecondVertex.Length; j++)
                    {
                        secondVertexList.Add(tempSecondVertex[j]);
                    }
                }
                else if (secondMapShape == MapShape.EquTriangle)
                {
                    Vector3 tempSecondEquCenter = EquVertex.CalculateEquPosition(secondPos, secondRotation);
                    Vector3[] tempSecondVertex = EquVertex.CalculateEquVertex(tempSecondEquCenter, secondRotation);
                    for (int j = 0; j < tempSecondVertex.Length; j++)
                    {
                        secondVertexList.Add(tempSecondVertex[j]);
                    }
                }
                else if (secondMapShape == MapShape.IsoTriangle)
                {
                    Vector3[] tempSecondVertex = IsoVertex.CalculateIsoVertex(secondPos, secondRotation);
                    for (int j = 0; j < tempSecondVertex.Length; j++)
                    {
                        secondVertexList.Add(tempSecondVertex[j]);
                    }
                }
                List<Vector3> overVertexList = new List<Vector3>();
                for (int j = 0; j < firstVertexList.Count; j++)
                {
                    for (int k = 0; k < secondVertexList.Count; k++)
                    {
                        if (Vector3.Distance(firstVertexList[j], secondVertexList[k]) < 0.05f)
                        {
                            overVertexList.Add(firstVertexList[j]);
                        }
                    }
                }
                Vector3 temp = new Vector3();
                for (int j = 0; j < overVertexList.Count; j++)
                {
                    temp += overVertexList[j];
                }
                point = temp / overVertexList.Count;
            }
            else
            {
                // 方格之间的旋转点是一个点，
                if (directionArray[i])
                {
                    // Flip about an edge: the pivot comes from the spin-point function for the
                    // moving tile's shape, called with the moving tile first. If the moving tile
                    // is an isosceles triangle or a half-square, the earlier pivot stays.
                    if (firstMapShape == MapShape.Square)
                    {
                        point = SquVertex.CalculateSquSpinPoint(firstPos, secondPos);
                    }
                    else if (firstMapShape == MapShape.EquTriangle)
                    {
                        point = EquVertex.CalculateEquSpinPoint(firstPos, secondPos);
                    }
                    else if (firstMapShape == MapShape.Triangle)
                    {
                        point = TriVertex.CalculateTriSpinPoint(firstPos, secondPos);
                    }
                    else if (firstMapShape == MapShape.Hexagon)
                    {
                        point = HexVertex.CalculateHexSpinPoint(firstPos, secondPos);
                    }
                    else if (firstMapShape == MapShape.Octagon)
                    {
                        point = OctVertex.CalculateOctSpinPoint(firstPos, secondPos);
                    }
                }
                else
                {
                    if (secondMapShape == MapShape.Square)
                    {
                        point = SquVertex.CalculateSquSpinPoint(secondPos, firstPos);
                    }
                    else if (secondMapShape == MapShape.EquTriangle)
                    {
                        point = EquVertex.CalculateEquSpinPoint(secondPos, firstPos);
                    }
                    else if (secondMapShape == MapShape.Triangle)
                    {
                        point = TriVertex.CalculateTriSpinPoint(secondPos, firstPos);
                    }
                    else if (secondMapShape == MapShape.Hexagon)
                    {
                        point = HexVertex.CalculateHexSpinPoint(secondPos, firstPos);
                    }
                    else if (secondMapShape == MapShape.Octagon)
                    {
                        point = OctVertex.CalculateOctSpinPoint(secondPos, firstPos);
                    }
                }
                if (firstMapShape == MapShape.Square && secondMapShape == MapShape.Square)
                {
                    Vector3[] TileMap = new Vector3[tileMapPosition.Length];
                    for (int j = 0; j < tileMapPosition.Length; j++)
                    {
                        TileMap[j].x = float.Parse(tileMapPosition[j][0].ToString()) / MADConst.POSITION_FACTOR;
                        TileMap[j].y = float.Parse(tileMapPosition[j][1].ToString()) / MADConst.POSITION_FACTOR;
                        TileMap[j].z = float.Parse(tileMapPosition[j][2].ToString()) / MADConst.POSITION_FACTOR;
                    }
                    for (int j = 0; j < tileMapPosition.Length; j++)
                    {
                        if (Vector3.Distance(firstPos, TileMap[j]) < 0.1f && Vector3.Distance(secondPos, TileMap[j]) < 0.1f)
                        {
                            point = (firstPos + secondPos) / 2;
                            break;
                        }
                        else if (Vector3.Distance(firstPos, TileMap[j]) > 0.1f || Vector3.Distance(secondPos, TileMap[j]) > 0.1f)
                        {
                            if (j == tileMapPosition.Length - 1)
                            {
                                for (int k = 0; k < tileMapPosition.Length; k++)
                                {
                                    if (Vector3.Distance(firstPos, TileMap[k]) < 0.1f)
                                    {
                                        Vector3[] tempRectAngel = SquVertex.CalculateSquMidPosition(firstPos, firstRotation);
                                        for (int iterRect = 0; iterRect < tempRectAngel.Length; iterRect++)
                                        {
                                            if (Vector3.Distance(secondPos, tempRectAngel[iterRect]) - Mathf.Sqrt(2) < 0.1f)
                                            {
                                                point = tempRectAngel[iterRect];
                                                break;
                                            }
                                        }
                                    }
                                    else if (Vector3.Distance(secondPos, TileMap[k]) < 0.1f)
                                    {
                                        Vector3[] tempRectAngel = SquVertex.CalculateSquMidPosition(secondPos, secondRotation);
                                        for (int iterRect = 0; iterRect < tempRectAngel.Length; iterRect++)
                                        {
                                            if (Vector3.Distance(firstPos, tempRectAngel[iterRect]) - Mathf.Sqrt(2) < 0.1f)
                                            {
                                                point = tempRectAngel[iterRect];
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Two squares take the midpoint of their two points as pivot.
                    point = (firstPos + secondPos) / 2;
                }
                else if (firstMapShape == MapShape.EquTriangle && secondMapShape == MapShape.EquTriangle)
                {
                    // Two equilateral triangles also pivot on the midpoint of their centres.
                    point = (firstPos + secondPos) / 2;
                }
                // A hexagon paired with a half-square pivots on the half-square's point, which the
                // half-square block moved to a matching vertex when it found one.
                if (firstMapShape == MapShape.Hexagon && secondMapShape == MapShape.HalfSquare)
                {
                    point = secondPos;
                }
                else if (firstMapShape == MapShape.HalfSquare && secondMapShape == MapShape.Hexagon)
                {
                    point = firstPos;
                }
            }
            // After this swap, firstPos holds the tile of the area that directionArray marks as
            // moving, and CalculateSpinAxis takes its sign from that order.
            if (!directionArray[i])
            {
                Vector3 tempSinglePos = firstPos;
                firstPos = secondPos;
                secondPos = tempSinglePos;
            }
            // Vertical rotations get a marker at the pivot, 0.09 above the map. A positive y value
            // spins about (0,-1,0); a negative one spins about (0,1,0) and mirrors the marker on
            // x.
            if (Mathf.Abs(rotateAxisNumber[i]) > 0)
            {
                // 创建出旋转点物体
                GameObject rotatePoint = Instantiate(m_axis);
                rotatePoint.transform.parent = ShowMap.transform;
                rotatePoint.transform.localPosition = new Vector3(point.x, 0.09f, point.z);
                rotatePoint.transform.localScale = new Vector3(1, 1, 1);
                m_axisArr.Add(rotatePoint);
                if (rotateAxisNumber[i] > 0)
                {
                    iSpinAxis.Add(new Vector3(0, -1, 0));
                }
                else
                {
                    iSpinAxis.Add(new Vector3(0, 1, 0));
                    rotatePoint.transform.localScale = new Vector3(-1, 1, 1);

                }
            }
            else
            {
                // Edge flips use the horizontal axis perpendicular to the step from the moving
                // tile to the other tile.
                iSpinAxis.Add(CalculateSpinAxis(firstPos, secondPos));
            }
            // Appended for every row, so iSpinPoint and iSpinAxis keep the same length and index
            // as the axis mark lists.
            iSpinPoint.Add(point);
        }
    }
    // 判断旋转方向
    bool[] JudgeRotateDirection()
    {
        // For each axis, the result is true when the first column is an area and the second is its
        // parent, and false when the columns are the other way round. An axis matching no
        // area-parent pair stays false, and when several areas match, the last one in areaOrder
        // decides.
        bool[] tempDirection = new bool[axisMarkFirst.Count];
        string[] areaName = new string[areaOrder.Count];
        for (int i = 0; i < areaOrder.Count; i++)
        {
            areaName[i] = areaOrder[i].ToString().Substring(0, 2 + m_subLength);
        }
        string[] parentName = new string[areaParent.Count];
        for (int i = 0; i < areaParent.Count; i++)
        {
            parentName[i] = areaParent[i].ToString();
        }
        for (int i = 0; i < axisMarkFirst.Count; i++)
        {
            for (int j = 0; j < areaOrder.Count; j++)
            {
                if (axisMarkFirst[i].ToString() == areaName[j] && axisMarkSecond[i].ToString() == parentName[j])
                {
                    tempDirection[i] = true;
                }
                else if (axisMarkFirst[i].ToString() == parentName[j] && axisMarkSecond[i].ToString() == areaName[j])
                {
                    tempDirection[i] = false;
                }
            }
        }
        return tempDirection;
    }
    // 判断旋转轴的方向
    float[] JudgeRotateAxisY()
    {
        // Looks up, through areaRotationMark, the undivided y rotation of each axis's moving area:
        // the first column when directionArray is true, otherwise the second. Axes with no
        // matching row keep 0, which DrawAxisFun treats as an edge flip.
        float[] rotateAxisY = new float[axisMarkFirst.Count];
        bool[] directionArray = JudgeRotateDirection();
        string temp = string.Empty;
        for (int i = 0; i < directionArray.Length; i++)
        {
            if (directionArray[i])
            {
                temp = axisMarkFirst[i].ToString();
            }
            else
            {
                temp = axisMarkSecond[i].ToString();
            }
            for (int j = 0; j < areaRotationMark.Count; j++)
            {
                if (temp == areaRotationMark[j].ToString())
                {
                    rotateAxisY[i] = float.Parse(areaRotationNumber[j][1].ToString());
                }
            }
        }
        return rotateAxisY;
    }
    // 计算旋转轴
    Vector3 CalculateSpinAxis(Vector3 iStartPos, Vector3 iEndPos)
    {
        // Returns a horizontal axis perpendicular to the step d from iStartPos to iEndPos, equal
        // to (dz, 0, -dx) / |dz| when z changes by more than 0.01. For example, start (0,0,0) and
        // end (1,0,1) give t = -1 and (1,0,-1); start (0,0,2) and end (0,0,0) give (1,0,0) negated
        // to (-1,0,0).
        if (Mathf.Abs(iEndPos.z - iStartPos.z) > 0.01f)
        {
            float temp = (iStartPos.x - iEndPos.x) / (iEndPos.z - iStartPos.z);
            Vector3 spinAxisVec3 = new Vector3(1, 0, temp);
            if (iStartPos.z > iEndPos.z)
            {
                return -spinAxisVec3;
            }
            else
            {
                return spinAxisVec3;
            }
        }
        else
        {
            // For a step along x only, a decrease in x gives (0,0,1) and anything else gives
            // (0,0,-1), the same (dz, 0, -dx) rule as a unit vector; a zero step also lands here.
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

    public void PlayFun(int type)
    {
        // Starts forward play: counts the steps, hides the vertical-axis markers and animates
        // every area of the last group, the one with the lowest play order, at once. TYPE 0 sets
        // the areas playing directly; other types hand rotate steps to fStartLift and raise the
        // pivot by 0.035. fNextFun continues with the groups above.
        MADTool.Instance.TYPE = type;
        MADTool.Instance.PLAY_MODE = PlayMode.Play;
        replayThisNumber = 0;
        replayNextNumber = 0;
        CalculatePlaySum();
        // On a freshly loaded map, index becomes 1 here, so the first MAP_ROTATION_ARRAY entry
        // governs this batch.
        index++;
        for (int i = 0; i < m_axisArr.Count; i++)
        {
            GameObject axisObject = (GameObject)m_axisArr[i];
            axisObject.SetActive(false);
        }
        count = playOrderList.Count;
        MADTool.Instance.NEXT_AREA_COMPONENT.Clear();
        // For each area in the batch, NEXT_AREA_COMPONENT gets the children of that area's parent
        // whose names start with MAP_SHAPE_BASIC.
        for (int j = 0; j < playOrderList[count - 1].Count; j++)
        {
            List<GameObject> temp = new List<GameObject>();
            for (int i = 0; i < playOrderList[count - 1][j].transform.parent.transform.childCount; i++)
            {
                if (playOrderList[count - 1][j].transform.parent.transform.GetChild(i).name.Substring(0, 2) == MADConst.MAP_SHAPE_BASIC)
                {
                    temp.Add(playOrderList[count - 1][j].transform.parent.transform.GetChild(i).gameObject);
                }
            }
            MADTool.Instance.NEXT_AREA_COMPONENT.Add(temp);
        }

        for (int i = 0; i < playOrderList[count - 1].Count; i++)
        {
            // India and Mexico scenes skip the rotate or fold choice and always play directly with
            // the rotate1 sound. Each sound call sits inside the loop, so it runs once per area in
            // the batch.
            if (!(SceneMsg.instance.vScene == Scene.India || SceneMsg.instance.vScene == Scene.Mexico))
            {
                if (MADTool.Instance.MAP_ROTATION_ARRAY[index - 1] == 1)
                {
                    JalrinoGameController.instance.vMode = Mode.Rotate;
                    SoundControl.instance.fPlaySound("rotate");
                    if (MADTool.Instance.TYPE != 0)
                    {
                        JalrinoGameController.instance.fStartLift(playOrderList[count - 1][i], rotatePointList[count - 1][i]);
                    }
                    else
                    {
                        playOrderList[count - 1][i].GetComponent<ShowPrefab>().isPlay = true;
                    }
                }
                else
                {
                    JalrinoGameController.instance.vMode = Mode.Fold;
                    JalrinoGameController.instance.vLastLiftGo = playOrderList[count - 1][i];
                    playOrderList[count - 1][i].GetComponent<ShowPrefab>().isPlay = true;

                    SoundControl.instance.fPlaySound("fold");

                    
                }
            }
            else
            {
                playOrderList[count - 1][i].GetComponent<ShowPrefab>().isPlay = true;
                SoundControl.instance.fPlaySound("rotate1");
            }

            playOrderList[count - 1][i].GetComponent<ShowPrefab>().rotateFlag = true;
            // Angle and axis both come from the first non-zero component of the area's rotation
            // vector.
            playOrderList[count - 1][i].GetComponent<ShowPrefab>().target = JudgeRotateNumber(rotateNumberList[count - 1][i]);
            playOrderList[count - 1][i].GetComponent<ShowPrefab>().rotateAxis = JudgeRotateAxis(rotateNumberList[count - 1][i]);
            if (MADTool.Instance.TYPE != 0)
            {
                playOrderList[count - 1][i].GetComponent<ShowPrefab>().point = new Vector3(rotatePointList[count - 1][i].x, rotatePointList[count - 1][i].y + 0.035f, rotatePointList[count - 1][i].z);
            }
            else
            {
                // With TYPE 0 in China or Thailand scenes, every player tile is rescaled to 1.02,
                // 0.73, 1.02 before play, and the pivot stays as stored.
                if (SceneMsg.instance.vScene == Scene.China || SceneMsg.instance.vScene == Scene.Thailand)
                {
                    for (int k = 0; k < MADTool.Instance.PLAYER_AREA_MEMBER.Count; k++)
                    {
                        MADTool.Instance.PLAYER_AREA_MEMBER[k].transform.localScale = new Vector3(1.02f,.73f,1.02f);
                    }
                }
                playOrderList[count - 1][i].GetComponent<ShowPrefab>().point = rotatePointList[count - 1][i];


               
            }
            playOrderList[count - 1][i].GetComponent<ShowPrefab>().axis = rotateAxisList[count - 1][i];
        }
        // With TYPE 1 and a single animation in total, this first batch is also flagged as the
        // last action.
        if (MADTool.Instance.TYPE == 1 && MADTool.Instance.ANIMATION_PLAY_NUMBER == 1)
        {
            JalrinoGameController.instance.vLastAction = true;
        }
        MADTool.Instance.TOTAL_NUM = MADTool.Instance.ANIMATION_PLAY_NUMBER;
    }

    public void PlayNextFun()
    {
        // Advances one step. Outside India and Mexico with a non-zero TYPE, it calls fStarPress on
        // the last lifted area; otherwise it calls fNextFun at once.
        if (!(SceneMsg.instance.vScene == Scene.India || SceneMsg.instance.vScene == Scene.Mexico))
        {
            if (MADTool.Instance.TYPE != 0)
            {
                JalrinoGameController.instance.fStarPress(JalrinoGameController.instance.vLastLiftGo);
            }
            else
            {
                fNextFun();
            }
        }
        else
        {
            fNextFun();
        }
    }

    public void fNextFun()
    {
        // Plays one area per call, walking down from group playOrderList.Count - 2 to group 1.
        // With four groups sized 1, 2, 1 and 3, after PlayFun has run group 3, the first call
        // plays group 2 and finishes it, and the next two calls play group 1's two members. A
        // further call finds count 1 and does nothing, so group 0 is never animated.
        count = playOrderList.Count - 1 - playNextNumber;
        if (count > 1)
        {
            index++;
            int tempnumber = playThisNumber;
            
            // NEXT_AREA_COMPONENT is rebuilt for just the area played in this step.
            MADTool.Instance.NEXT_AREA_COMPONENT.Clear();
            List<GameObject> temp = new List<GameObject>();
            for (int i = 0; i < playOrderList[count - 1][tempnumber].transform.parent.transform.childCount; i++)
            {
                if (playOrderList[count - 1][tempnumber].transform.parent.transform.GetChild(i).name.Substring(0, 2) == MADConst.MAP_SHAPE_BASIC)
                {
                    temp.Add(playOrderList[count - 1][tempnumber].transform.parent.transform.GetChild(i).gameObject);
                }
            }
            MADTool.Instance.NEXT_AREA_COMPONENT.Add(temp);
            if (!(SceneMsg.instance.vScene == Scene.India || SceneMsg.instance.vScene == Scene.Mexico))
            {
                if (MADTool.Instance.MAP_ROTATION_ARRAY[index - 1] == 1)
                {
                    SoundControl.instance.fPlaySound("rotate");
                    JalrinoGameController.instance.vMode = Mode.Rotate;
                    if (MADTool.Instance.TYPE != 0)
                    {
                        JalrinoGameController.instance.fStartLift(playOrderList[count - 1][tempnumber], rotatePointList[count - 1][tempnumber]);
                    }
                    else
                    {
                        playOrderList[count - 1][tempnumber].GetComponent<ShowPrefab>().isPlay = true;
                    }
                }
                else
                {
                    JalrinoGameController.instance.vMode = Mode.Fold;
                    JalrinoGameController.instance.vLastLiftGo = playOrderList[count - 1][tempnumber];
                    playOrderList[count - 1][tempnumber].GetComponent<ShowPrefab>().isPlay = true;
                    SoundControl.instance.fPlaySound("fold");
                  
                    
                }
            }
            else
            {
                SoundControl.instance.fPlaySound("rotate1");
                playOrderList[count - 1][tempnumber].GetComponent<ShowPrefab>().isPlay = true;
            }

            playOrderList[count - 1][tempnumber].GetComponent<ShowPrefab>().rotateFlag = true;
            playOrderList[count - 1][tempnumber].GetComponent<ShowPrefab>().target = JudgeRotateNumber(rotateNumberList[count - 1][tempnumber]);
            playOrderList[count - 1][tempnumber].GetComponent<ShowPrefab>().rotateAxis = JudgeRotateAxis(rotateNumberList[count - 1][tempnumber]);
            // With TYPE 1 the pivot is raised by 0.035. When ANIMATION_PLAY_NUMBER equals 1, the
            // pivot is also shifted by minus the x and z of vLastPointPos, and the step is flagged
            // as the last action. Other types use the stored pivot unchanged.
            if (MADTool.Instance.TYPE == 1)
            {
                if (MADTool.Instance.ANIMATION_PLAY_NUMBER == 1)
                {
                    playOrderList[count - 1][tempnumber].GetComponent<ShowPrefab>().point = new Vector3(rotatePointList[count - 1][tempnumber].x, rotatePointList[count - 1][tempnumber].y + 0.035f, rotatePointList[count - 1][tempnumber].z)-new Vector3(JalrinoGameController.instance.vLastPointPos.x,0f, JalrinoGameController.instance.vLastPointPos.z);
                    JalrinoGameController.instance.vLastAction = true;
                }
                else
                {
                    playOrderList[count - 1][tempnumber].GetComponent<ShowPrefab>().point = new Vector3(rotatePointList[count - 1][tempnumber].x, rotatePointList[count - 1][tempnumber].y + 0.035f, rotatePointList[count - 1][tempnumber].z);
                }
            }
            else
            {
                playOrderList[count - 1][tempnumber].GetComponent<ShowPrefab>().point = rotatePointList[count - 1][tempnumber];
            }
            playOrderList[count - 1][tempnumber].GetComponent<ShowPrefab>().axis = rotateAxisList[count - 1][tempnumber];
            // After a group's last member, playNextNumber moves play to the next lower group and
            // playThisNumber restarts at 0.
            playThisNumber++;
            if (playThisNumber == playOrderList[count - 1].Count)
            {
                playNextNumber++;
                playThisNumber = 0;
            }
        }
    }
    public void ReplayFun()
    {
        // Starts replay by animating all areas of group 1 at once with negated angles, reversing
        // the last forward step; ReplayNextFun continues with groups 2 and up. At least two groups
        // must exist.
        MADTool.Instance.PLAY_MODE = PlayMode.Replay;
        // 每逐次播放次数
        playThisNumber = 0;
        // 再演出次数
        playNextNumber = 0;
        for (int j = 0; j < playOrderList[1].Count; j++)
        {
            playOrderList[1][j].GetComponent<ShowPrefab>().isPlay = true;
            playOrderList[1][j].GetComponent<ShowPrefab>().rotateFlag = true;
            playOrderList[1][j].GetComponent<ShowPrefab>().target = -JudgeRotateNumber(rotateNumberList[1][j]);
            playOrderList[1][j].GetComponent<ShowPrefab>().rotateAxis = JudgeRotateAxis(rotateNumberList[1][j]);
            // In replay, the 0.035 pivot lift depends on the scene rather than on TYPE.
            if (SceneMsg.instance.vScene == Scene.Mexico || SceneMsg.instance.vScene == Scene.India)
            {
                playOrderList[1][j].GetComponent<ShowPrefab>().point = new Vector3(rotatePointList[1][j].x, rotatePointList[1][j].y + 0.035f, rotatePointList[1][j].z);
            }
            else
            {
                playOrderList[1][j].GetComponent<ShowPrefab>().point = rotatePointList[1][j];
            }
            playOrderList[1][j].GetComponent<ShowPrefab>().axis = rotateAxisList[1][j];
        }
    }
    // 再演出逐次演出
    public void ReplayNextFun()
    {
        // Plays one area per call in groups 2 to playOrderList.Count - 1, the reverse of the
        // forward order; tempnumber + 1 is the group and replayThisNumber the member. With four
        // groups, the calls play group 2, then each member of group 3, after which the condition
        // fails and further calls do nothing.
        int tempnumber = replayNextNumber + 1;
        if (tempnumber < playOrderList.Count - 1)
        {
            int tempnumber2 = replayThisNumber;
            playOrderList[tempnumber + 1][tempnumber2].GetComponent<ShowPrefab>().isPlay = true;
            playOrderList[tempnumber + 1][tempnumber2].GetComponent<ShowPrefab>().rotateFlag = true;
            playOrderList[tempnumber + 1][tempnumber2].GetComponent<ShowPrefab>().target = -JudgeRotateNumber(rotateNumberList[tempnumber + 1][tempnumber2]);
            playOrderList[tempnumber + 1][tempnumber2].GetComponent<ShowPrefab>().rotateAxis = JudgeRotateAxis(rotateNumberList[tempnumber + 1][tempnumber2]);
            playOrderList[tempnumber + 1][tempnumber2].GetComponent<ShowPrefab>().axis = rotateAxisList[tempnumber + 1][tempnumber2];
            
            if (SceneMsg.instance.vScene == Scene.Mexico || SceneMsg.instance.vScene == Scene.India)
            {
                playOrderList[tempnumber + 1][tempnumber2].GetComponent<ShowPrefab>().point = new Vector3(rotatePointList[tempnumber + 1][tempnumber2].x, rotatePointList[tempnumber + 1][tempnumber2].y + 0.035f, rotatePointList[tempnumber + 1][tempnumber2].z);
            }
            else
            {
                playOrderList[tempnumber + 1][tempnumber2].GetComponent<ShowPrefab>().point = rotatePointList[tempnumber + 1][tempnumber2];
            }
            replayThisNumber++;
            if (replayThisNumber == playOrderList[tempnumber + 1].Count)
            {
                replayThisNumber = 0;
                replayNextNumber++;
            }
        }
    }
    void CalculatePlaySum()
    {
        // ANIMATION_PLAY_NUMBER becomes the number of areas in groups 1 and above, which are the
        // ones forward play animates; group 0 is excluded.
        MADTool.Instance.ANIMATION_PLAY_NUMBER = 0;
        for (int i = 1; i < playOrderList.Count; i++)
        {
            for (int j = 0; j < playOrderList[i].Count; j++)
            {
                MADTool.Instance.ANIMATION_PLAY_NUMBER++;
            }
        }
    }

    float JudgeRotateNumber(Vector3 iRotate)
    {
        // Takes the first non-zero component in x, y, z order; x and z keep their sign and y is
        // made positive. For example, (0,-90,0) gives 90, (0,0,-90) gives -90, and a zero vector
        // gives 0.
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

    RotateAxis JudgeRotateAxis(Vector3 iRotate)
    {
        // Uses the same x, y, z priority as JudgeRotateNumber, so the angle and the axis always
        // come from the same component.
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

    int ChooseEnemyArea(List<float> probs)
    {
        // Weighted pick: each non-zero probability p draws a random value between 0 and p, and the
        // highest draw wins, with ties keeping the earlier index. For example, probabilities 0,
        // 0.2 and 0.8 with draws 0.15 and 0.5 give index 2. An empty list or all zeros return 0.
        float maxRandom = 0;
        int markNumber = 0;
        for (int i = 0; i < probs.Count; i++)
        {
            if (probs[i] == 0)
            {
                continue;
            }
            float curRandom = UnityEngine.Random.Range(0, probs[i]);
            if (maxRandom < curRandom)
            {
                maxRandom = curRandom;
                markNumber = i;
            }
        }
        return markNumber;
    }

    GameObject ChooseEnemyObject()
    {
        // Uniform pick among the enemy tiles; the int overload of Range excludes its upper bound,
        // so the index stays in range whenever the list is non-empty.
        int rdm = UnityEngine.Random.Range(0, MADTool.Instance.ENEMY_AREA_MEMBER.Count);
        return MADTool.Instance.ENEMY_AREA_MEMBER[rdm];
    }
    bool IsSickScene(List<float> probs)
    {
        // True when any entry is non-zero, whatever its sign.
        for (int i = 0; i < probs.Count; i++)
        {
            if (Mathf.Abs(probs[i]) > 0)
            {
                return true;
            }
        }
        return false;
    }
    void ChangeEnemyArea(int enemyMarkNumber)
    {
        // Turns the area chosen in ShowMapFun into the enemy area by rewriting marks in place,
        // resolving the index exactly as ShowMapFun does.
        List<string> playMark = new List<string>();
        List<string> enemyMark = new List<string>();
        for (int i = 0; i < areaMark.Count; i++)
        {
            string mark = areaMark[i].ToString().Substring(0, 2);
            if (mark == MADConst.AREA_MARK_PLAYER_BASIC)
            {
                playMark.Add(areaMark[i].ToString());
            }
            else if (mark == MADConst.AREA_MARK_ENEMY_BASIC)
            {
                enemyMark.Add(areaMark[i].ToString());
            }
        }

        // 根据markNumber查找相对应的basic序号
        string markType = string.Empty;
        if (enemyMarkNumber < playMark.Count)
        {
            markType = playMark[enemyMarkNumber];
        }
        else
        {
            markType = enemyMark[enemyMarkNumber - playMark.Count];
        }

        // Applied in turn to areaMark, areaOrder, areaParent, areaRotationMark and both axis mark
        // columns. An entry equal to the chosen mark gets the enemy prefix, and every
        // enemy-prefixed entry gets the player prefix followed by the chosen id. With m_subLength
        // 1, chosen id 3 and enemy id 5, area 3's entries become enemy prefix + 3 and area 5's
        // become player prefix + 3.
        if (markType.Substring(0, 2) == MADConst.AREA_MARK_PLAYER_BASIC)
        {
            for (int i = 0; i < areaMark.Count; i++)
            {
                if (areaMark[i].ToString() == markType)
                {
                    areaMark[i] = MADConst.AREA_MARK_ENEMY_BASIC + markType.Substring(2, m_subLength);
                }
                else if (areaMark[i].ToString().Substring(0, 2) == MADConst.AREA_MARK_ENEMY_BASIC)
                {
                    areaMark[i] = MADConst.AREA_MARK_PLAYER_BASIC + markType.Substring(2, m_subLength);
                }
            }
            for (int i = 0; i < areaOrder.Count; i++)
            {
                if (areaOrder[i].ToString().Substring(0, 2 + m_subLength) == markType)
                {
                    // areaOrder keeps everything after the prefix and id, so each rewritten entry
                    // keeps its play order number.
                    areaOrder[i] = MADConst.AREA_MARK_ENEMY_BASIC + markType.Substring(2, m_subLength) + areaOrder[i].ToString().Substring(2 + m_subLength, areaOrder[i].ToString().Length - (2 + m_subLength));
                }
                else if (areaOrder[i].ToString().Substring(0, 2) == MADConst.AREA_MARK_ENEMY_BASIC)
                {
                    areaOrder[i] = MADConst.AREA_MARK_PLAYER_BASIC + markType.Substring(2, m_subLength) + areaOrder[i].ToString().Substring(2 + m_subLength, areaOrder[i].ToString().Length - (2 + m_subLength));
                }
            }
            for (int i = 0; i < areaParent.Count; i++)
            {
                if (areaParent[i].ToString() == markType)
                {
                    areaParent[i] = MADConst.AREA_MARK_ENEMY_BASIC + markType.Substring(2, m_subLength);
                }
                else if (areaParent[i].ToString().Substring(0, 2) == MADConst.AREA_MARK_ENEMY_BASIC)
                {
                    areaParent[i] = MADConst.AREA_MARK_PLAYER_BASIC + markType.Substring(2, m_subLength);
                }
            }
            for (int i = 0; i < areaRotationMark.Count; i++)
            {
                if (areaRotationMark[i].ToString() == markType)
                {
                    areaRotationMark[i] = MADConst.AREA_MARK_ENEMY_BASIC + markType.Substring(2, m_subLength);
                }
                else if (areaRotationMark[i].ToString().Substring(0, 2) == MADConst.AREA_MARK_ENEMY_BASIC)
                {
                    areaRotationMark[i] = MADConst.AREA_MARK_PLAYER_BASIC + markType.Substring(2, m_subLength);
                }
            }
            for (int i = 0; i < axisMarkFirst.Count; i++)
            {
                if (axisMarkFirst[i].ToString() == markType)
                {
                    axisMarkFirst[i] = MADConst.AREA_MARK_ENEMY_BASIC + markType.Substring(2, m_subLength);
                }
                else if (axisMarkFirst[i].ToString().Substring(0, 2) == MADConst.AREA_MARK_ENEMY_BASIC)
                {
                    axisMarkFirst[i] = MADConst.AREA_MARK_PLAYER_BASIC + markType.Substring(2, m_subLength);
                }
            }
            for (int i = 0; i < axisMarkSecond.Count; i++)
            {
                if (axisMarkSecond[i].ToString() == markType)
                {
                    axisMarkSecond[i] = MADConst.AREA_MARK_ENEMY_BASIC + markType.Substring(2, m_subLength);
                }
                else if (axisMarkSecond[i].ToString().Substring(0, 2) == MADConst.AREA_MARK_ENEMY_BASIC)
                {
                    axisMarkSecond[i] = MADConst.AREA_MARK_PLAYER_BASIC + markType.Substring(2, m_subLength);
                }
            }
        }
    }
}
