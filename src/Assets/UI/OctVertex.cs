using UnityEngine;

/// <summary>
/// Geometry for regular octagon tiles in the x-z plane.
/// </summary>
public class OctVertex : MonoBehaviour {
	/// <summary>
	/// 八边形边长
	/// </summary>
	private static float sideLength = MADConst.OCTAGON_SIDE_LENGTH_NORMAL;
	/// <summary>
	/// 两空心矩形之间的间距
	/// </summary>
	private static float deltaOctGap = MADConst.DELTA_OCT_GAP;
	/// <summary>
	/// 两区域空心矩形之间的间距
	/// </summary>
	private static float areaOctGap = MADConst.AREA_OCT_GAP;
	/// <summary>
	/// 偏离正方向的角度
	/// </summary>
	private static float offAngle = Mathf.PI/4;
	/// <summary>
	/// 正八边形外接圆的半径
	/// </summary>
	private static float vertexLength=Mathf.Tan(3.0f*offAngle/2.0f)*sideLength/2;
	/// <summary>
	/// 计算正八边形的翻转固定点
	/// </summary>
	/// <returns>The oct spin point.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="otherPos">Other position.</param>
	public static Vector3 CalculateOctSpinPoint(Vector3 centerPos,Vector3 otherPos)
	{
		// A line through points with nearly equal x has no finite slope, so k and c then keep
		// float.MaxValue to mark it vertical.
		float k=float.MaxValue;
		float c=float.MaxValue;
		// vertexLength is tan(67.5°)·side/2, about 1.207 for side 1, which is half the distance
		// between opposite sides. With gap 0 this is the middle of the side shared with an octagon
		// centred at otherPos.
		float distance=vertexLength+deltaOctGap/2;
		//产生了一个空心矩形与前一个矩形的距离参数
		if (Mathf.Abs (centerPos.x - otherPos.x) > 0.01f) {
			k=BonusMADTool.SolveLineSlope (centerPos, otherPos);
			c=BonusMADTool.SolveLineConst (centerPos, otherPos);
		}
		Vector3[] tmpVertex = BonusMADTool.SolveOneQuadraticEquation (k, c, distance, centerPos);
		//在两个点中选择与points[0]距离最近的一个点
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
	/// 计算正八边形的各个顶点
	/// </summary>
	/// <returns>The oct mid position.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3[] CalculateOctMidPosition(Vector3 centerPos,Vector3 centerRot)
	{
		// Points lie 45° apart at distance vertexLength. At rotation 0, point 0 is +z, 2 is −x, 4
		// is −z, 6 is +x, and the odd points fall between.
		Vector3[] vertex=new Vector3[8];
		//sign是为了让八边形顶点编号都为顺时针
		float sign = -1;
		// Unity's positive y rotation turns clockwise seen from above, and this trig turns
		// counterclockwise, so the angle is negated. E.g. y = 90 moves point 0 from +z to +x.
		float curAngle=sign*centerRot.y*Mathf.PI/180;
		float sinCurA = Mathf.Sin (curAngle)*vertexLength;
		float cosCurA = Mathf.Cos (curAngle)*vertexLength;
		float cosMinCurA = Mathf.Cos (offAngle - curAngle)*vertexLength;
		float sinMinCurA = Mathf.Sin (offAngle - curAngle)*vertexLength;
		float cosCurA0 = Mathf.Cos (curAngle)*vertexLength;
		float sinCurA0 = Mathf.Sin (curAngle)*vertexLength;
		float cosAddCurA = Mathf.Cos (offAngle + curAngle)*vertexLength;
		float sinAddCurA = Mathf.Sin (offAngle + curAngle)*vertexLength;
		float cosCurA1=cosCurA;
		float cosMinCurA1=cosMinCurA;
		float cosAddCurA1=cosAddCurA;
		float cosCurA2=cosCurA0;
		float sinCurA1=sinCurA;
		float sinMinCurA1=sinMinCurA;
		float sinAddCurA1=sinAddCurA;
		float sinCurA2=sinCurA0;
		//set point 0 of oct
		vertex[0].x = centerPos.x - sinCurA;
		vertex[0].z = centerPos.z + cosCurA;
		vertex[0].y = centerPos.y;
		//set point 1 of oct
		vertex[1].x = centerPos.x - cosMinCurA;
		vertex[1].z = centerPos.z + sinMinCurA;
		vertex[1].y = centerPos.y;
		//set point 2 of oct
		vertex[2].x = centerPos.x - cosCurA0;
		vertex[2].z = centerPos.z - sinCurA0;
		vertex[2].y = centerPos.y;
		//set point 3 of oct
		vertex[3].x = centerPos.x - cosAddCurA;
		vertex[3].z = centerPos.z - sinAddCurA;
		vertex[3].y = centerPos.y;
		//set point 4 of oct
		vertex[4].x = centerPos.x + sinCurA1;
		vertex[4].z = centerPos.z - cosCurA1;
		vertex[4].y = centerPos.y;
		//set point 5 of oct
		vertex[5].x = centerPos.x +  cosMinCurA1;
		vertex[5].z = centerPos.z - sinMinCurA1;
		vertex[5].y = centerPos.y;
		//set point 6 of oct
		vertex[6].x = centerPos.x + cosCurA2;
		vertex[6].z = centerPos.z + sinCurA2;
		vertex[6].y = centerPos.y;
		//set point 7 of oct
		vertex[7].x = centerPos.x + cosAddCurA1;
		vertex[7].z = centerPos.z + sinAddCurA1;
		vertex[7].y = centerPos.y;
		return vertex;
	}
	/// <summary>
	/// 计算空心矩形的中心
	/// </summary>
	/// <returns>The oct sym center.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="midPos">Mid position.</param>
	/// <param name="symSideLength">Sym side length.</param>
	public static Vector3 CalculateOctSymCenter(Vector3 centerPos, Vector3 midPos,float symSideLength)
	{
		float k=float.MaxValue;
		float c=float.MaxValue;
		// E.g. with gap 0 and symSideLength 1.207, stepping outward from a side midpoint reaches
		// the centre of the octagon across that side, 2.414 from this one.
		float distance=deltaOctGap+symSideLength;
		//产生了一个空心矩形与前一个矩形的距离参数
		if (Mathf.Abs (centerPos.x - midPos.x) > 0.01f) {
			k=BonusMADTool.SolveLineSlope (centerPos, midPos);
			c=BonusMADTool.SolveLineConst (centerPos, midPos);
		}
		Vector3[] tmpVertex = BonusMADTool.SolveOneQuadraticEquation (k, c, distance, midPos);
		//在两个点中选择与中心距离更远的一个点
		if(Vector3.Distance(centerPos,tmpVertex[0])>Vector3.Distance(centerPos,tmpVertex[1]))
		{
			return tmpVertex[0];
		}
		else
		{
			return tmpVertex[1];
		}
	}
	/// <summary>
	/// 计算空心矩形区域的中心
	/// </summary>
	/// <returns>The oct sym area center.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="midPos">Mid position.</param>
	/// <param name="symSideLength">Sym side length.</param>
	public static Vector3 CalculateOctSymAreaCenter(Vector3 centerPos, Vector3 midPos,float symSideLength)
	{
		float k=float.MaxValue;
		float c=float.MaxValue;
		// This uses AREA_OCT_GAP where CalculateOctSymCenter uses DELTA_OCT_GAP. While both are 0,
		// the two methods return the same point.
		float distance=areaOctGap+symSideLength;
		//产生了一个空心矩形与前一个矩形的距离参数
		if (Mathf.Abs (centerPos.x - midPos.x) > 0.01f) {
			k=BonusMADTool.SolveLineSlope (centerPos, midPos);
			c=BonusMADTool.SolveLineConst (centerPos, midPos);
		}
		Vector3[] tmpVertex = BonusMADTool.SolveOneQuadraticEquation (k, c, distance, midPos);
		//在两个点中选择与中心距离更远的一个点
		if(Vector3.Distance(centerPos,tmpVertex[0])>Vector3.Distance(centerPos,tmpVertex[1]))
		{
			return tmpVertex[0];
		}
		else
		{
			return tmpVertex[1];
		}
	}
}
