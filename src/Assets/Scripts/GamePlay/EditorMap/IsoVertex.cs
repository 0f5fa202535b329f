using UnityEngine;

public class IsoVertex : MonoBehaviour {
	/// <summary>
	/// 等腰直角三角形斜边长(与正方形边长相同, 斜边可与正方形整边相接)
	/// </summary>
	private static float sideLength = MADConst.SQUARE_SIDE_LENGTH_NORMAL;
	/// <summary>
	/// 斜边上的高
	/// </summary>
	private static float height = sideLength/2;
	/// <summary>
	/// 计算等腰直角三角形的各个顶点
	/// 中心为外接矩形的中心, 朝向为0时直角顶点朝前(+z), 斜边在后
	/// </summary>
	/// <returns>The iso vertex.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3[] CalculateIsoVertex(Vector3 centerPos,Vector3 centerRot)
	{
		// centerPos is the centre of the s by s/2 bounding box, not the centroid. With s = 2 at
		// rotation 0, the vertices are (0,0.5), (−1,−0.5) and (1,−0.5).
		Vector3[] vertex = new Vector3[3];
		float curAngle = -centerRot.y / 180 * Mathf.PI;
		float sinCurA = Mathf.Sin(curAngle);
		float cosCurA = Mathf.Cos(curAngle);
		//set point 0 of iso (直角顶点)
		vertex[0] = RotatePoint(centerPos, 0, height/2, sinCurA, cosCurA);
		//set point 1 of iso
		vertex[1] = RotatePoint(centerPos, -sideLength/2, -height/2, sinCurA, cosCurA);
		//set point 2 of iso
		vertex[2] = RotatePoint(centerPos, sideLength/2, -height/2, sinCurA, cosCurA);
		return vertex;
	}
	/// <summary>
	/// 计算等腰直角三角形斜边的中点, 即与正方形的相接点
	/// </summary>
	/// <returns>The iso center.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3 CalculateIsoCenter(Vector3 centerPos,Vector3 centerRot)
	{
		float curAngle = -centerRot.y / 180 * Mathf.PI;
		return RotatePoint(centerPos, 0, -height/2, Mathf.Sin(curAngle), Mathf.Cos(curAngle));
	}
	/// <summary>
	/// 把相对中心的偏移(x,z)按朝向旋转后加到中心上
	/// </summary>
	static Vector3 RotatePoint(Vector3 centerPos, float offX, float offZ, float sinCurA, float cosCurA)
	{
		// Rotates (offX, offZ) by curAngle, so an offset of (0, d) lands at (−d·sin, d·cos). This
		// matches the other tile classes.
		return new Vector3(centerPos.x + offX * cosCurA - offZ * sinCurA, centerPos.y, centerPos.z + offX * sinCurA + offZ * cosCurA);
	}
}
