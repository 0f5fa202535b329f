using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton holding the loaded map's state, plus shape-code conversions and x-z line helpers. The
/// instance is static, so values set for one map stay until they are overwritten.
/// </summary>
public class MADTool
{
	/// <summary>
	/// 单例
	/// </summary>
	private static MADTool instance;
	/// <summary>
	/// 地图文件名
	/// </summary>
	private string new_file_name = "Scene1Level1Round1.txt";
	/// <summary>
	/// 读地图文件名
	/// </summary>
	private string read_file_name = "Scene1Level1Round1.txt";
	/// <summary>
	/// 地图形状
	/// </summary>
	private List<MapShape> map_shape = new List<MapShape>();
	/// <summary>
	/// 地图格式
	/// </summary>
	private MapMode	map_mode;
	/// <summary>
	/// 玩法模式
	/// </summary>
	private PlayMode play_mode;
	/// <summary>
	/// 动画执行次数
	/// </summary>
	private int animation_play_number;
	/// <summary>
	/// 地图类型
	/// </summary>
	private int	type;
	/// <summary>
	/// 地图总数，用于Replay
	/// </summary>
	private int total_num;
	/// <summary>
	/// 玩家区域激活个数
	/// </summary>
	private int	playerAreaCount;
	/// <summary>
	/// 玩家区域激活编号
	/// </summary>
	private int	playerAreaNumber;
	/// <summary>
	/// 玩家区域激活成员
	/// </summary>
	private List<GameObject> player_area_member = new List<GameObject>();
	/// <summary>
	/// 玩家区域激活概率
	/// </summary>
	private List<float> player_area_prob = new List<float> ();
	/// <summary>
	/// 启动区域激活个数
	/// </summary>
	private int	normalAreaCount;
	/// <summary>
	/// 启动区域激活编号 
	/// </summary>
	private int normalAreaNumber = 1;
	/// <summary>
	/// 启动区域激活成员
	/// </summary>
	private List<GameObject> normal_area_member = new List<GameObject>();
	/// <summary>
	/// 敌军区域激活个数
	/// </summary>
	private int enemyAreaCount;
	/// <summary>
	/// 敌军区域激活编号
	/// </summary>
	private int enemyAreaNumber;
	/// <summary>
	/// 敌军区域激活成员
	/// </summary>
	private List<GameObject> enemy_area_member = new List<GameObject>();
	/// <summary>
	/// 敌军下一区域的所有组件
	/// </summary>
	private List<List<GameObject>> next_area_component = new List<List<GameObject>>();
	/// <summary>
	/// 敌军区域激活概率
	/// </summary>
	private List<float> enemy_area_prob = new List<float> ();
	/// <summary>
	/// 敌军出现位置
	/// </summary>
	private GameObject enemy_appear_pos;
	/// <summary>
	/// 地图摄像头近的大小
	/// </summary>
	private float map_camera_size;
	/// <summary>
	/// 地图后半段旋转数组
	/// </summary>
	private int[] mapRotationArray;
	/// <summary>
	/// 难度
	/// </summary>
	public float DIFFICULTY;
	/// <summary>
	/// 获取实例
	/// </summary>
	/// <value>The instance.</value>
	public static MADTool Instance {
		get {
			if (instance == null) {
				// Created on first use, including from the static CalculateEnemyAreaScale.
				instance = new MADTool ();
			}
			return instance;
		}
	}
	/// <summary>
	/// 地图文件名 读
	/// </summary>
	/// <value>The N.</value>
	public string NEW_FILE_NAME {
		get { 
			return new_file_name;
		}
		set {
			new_file_name = value;
		}
	}
	/// <summary>
	/// 地图文件名 写
	/// </summary>
	/// <value>The N.</value>
	public string READ_FILE_NAME {
		get { 
			return read_file_name;
		}
		set {
			read_file_name = value;
		}
	}
	/// <summary>
	/// 地图形状 读
	/// </summary>
	/// <value>The MA.</value>
	public List<MapShape> MAP_SHAPE {
		get {
			return map_shape;
		}
		set {
			map_shape = value;
		}
	}
	/// <summary>
	/// 地图模式 读
	/// </summary>
	/// <value>The MA.</value>
	public MapMode MAP_MODE {
		get {
			return map_mode;
		}
		set {
			map_mode = value;
		}
	}
	/// <summary>
	/// 玩法模式 读
	/// </summary>
	/// <value>The PL.</value>
	public PlayMode PLAY_MODE {
		get {
			return play_mode;
		}
		set {
			play_mode = value;
		}
	}
	/// <summary>
	/// 动画执行次数 读 
	/// </summary>
	/// <value>The AN.</value>
	public int ANIMATION_PLAY_NUMBER {
		get {
			return animation_play_number;
		}
		set {
			animation_play_number = value;
		}
	}
	/// <summary>
	/// 地图类型 读
	/// </summary>
	/// <value>The TY.</value>
	public int TYPE {
		get {
			return type;
		}
		set {
			type = value;
		}
	}
	/// <summary>
	/// 地图总数 读
	/// </summary>
	/// <value>The TO.</value>
	public int TOTAL_NUM {
		get {
			return total_num;
		}
		set {
			total_num = value;
		}
	}
	/// <summary>
	/// 玩家区域激活个数 读
	/// </summary>
	/// <value>The PL.</value>
	public int PLAYER_AREA_COUNT {
		get {
			return playerAreaCount;
		}
		set {
			playerAreaCount = value;
		}
	}
	/// <summary>
	/// 玩家区域激活编号 读
	/// </summary>
	/// <value>The PL.</value>
	public int PLAYER_AREA_NUMBER {
		get {
			return playerAreaNumber;
		}
		set {
			playerAreaNumber = value;
		}
	}
	/// <summary>
	/// 玩家区域激活成员 读
	/// </summary>
	/// <value>The PL.</value>
	public List<GameObject> PLAYER_AREA_MEMBER {
		get {
			return player_area_member;
		}
		set {
			player_area_member = value;
		}
	}
	/// <summary>
	/// 玩家区域激活概率 读
	/// </summary>
	/// <value>The PL.</value>
	public List<float> PLAYER_AREA_PROB {
		get {
			return player_area_prob;
		}
		set {
			player_area_prob = value;
		}
	}
	/// <summary>
	/// 启动区域激活个数 读
	/// </summary>
	/// <value>The NO.</value>
	public int NORMAL_AREA_COUNT {
		get {
			return normalAreaCount;
		}
		set {
			normalAreaCount = value;
		}
	}
	/// <summary>
	/// 启动区域激活编号 读
	/// </summary>
	/// <value>The NO.</value>
	public int NORMAL_AREA_NUMBER {
		get {
			return normalAreaNumber;
		}
		set {
			normalAreaNumber = value;
		}
	}
	/// <summary>
	/// 启动区域激活成员 读
	/// </summary>
	/// <value>The NO.</value>
	public List<GameObject> NORMAL_AREA_MEMBER {
		get {
			return normal_area_member;
		}
		set {
			normal_area_member = value;
		}
	}
	/// <summary>
	/// 敌军区域激活个数 读
	/// </summary>
	/// <value>The EN.</value>
	public int ENEMY_AREA_COUNT {
		get {
			return enemyAreaCount;
		}
		set {
			enemyAreaCount = value;
		}
	}
	/// <summary>
	/// 敌军区域激活编号 读
	/// </summary>
	/// <value>The EN.</value>
	public int ENEMY_AREA_NUMBER {
		get {
			return enemyAreaNumber;
		}
		set {
			enemyAreaNumber = value;
		}
	}
	/// <summary>
	/// 敌军区域激活成员 读
	/// </summary>
	/// <value>The EN.</value>
	public List<GameObject> ENEMY_AREA_MEMBER {
		get {
			return enemy_area_member;
		}
		set {
			enemy_area_member = value;
		}
	}
	/// <summary>
	/// 敌军区域下一些列组件 读
	/// </summary>
	/// <value>The EN.</value>
	public List<List<GameObject>> NEXT_AREA_COMPONENT {
		get {
			return next_area_component;
		}
		set {
			next_area_component = value;
		}
	}
	/// <summary>
	/// 敌军区域激活概率 读
	/// </summary>
	/// <value>The EN.</value>
	public List<float> ENEMY_AREA_PROB {
		get {
			return enemy_area_prob;
		}
		set {
			enemy_area_prob = value;
		}
	}
	/// <summary>
	/// 敌军出现位置 读
	/// </summary>
	/// <value>The EN.</value>
	public GameObject ENEMY_APPEAR_POS {
		get {
			return enemy_appear_pos;
		}
		set {
			enemy_appear_pos = value;
		}
	}
	/// <summary>
	/// 地图摄像头近的大小 读
	/// </summary>
	/// <value>The M.</value>
	public float MAP_FAST_CAMERA_SIZE {
		get {
			return map_camera_size;
		}
		set {
			map_camera_size = value;
		}
	}
	/// <summary>
	/// 地图后半段旋转数组 读
	/// </summary>
	/// <value>The M.</value>
	public int[] MAP_ROTATION_ARRAY {
		get {
			return mapRotationArray;
		}
		set {
			mapRotationArray = value;
		}
	}
	/// <summary>
	/// 地图形状转字符串
	/// </summary>
	/// <returns>The map shape to string.</returns>
	/// <param name="mapShape">Map shape.</param>
	public string ChangeMapShapeToString(MapShape mapShape)
	{
		// Any MapShape not listed, including None, becomes "000". For the seven listed shapes this
		// method and ChangeStringToMapShape are inverses.
		switch (mapShape) {
		case MapShape.Square:
			return MADConst.MAP_SHAPE_SQUARE;
		case MapShape.EquTriangle:
			return MADConst.MAP_SHAPE_EQUTRIANGLE;
		case MapShape.IsoTriangle:
			return MADConst.MAP_SHAPE_ISOTRIANGLE;
		case MapShape.Triangle:
			return MADConst.MAP_SHAPE_TRIANGLE;
		case MapShape.Hexagon:
			return MADConst.MAP_SHAPE_HEXAGON;
		case MapShape.Octagon:
			return MADConst.MAP_SHAPE_OCTAGON;
		case MapShape.HalfSquare:
			return MADConst.MAP_SHAPE_HALF_SQUARE;
		default:
			return MADConst.MAP_SHAPE_NONE;
		}
	}
	/// <summary>
	/// 字符串转地图形状
	/// </summary>
	/// <returns>The string to map shape.</returns>
	/// <param name="iString">I string.</param>
	public MapShape ChangeStringToMapShape(string iString)
	{
		// Matching is exact: a name with anything added, or the bare prefix "00", gives
		// MapShape.None.
		switch (iString) {
		case MADConst.MAP_SHAPE_SQUARE:
			return MapShape.Square;
		case MADConst.MAP_SHAPE_EQUTRIANGLE:
			return MapShape.EquTriangle;
		case MADConst.MAP_SHAPE_ISOTRIANGLE:
			return MapShape.IsoTriangle;
		case MADConst.MAP_SHAPE_TRIANGLE:
			return MapShape.Triangle;
		case MADConst.MAP_SHAPE_HEXAGON:
			return MapShape.Hexagon;
		case MADConst.MAP_SHAPE_OCTAGON:
			return MapShape.Octagon;
		case MADConst.MAP_SHAPE_HALF_SQUARE:
			return MapShape.HalfSquare;
		default:
			return MapShape.None;
		}
	}
	/// <summary>
	/// 计算直线的斜率
	/// </summary>
	/// <returns>The line slope.</returns>
	/// <param name="startPos">Start position.</param>
	/// <param name="endPos">End position.</param>
	public static float SolveLineSlope(Vector3 startPos, Vector3 endPos)
	{
		// Slope of the line through both points in the x-z plane, with y ignored, as z = k·x + b.
		// Equal x divides by zero and gives infinity or NaN. E.g. (0,_,0) and (2,_,4) give k = 2.
		return ((startPos.z - endPos.z) / (startPos.x - endPos.x));
	}
	/// <summary>
	/// 计算直线的常量系数
	/// </summary>
	/// <returns>The line const.</returns>
	/// <param name="startPos">Start position.</param>
	/// <param name="endPos">End position.</param>
	public static float SolveLineConst(Vector3 startPos, Vector3 endPos)
	{
		// Intercept b of the same line, with the same zero x gap rule. E.g. (1,_,3) and (2,_,5)
		// give (1·5 − 2·3)/(1 − 2) = 1, so z = 2x + 1.
		return ((startPos.x * endPos.z - endPos.x * startPos.z)/(startPos.x - endPos.x));
	}
	/// <summary>
	/// 计算一元二次方程
	/// </summary>
	/// <returns>The one quadratic equation.</returns>
	/// <param name="k">Slope.</param>
	/// <param name="b">Constant.</param>
	/// <param name="distance">Distance.</param>
	/// <param name="pos">Position.</param>
	public static Vector3[] SolveOneQuadraticEquation(float k, float b, float distance, Vector3 pos)
	{
		// Entries that are not set stay Vector3.zero, which is what both points are when the line
		// misses the circle.
		Vector3[] v=new Vector3[2];
		float distanceSquare=Mathf.Pow(distance, 2);
		// Both values at float.MaxValue mark a vertical line x = pos.x, and the points are then
		// pos ± distance along z. This case assumes the line passes through pos.
		if (k == float.MaxValue && b == float.MaxValue) {
			v[0].x=pos.x;
			v[0].z=pos.z+distance;
			v[0].y=pos.y;
			v[1].x=pos.x;
			v[1].z=pos.z-distance;
			v[1].y=pos.y;
		} else {
			//一元二次方程的系数
			float A = Mathf.Pow (k, 2) + 1;
			// Substituting z = kx + b into (x − pos.x)² + (z − pos.z)² = distance² gives A·x² +
			// B·x + C = 0 with these coefficients. Here pos need not lie on the line.
			float B = 2 * k * b - 2 * pos.x - 2 * k * pos.z;
			float C = Mathf.Pow (b, 2) + Mathf.Pow (pos.x, 2) + Mathf.Pow (pos.z, 2) - 2 * b * pos.z - distanceSquare;
			//计算判别式
			float discriminant = Mathf.Pow(B,2) - 4 * A * C;
			//当判别式不小于0时，方程有解
			if (discriminant >=0) {
				//计算X值
				v[0].x=(-B + Mathf.Sqrt(discriminant))/(2 * A);
				// A = k² + 1 is always positive, so v[0] has the larger x, and a tangent line
				// gives the same point twice. E.g. k = 0, b = 0, pos at the origin and distance 1
				// give x = 1 and x = −1.
				v[0].z=v[0].x * k + b;
				// y is copied from pos; the solution lives in the x-z plane only.
				v[0].y=pos.y;
				v[1].x=(-B - Mathf.Sqrt(discriminant))/(2 * A);
				v[1].z=v[1].x * k + b;
				v[1].y=pos.y;
			}
		}
		return v;
	}
	/// <summary>
	/// 计算敌军区域缩小比例
	/// </summary>
	/// <returns>The enemy area scale.</returns>
	public static float CalculateEnemyAreaScale(string name)
	{
	// Unrecognised names give the None scale, which equals the square's 0.33, so a misnamed tile
	// is scaled as a square and raises no error.
	MapShape ms = Instance.ChangeStringToMapShape (name);
	switch (ms) {
	case MapShape.None:
		return MADConst.MAP_SHAPE_NONE_SCALE;
	case MapShape.Square:
		return MADConst.MAP_SHAPE_SQUARE_SCALE;
	case MapShape.EquTriangle:
		return MADConst.MAP_SHAPE_EQUTRIANGLE_SCALE;
	case MapShape.IsoTriangle:
		return MADConst.MAP_SHAPE_ISOTRIANGLE_SCALE;
	case MapShape.Triangle:
		return MADConst.MAP_SHAPE_TRIANGLE_SCALE;
	case MapShape.Hexagon:
		return MADConst.MAP_SHAPE_HEXAGON_SCALE;
	case MapShape.Octagon:
		return MADConst.MAP_SHAPE_OCTAGON_SCALE;
	case MapShape.HalfSquare:
		return MADConst.MAP_SHAPE_HAL_SQUARE_SCALE;
	default:
		return MADConst.MAP_SHAPE_NONE_SCALE;
	}
	}
}
