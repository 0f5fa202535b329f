/*
 * A lazily created singleton holding bonus-mode state through plain get/set properties. That state
 * covers the level file name, play mode, running-rotation count, map objects, enemy index lists,
 * camera point and size, and pepper types. It also has static helpers for the line through two
 * points in the x/z plane and for where that line meets a circle around a point. It also maps
 * shape codes and holds the pepper attack values. BonusShowPrefab lowers ANIMATION_PLAY_NUMBER
 * each time a rotation ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusMADTool
{
    #region 单例模式
    private static BonusMADTool instance;

    public static BonusMADTool Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BonusMADTool();
            }
            return instance;
        }
    }
    #endregion

    #region 名
    //读取关卡的文件名
    private string read_file_name = "Scene1Level1Round1.txt";
    //播放模式
    private PlayMode play_mode;
    //（模式中）动画播放的个数
    private int animation_play_number;
    //玩家地图数据
    private List<GameObject> player_area_member = new List<GameObject>();
    //下一级地图数据
    private List<List<GameObject>> next_area_component = new List<List<GameObject>>();
    private int[] mapRotationArray;
    private List<BonusBasicShowModule> enemy_model = new List<BonusBasicShowModule>();
    //掉宝BOSS阴影数量
    private List<int> bagBossIndexArr = new List<int>();
    //买小怪阴影数量
    private List<int> smallBossIndexArr = new List<int>();
    public float DIFFICULTY;
    //小怪阴影数量
    private List<int> enemyIndexArr = new List<int>();
    #endregion

    #region 名
    /// <summary>
    /// 场景位置
    /// </summary>
    private Vector3 vScenePint = new Vector3();
    private Vector3 vLastScenePoint;
    private float vCameraSize;
    private float vLastCameraSize;
    /// <summary>
    /// 海椒
    /// </summary>
    List<int> vPeperType = new List<int>();
    private List<int> vPeperTypeIndex = new List<int>();

    public string READ_FILE_NAME
    {
        get { return read_file_name; }
        set { read_file_name = value; }
    }

    public PlayMode PLAY_MODE
    {
        get { return play_mode; }
        set { play_mode = value; }
    }

    /// <summary>
    /// BonusShowPrefab lowers this once per finished rotation and calls fCompleted when it reaches
    /// zero, so it should equal the number of rotations started.
    /// </summary>
    public int ANIMATION_PLAY_NUMBER
    {
        get { return animation_play_number; }
        set { animation_play_number = value; }
    }

    public List<GameObject> PLAYER_AREA_MEMBER
    {
        get { return player_area_member; }
        set { player_area_member = value; }
    }

    public List<List<GameObject>> NEXT_AREA_COMPONENT
    {
        get { return next_area_component; }
        set { next_area_component = value; }
    }

    public int[] MAP_ROTATION_ARRAY
    {
        get { return mapRotationArray; }
        set { mapRotationArray = value; }
    }

    /// <summary>
    /// 将iString转换形成MapShape.给出的是以000开头的
    /// </summary>
    /// <param name="iString"></param>
    /// <returns></returns>
    public MapShape ChangeStringToMapShape(string iString)
    {
        switch (iString)
        {
            case "001":
                return MapShape.Square;
            case "002":
                return MapShape.EquTriangle;
            case "003":
                return MapShape.IsoTriangle;
            case "004":
                return MapShape.Triangle;
            case "005":
                return MapShape.Hexagon;
            case "006":
                return MapShape.Octagon;
            case "007":
                return MapShape.HalfSquare;
            default:
                return MapShape.None;
        }
    }
    #endregion

    #region 公开函数
    /// <summary>
    /// 解线性方程
    /// </summary>
    /// <returns>The line slope.</returns>
    /// <param name="startPos">Start position.</param>
    /// <param name="endPos">End position.</param>
    public static float SolveLineSlope(Vector3 startPos, Vector3 endPos)
    {
        return (startPos.z - endPos.z) / (startPos.x - endPos.x);
    }

    /// <summary>
    /// 解线性方程常数项
    /// </summary>
    /// <param name="startPos">Start position.</param>
    /// <param name="endPos">End position.</param>
    /// <returns></returns>
    public static float SolveLineConst(Vector3 startPos, Vector3 endPos)
    {
        return (startPos.x * endPos.z - endPos.x * startPos.z) / (startPos.x - endPos.x);
    }

    /// <summary>
    /// 解二元多次方程
    /// </summary>
    /// <returns>The one quadratic equation.</returns>
    /// <param name="k">K.</param>
    /// <param name="b">The line constant.</param>
    /// <param name="distance">Distance.</param>
    /// <param name="pos">Position.</param>
    public static Vector3[] SolveOneQuadraticEquation(float k, float b, float distance, Vector3 pos)
    {
        Vector3[] ans = new Vector3[2];
        float distPow2 = Mathf.Pow(distance, 2);
        // k and b both set to float.MaxValue mark a vertical line x = pos.x; the answers are pos
        // moved ± distance along z.
        if (k == float.MaxValue && b == float.MaxValue)
        {
            ans[0].x = pos.x;
            ans[0].z = pos.z + distance;
            ans[0].y = pos.y;
            ans[1].x = pos.x;
            ans[1].z = pos.z - distance;
            ans[1].y = pos.y;
            return ans;
        }
        else
        {
            // For example, k 0, b 0, pos at the origin and distance 2 give A 1, B 0, C -4 and
            // delta 16, so x = ±2 and z = 0.
            float A = Mathf.Pow(k, 2) + 1;
            float B = 2 * k * b - 2 * pos.x - 2 * k * pos.z;
            float C = Mathf.Pow(b, 2) + Mathf.Pow(pos.x, 2) + Mathf.Pow(pos.z, 2) - 2 * b * pos.z - distPow2;
            float delta = Mathf.Pow(B, 2) - 4 * A * C;
            // With no real root, both entries stay zero vectors; the y of each answer is copied
            // from pos.
            if (delta >= 0)
            {
                ans[0].x = (-B + Mathf.Sqrt(delta)) / (2 * A);
                ans[0].z = ans[0].x * k + b;
                ans[0].y = pos.y;
                ans[1].x = (-B - Mathf.Sqrt(delta)) / (2 * A);
                ans[1].z = ans[1].x * k + b;
                ans[1].y = pos.y;
                return ans;
            }
        }
        return ans;
    }
    #endregion

    #region AllEnemy
    public List<BonusBasicShowModule> AllBasicModule
    {
        get { return enemy_model; }
        set { enemy_model = value; }
    }

    public List<int> BAG_BOSS_INDEX_ARR
    {
        get { return bagBossIndexArr; }
        set { bagBossIndexArr = value; }
    }

    public List<int> SMALL_BOSS_INDEX_ARR
    {
        get { return smallBossIndexArr; }
        set { smallBossIndexArr = value; }
    }

    public List<int> ENEMY_INDEX_ARR
    {
        get { return enemyIndexArr; }
        set { enemyIndexArr = value; }
    }

    public Vector3 SCENE_ScenePoint
    {
        get { return vScenePint; }
        set { vScenePint = value; }
    }

    public Vector3 SCENE_LastScenePoint
    {
        get { return vLastScenePoint; }
        set { vLastScenePoint = value; }
    }

    public float SCELE_CameraSize
    {
        get { return vCameraSize; }
        set { vCameraSize = value; }
    }

    public float SCELE_LastCameraSize
    {
        get { return vLastCameraSize; }
        set { vLastCameraSize = value; }
    }
    #endregion

    #region 公开属性
    /// <summary>
    /// 海椒
    /// </summary>
    public List<int> GET_PeperType
    {
        get { return vPeperType; }
        set { vPeperType = value; }
    }

    public List<int> GET_PeperTypeIndex
    {
        get { return vPeperTypeIndex; }
        set { vPeperTypeIndex = value; }
    }
    #endregion

    #region 方法
    /// <summary>
    /// Attack values: Common 1, Lightning and Cross 2, shove and any other value 0.
    /// </summary>
    public static int OnGetPeperATK(BonusPlayerControl.Peper peper)
    {
        switch (peper)
        {
            case BonusPlayerControl.Peper.Common:
                return 1;
            case BonusPlayerControl.Peper.shove:
                return 0;
            case BonusPlayerControl.Peper.Lightning:
                return 2;
            case BonusPlayerControl.Peper.Cross:
                return 2;
        }
        return 0;
    }
    #endregion
}
