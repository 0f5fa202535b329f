using UnityEngine;

public class HalfSquVertex : MonoBehaviour {
	/// <summary>
	/// 半正方形长边长(与正方形边长相同)
	/// </summary>
	private static float sideLength = MADConst.SQUARE_SIDE_LENGTH_NORMAL;
	/// <summary>
	/// 半正方形短边长
	/// </summary>
	private static float halfLength = sideLength/2;
	/// <summary>
	/// 计算半正方形各边的中点(与其他瓷砖相接的点), 朝向为0时长边沿x轴
	/// 0:前长边 1:左短边 2:后长边 3:右短边
	/// </summary>
	/// <returns>The half squ vertex.</returns>
	/// <param name="centerPos">Center position.</param>
	/// <param name="centerRot">Center rot.</param>
	public static Vector3[] CalculateHalfSquVertex(Vector3 centerPos,Vector3 centerRot)
	{
		// The tile is s by s/2, so the long-edge midpoints are s/4 from the centre and the
		// short-edge midpoints s/2. With s = 2 at rotation 0, the points are (0,0.5), (−1,0),
		// (0,−0.5) and (1,0).
		Vector3[] vertex = new Vector3[4];
		float curAngle = -centerRot.y / 180 * Mathf.PI;
		float sinLong = Mathf.Sin(curAngle)*halfLength/2;
		float cosLong = Mathf.Cos(curAngle)*halfLength/2;
		float sinShort = Mathf.Sin(curAngle)*sideLength/2;
		float cosShort = Mathf.Cos(curAngle)*sideLength/2;
		//set point 0 of half square
		vertex[0].x = centerPos.x - sinLong;
		vertex[0].z = centerPos.z + cosLong;
		vertex[0].y = centerPos.y;
		//set point 1 of half square
		vertex[1].x = centerPos.x - cosShort;
		vertex[1].z = centerPos.z - sinShort;
		vertex[1].y = centerPos.y;
		//set point 2 of half square
		vertex[2].x = centerPos.x + sinLong;
		vertex[2].z = centerPos.z - cosLong;
		vertex[2].y = centerPos.y;
		//set point 3 of half square
		vertex[3].x = centerPos.x + cosShort;
		vertex[3].z = centerPos.z + sinShort;
		vertex[3].y = centerPos.y;
		return vertex;
	}
}
