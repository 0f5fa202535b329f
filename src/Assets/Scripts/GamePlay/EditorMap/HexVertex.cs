using UnityEngine;

public class HexVertex : MonoBehaviour {
	/// <summary>
	/// 正六边形边长(由六个等边三角形组成)
	/// </summary>
	private static float sideLength = MADConst.EQUTRIANGLE_SIED_LENGTH_NORMAL;
	/// <summary>
	/// 两正六边形之间的间距
	/// </summary>
	private static float deltaHexGap = MADConst.DELTA_EQU_GAP;
	/// <summary>
	/// 相邻两边中点之间的角度
	/// </summary>
	private static float offAngle = Mathf.PI/3;
	/// <summary>
	/// 正六边形内切圆的半径(中心到边中点的距离)
	/// </summary>
	private static float midLength = Mathf.Sqrt(3)/2*sideLength;
	/// <summary>
	/// 计算正六边形的翻转固定点
	/// </summary>
	/// <returns>The hex spin point.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="otherPos">Other position.</param>
	public static Vector3 CalculateHexSpinPoint(Vector3 centerPos,Vector3 otherPos)
	{
		float k=float.MaxValue;
		float c=float.MaxValue;
		// Apothem plus half the gap puts the point midway between two hexagons that face each
		// other across the gap.
		float distance=midLength+deltaHexGap/2;
		// k and c stay at float.MaxValue when both points share x within 0.01, where the slope is
		// undefined.
		if (Mathf.Abs (centerPos.x - otherPos.x) > 0.01f) {
			k=BonusMADTool.SolveLineSlope (centerPos, otherPos);
			c=BonusMADTool.SolveLineConst (centerPos, otherPos);
		}
		Vector3[] tmpVertex = BonusMADTool.SolveOneQuadraticEquation (k, c, distance, centerPos);
		//在两个点中选择与otherPos距离最近的一个点
		if(Vector3.Distance(tmpVertex[0],otherPos)>Vector3.Distance(tmpVertex[1],otherPos))
		{
			return tmpVertex[1];
		}
		else
		{
			return tmpVertex[0];
		}
	}
	/// <summary>
	/// 计算正六边形的各边中点, 朝向为0时第0个中点在前(+z), 依次逆时针
	/// </summary>
	/// <returns>The hex mid position.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3[] CalculateHexMidPosition(Vector3 centerPos,Vector3 centerRot)
	{
		Vector3[] vertex = new Vector3[6];
		float curAngle = -centerRot.y / 180 * Mathf.PI;
		// Points are 60° apart. At rotation 0, with m = √3/2·s, point 0 is (0, m) and point 1 is
		// (−m·sin60°, m·cos60°).
		for (int i = 0; i < vertex.Length; i++)
		{
			//set point i of hex
			vertex[i].x = centerPos.x - Mathf.Sin(offAngle * i + curAngle) * midLength;
			vertex[i].z = centerPos.z + Mathf.Cos(offAngle * i + curAngle) * midLength;
			vertex[i].y = centerPos.y;
		}
		return vertex;
	}
}
