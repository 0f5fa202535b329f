using UnityEngine;

/// <summary>
/// Geometry for square tiles on the XZ plane. The y value is always copied from the input position.
/// </summary>
public class SquVertex : MonoBehaviour {
	/// <summary>
	/// 正方形边长
	/// </summary>
	private static float sideLength = MADConst.SQUARE_SIDE_LENGTH_NORMAL;
	/// <summary>
	/// 两空心矩形之间的间距
	/// </summary>
	private static float deltaSquGap = MADConst.DELTA_SQU_GAP;
	/// <summary>
	/// 两区域空心矩形之间的间距
	/// </summary>
	private static float areaSquGap = MADConst.AREA_SQU_GAP;
	/// <summary>
	/// 偏离正方向的角度
	/// </summary>
	private static float offAngle = Mathf.PI/4;
	/// <summary>
	/// 计算正方形的翻转固定点
	/// </summary>
	/// <returns>The spin point.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="otherPos">Other position.</param>
	public static Vector3 CalculateSquSpinPoint(Vector3 centerPos,Vector3 otherPos)
	{
		float k=float.MaxValue;
		float c=float.MaxValue;
		// Half a side plus half the gap puts the point midway between this square's edge and the
		// next square along the line to otherPos.
		float distance=sideLength/2+deltaSquGap/2;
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
	/// 计算正方形的各个顶点
	/// </summary>
	/// <returns>The vertex.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3[] CalculateSquVertex(Vector3 centerPos,Vector3 centerRot)
	{
		Vector3[] vertex = new Vector3[4];
		// The Y rotation is negated and converted to radians, the same convention used by every
		// tile class.
		float curAngle = -centerRot.y  / 180 * Mathf.PI;
		// Half the diagonal, taken at 45°. With s = 2 at rotation 0, the corners are (−1,1),
		// (−1,−1), (1,−1) and (1,1): front-left, back-left, back-right, front-right.
		float distance = Mathf.Sqrt(2)/2 * sideLength;
		float sinAddCurA = Mathf.Sin(offAngle + curAngle)*distance;
		float cosAddCurA = Mathf.Cos(offAngle + curAngle)*distance;
		float sinMinCurA = Mathf.Sin( offAngle - curAngle)*distance;
		float cosMinCurA = Mathf.Cos(offAngle - curAngle)*distance;
		// These copies hold the same values as the originals, so every corner comes from just two
		// sin/cos pairs.
		float sinAddCurA1= sinAddCurA;
		float cosAddCurA1= cosAddCurA;
		float sinMinCurA1= sinMinCurA;
		float cosMinCurA1= cosMinCurA;
		//set point 0 of square
		vertex[0].x = centerPos.x - sinAddCurA;
		vertex[0].z = centerPos.z + cosAddCurA;
		vertex[0].y = centerPos.y;
		//set point 1 of square
		vertex[1].x = centerPos.x - sinMinCurA;
		vertex[1].z = centerPos.z - cosMinCurA;
		vertex[1].y = centerPos.y;
		//set point 2 of square
		vertex[2].x = centerPos.x + sinAddCurA1;
		vertex[2].z = centerPos.z - cosAddCurA1;
		vertex[2].y = centerPos.y;
		//set point 3 of square
		vertex[3].x = centerPos.x + sinMinCurA1;
		vertex[3].z = centerPos.z + cosMinCurA1;
		vertex[3].y = centerPos.y;
		return vertex;
	}
	/// <summary>
	/// 计算正方形的边上各中心点坐标
	/// </summary>
	/// <returns>The mid position.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3[] CalculateSquMidPosition(Vector3 centerPos,Vector3 centerRot)
	{
		Vector3[] vertex = new Vector3[4];
		float curAngle = -centerRot.y  / 180 * Mathf.PI;
		// With s = 2 at rotation 0, the midpoints are front (0,1), left (−1,0), back (0,−1) and
		// right (1,0), in the same order as HalfSquVertex.
		float distance = sideLength/2;
		float sinCurA = Mathf.Sin(curAngle)*distance;
		float cosCurA = Mathf.Cos(curAngle)*distance;
		float cosCurA0 = Mathf.Cos(curAngle)*distance;
		float sinCurA0 = Mathf.Sin(curAngle)*distance;
		float sinCurA1= sinCurA;
		float cosCurA1= cosCurA;
		float cosCurA2= cosCurA0;
		float sinCurA2= sinCurA0;
		//set point 0 of square
		vertex[0].x = centerPos.x - sinCurA;
		vertex[0].z = centerPos.z + cosCurA;
		vertex[0].y = centerPos.y;
		//set point 1 of square
		vertex[1].x = centerPos.x - cosCurA0;
		vertex[1].z = centerPos.z - sinCurA0;
		vertex[1].y = centerPos.y;
		//set point 2 of square
		vertex[2].x = centerPos.x + sinCurA1;
		vertex[2].z = centerPos.z - cosCurA1;
		vertex[2].y = centerPos.y;
		//set point 3 of square
		vertex[3].x = centerPos.x + cosCurA2 ;
		vertex[3].z = centerPos.z + sinCurA2;
		vertex[3].y = centerPos.y;
		return vertex;
	}
	/// <summary>
	/// 计算空心矩形的中心
	/// </summary>
	/// <returns>The squ sym center.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="midPos">Mid position.</param>
	/// <param name="symSideLength">Sym side length.</param>
	public static Vector3 CalculateSquSymCenter(Vector3 centerPos, Vector3 midPos,float symSideLength)
	{
		float k=float.MaxValue;
		float c=float.MaxValue;
		// The distance is measured from the edge midpoint, not the centre. Keeping the candidate
		// farther from centerPos puts the result outside that edge.
		float distance=deltaSquGap+symSideLength;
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
	/// <returns>The squ sym area center.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="midPos">Mid position.</param>
	/// <param name="symSideLength">Sym side length.</param>
	public static Vector3 CalculateSquSymAreaCenter(Vector3 centerPos, Vector3 midPos,float symSideLength)
	{
		float k=float.MaxValue;
		float c=float.MaxValue;
		// Same rule as CalculateSquSymCenter, with the area gap in place of the tile gap.
		float distance = areaSquGap + symSideLength;
		//产生了一个空心矩形与前一个矩形的距离参数
		if (Mathf.Abs (centerPos.x - midPos.x) > 0.01f) {
			k=BonusMADTool.SolveLineSlope (centerPos, midPos);
			c=BonusMADTool.SolveLineConst (centerPos, midPos);
		}
		Vector3[] tmpVertex = BonusMADTool.SolveOneQuadraticEquation (k, c, distance, midPos);
		//在两个点中选择与中心距离更远的一个点
		if (Vector3.Distance (centerPos, tmpVertex [0]) > Vector3.Distance (centerPos, tmpVertex [1])) {
			return tmpVertex [0];
		} else {
			return tmpVertex [1];
		}
	}
	/// <summary>
	/// 计算空心矩形区域的节点
	/// </summary>
	/// <returns>The squ sym area node position.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="vertexPos">Vertex position.</param>
	public static Vector3 CalculateSquSymAreaNodePosition(Vector3 centerPos, Vector3 vertexPos)
	{
		float k=float.MaxValue;
		float c=float.MaxValue;
		// Half an area gap past the corner, along the diagonal away from centerPos.
		float distance = areaSquGap/2;
		//产生了一个空心矩形与前一个矩形的距离参数
		if (Mathf.Abs (centerPos.x - vertexPos.x) > 0.01f) {
			k=BonusMADTool.SolveLineSlope (centerPos, vertexPos);
			c=BonusMADTool.SolveLineConst (centerPos, vertexPos);
		}
		Vector3[] tmpVertex = BonusMADTool.SolveOneQuadraticEquation (k, c, distance, vertexPos);
		//在两个点中选择与中心距离更远的一个点
		if (Vector3.Distance (centerPos, tmpVertex [0]) > Vector3.Distance (centerPos, tmpVertex [1])) {
			return tmpVertex [0];
		} else {
			return tmpVertex [1];
		}
	}
	/// <summary>
	/// 计算空心矩形区域的旋转中心
	/// </summary>
	/// <returns>The squ sym area rotate center.</returns>
	/// <param name="nodePos">Node position.</param>
	/// <param name="vertexPos">Vertex position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3 CalculateSquSymAreaRotateCenter(Vector3 nodePos, Vector3 vertexPos, Vector3 centerRot)
	{
		float k=float.MaxValue;
		float c=float.MaxValue;
		// Half the area gap plus half the diagonal. The candidate farther from vertexPos is
		// returned.
		float distance = areaSquGap/2 + sideLength*Mathf.Sqrt(2)/2;
		//产生了一个空心矩形与前一个矩形的距离参数
		if (Mathf.Abs (centerRot.y * Mathf.PI / 180 - Mathf.PI / 4) > 0.01f &&
			Mathf.Abs (centerRot.y * Mathf.PI / 180 + Mathf.PI * 3 / 4) > 0.01f &&
			Mathf.Abs (centerRot.y * Mathf.PI / 180 - Mathf.PI * 5 / 4) > 0.01f &&
			Mathf.Abs (centerRot.y * Mathf.PI / 180 + Mathf.PI * 7 / 4) > 0.01f) {
			k=Mathf.Tan(-centerRot.y * Mathf.PI / 180 - Mathf.PI/4);
			c = nodePos.z - nodePos.x * k;
		}
		Vector3[] tmpVertex = BonusMADTool.SolveOneQuadraticEquation (k, c, distance, nodePos);
		//在两个点中选择与中心距离更远的一个点
		if (Vector3.Distance (vertexPos, tmpVertex [0]) > Vector3.Distance (vertexPos, tmpVertex [1])) {
			return tmpVertex [0];
		} else {
			return tmpVertex [1];
		}
	}
	/// <summary>
	/// Calculates the squ center rotate center1.
	/// </summary>
	/// <returns>The squ vertex rotate center.</returns>
	/// <param name="vertexPos">Vertex position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3 CalculateSquCenterOne(Vector3 vertexPos, Vector3 centerRot)
	{
		// Inverse of vertex[0] in CalculateSquVertex: recovers the centre from that corner.
		float curAngle = -centerRot.y  / 180 * Mathf.PI;
		float distance = Mathf.Sqrt(2)/2 * sideLength;
		float sinAddCurA = Mathf.Sin(offAngle + curAngle)*distance;
		float cosAddCurA = Mathf.Cos(offAngle + curAngle)*distance;
		return new Vector3 (vertexPos.x+sinAddCurA, vertexPos.y, vertexPos.z-cosAddCurA);
	}
	/// <summary>
	/// Calculates the squ vertex rotate center2.
	/// </summary>
	/// <returns>The squ vertex rotate center1.</returns>
	/// <param name="vertexPos">Vertex position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3 CalculateSquCenterTwo(Vector3 vertexPos, Vector3 centerRot)
	{
		// Inverse of vertex[1] in CalculateSquVertex.
		float curAngle = -centerRot.y  / 180 * Mathf.PI;
		float distance = Mathf.Sqrt(2)/2 * sideLength;
		float sinMinCurA = Mathf.Sin( offAngle - curAngle)*distance;
		float cosMinCurA = Mathf.Cos(offAngle - curAngle)*distance;
		return new Vector3 (vertexPos.x+sinMinCurA, vertexPos.y, vertexPos.z+cosMinCurA);
	}
	/// <summary>
	/// Calculates the squ vertex rotate center3.
	/// </summary>
	/// <returns>The squ vertex rotate center2.</returns>
	/// <param name="vertexPos">Vertex position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3 CalculateSquCenterThree(Vector3 vertexPos, Vector3 centerRot)
	{
		// Inverse of vertex[2] in CalculateSquVertex.
		float curAngle =-centerRot.y  / 180 * Mathf.PI;
		float distance = Mathf.Sqrt(2)/2 * sideLength;
		float sinAddCurA = Mathf.Sin( offAngle + curAngle)*distance;
		float cosAddCurA = Mathf.Cos(offAngle + curAngle)*distance;
		return new Vector3 (vertexPos.x-sinAddCurA, vertexPos.y, vertexPos.z+cosAddCurA);
	}
	/// <summary>
	/// Calculates the squ vertex rotate center4.
	/// </summary>
	/// <returns>The squ vertex rotate center3.</returns>
	/// <param name="vertexPos">Vertex position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3 CalculateSquCenterFour(Vector3 vertexPos, Vector3 centerRot)
	{
		// Inverse of vertex[3] in CalculateSquVertex.
		float curAngle = -centerRot.y  / 180 * Mathf.PI;
		float distance = Mathf.Sqrt(2)/2 * sideLength;
		float sinMinCurA = Mathf.Sin( offAngle - curAngle)*distance;
		float cosMinCurA = Mathf.Cos(offAngle - curAngle)*distance;
		return new Vector3 (vertexPos.x-sinMinCurA, vertexPos.y, vertexPos.z-cosMinCurA);
	}
}
