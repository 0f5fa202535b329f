/// <summary>
/// Shape codes are matched as whole strings by MADTool.ChangeStringToMapShape, so each must stay
/// unique and keep the "00" prefix. All side lengths are 1, and OctVertex derives its
/// centre-to-side distance from OCTAGON_SIDE_LENGTH_NORMAL, so changing that moves every octagon
/// point.
/// </summary>
public class MADConst
{
	//======区域标记=====//
	//地图文件中区域标记 = 2位区域类型 + 区域序号, 如 "PA1"; 演出顺序 = 区域标记 + 顺序号, 如 "PA12"
	/// <summary>
	/// 玩家区域标记
	/// </summary>
	public const string AREA_MARK_PLAYER_BASIC = "PA";
	/// <summary>
	/// 敌人区域标记
	/// </summary>
	public const string AREA_MARK_ENEMY_BASIC = "EA";
	/// <summary>
	/// 空地区域标记
	/// </summary>
	public const string AREA_MARK_NORMAL_BASIC = "NA";

	//======瓷砖形状=====//
	//瓷砖物体以形状编号命名, 与MADTool.ChangeStringToMapShape对应
	/// <summary>
	/// 瓷砖形状编号的前缀, 用于从区域子物体中区分出瓷砖
	/// </summary>
	public const string MAP_SHAPE_BASIC = "00";
	/// <summary>
	/// 正方形
	/// </summary>
	public const string MAP_SHAPE_SQUARE = "001";
	/// <summary>
	/// 等边三角形
	/// </summary>
	public const string MAP_SHAPE_EQUTRIANGLE = "002";
	/// <summary>
	/// 等腰直角三角形
	/// </summary>
	public const string MAP_SHAPE_ISOTRIANGLE = "003";
	/// <summary>
	/// 三角形(正八边形的八分之一)
	/// </summary>
	public const string MAP_SHAPE_TRIANGLE = "004";
	/// <summary>
	/// 正六边形
	/// </summary>
	public const string MAP_SHAPE_HEXAGON = "005";
	/// <summary>
	/// 正八边形
	/// </summary>
	public const string MAP_SHAPE_OCTAGON = "006";
	/// <summary>
	/// 半正方形
	/// </summary>
	public const string MAP_SHAPE_HALF_SQUARE = "007";
	/// <summary>
	/// 无形状
	/// </summary>
	public const string MAP_SHAPE_NONE = "000";

	//======敌人区域缩小比例=====//
	//外星人与辣椒的缩放 = 3 * 比例, 按各形状内切圆的大小取值, 正方形为基准
	public const float MAP_SHAPE_NONE_SCALE = 0.33f;
	/// <summary>
	/// Scale times 3 gives the enemy size: square 0.99, hexagon 1.35, octagon 1.5, half square
	/// 0.51. Unknown shapes fall back to the None value, which equals the square's.
	/// </summary>
	public const float MAP_SHAPE_SQUARE_SCALE = 0.33f;
	public const float MAP_SHAPE_EQUTRIANGLE_SCALE = 0.2f;
	public const float MAP_SHAPE_ISOTRIANGLE_SCALE = 0.2f;
	public const float MAP_SHAPE_TRIANGLE_SCALE = 0.25f;
	public const float MAP_SHAPE_HEXAGON_SCALE = 0.45f;
	public const float MAP_SHAPE_OCTAGON_SCALE = 0.5f;
	public const float MAP_SHAPE_HAL_SQUARE_SCALE = 0.17f;

	//======地图文件的数值系数=====//
	//地图文件中的小数均放大1000倍存为整数
	/// <summary>
	/// 位置系数
	/// </summary>
	public const float POSITION_FACTOR = 1000f;
	/// <summary>
	/// 旋转角度系数
	/// </summary>
	public const float ROTATION_FACTOR = 1000f;
	/// <summary>
	/// 概率系数
	/// </summary>
	public const float PROB_FACTOR = 1000f;
	/// <summary>
	/// 相机大小系数
	/// </summary>
	public const float CAMERA_SIZE_FACTOR = 1000f;

	//======瓷砖边长=====//
	//各形状边长相同, 不同形状的瓷砖可以整边相接
	/// <summary>
	/// 三角形直角边(底边)长
	/// </summary>
	public const float TRIANGLE_SIDE_LENGTH_NORMAL = 1f;
	/// <summary>
	/// 正方形边长
	/// </summary>
	public const float SQUARE_SIDE_LENGTH_NORMAL = 1f;
	/// <summary>
	/// 正八边形边长
	/// </summary>
	public const float OCTAGON_SIDE_LENGTH_NORMAL = 1f;
	/// <summary>
	/// 等边三角形边长
	/// </summary>
	public const float EQUTRIANGLE_SIED_LENGTH_NORMAL = 1f;

	//======瓷砖间距=====//
	//瓷砖放大1.005倍铺设, 相邻瓷砖之间与相邻区域之间都不留空隙
	public const float DELTA_TRI_GAP = 0f;
	/// <summary>
	/// OctVertex adds DELTA_OCT_GAP and AREA_OCT_GAP to the distances it steps out from a centre or
	/// side midpoint; at 0 nothing extra is added.
	/// </summary>
	public const float DELTA_SQU_GAP = 0f;
	public const float DELTA_OCT_GAP = 0f;
	public const float DELTA_EQU_GAP = 0f;
	public const float AREA_TRI_GAP = 0f;
	public const float AREA_SQU_GAP = 0f;
	public const float AREA_OCT_GAP = 0f;
	public const float AREA_EQU_GAP = 0f;
}
