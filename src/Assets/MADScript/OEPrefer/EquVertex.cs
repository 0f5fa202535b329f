/*
 * Static geometry for equilateral triangles of side sideLength lying in the x-z plane and turned
 * by the y rotation. Positions are measured from the midpoint of the triangle's altitude.
 * CalculateEquVertex offsets that midpoint to the three corners, CalculateEquCenterTop, Left and
 * Right undo those offsets from a corner, and CalculateEquCenter and CalculateEquPosition step
 * between the midpoint and the centroid. The Sym and Spin methods build the line through two
 * points and pass it, with a distance and an origin, to BonusMADTool.SolveOneQuadraticEquation.
 * They then keep whichever of its two results is nearer to, or farther from, a reference point.
 * The direct offset methods copy y from their input.
 */
using UnityEngine;

public class EquVertex : MonoBehaviour {

    static float sideLength = MADConst.EQUTRIANGLE_SIED_LENGTH_NORMAL;//等边三角形单个边长
    /// <summary>
    /// This is the angle between the altitude and the line from its midpoint to a base corner:
    /// atan((s/2)/(√3s/4)).
    /// </summary>
    static float offAngle2 = Mathf.Atan(Mathf.Sqrt(3f) * 2f / 3f);
    /// <summary>
    /// This is the complement of offAngle2, atan((√3s/4)/(s/2)); the two sum to π/2.
    /// </summary>
    static float offAngle1 = Mathf.Atan(Mathf.Sqrt(3f) / 2f);
    //等边三角形之间的间隙
    private static float deltaEquGap = MADConst.DELTA_EQU_GAP;
    /// <summary>
    /// Spacing used by the Area methods in place of deltaEquGap.
    /// </summary>
    private static float areaEquGap = MADConst.AREA_EQU_GAP;

    //根据主游前一段节点 返回对称三角形支点表 目前使用
    public static Vector3 CalculateEquSpinPoint(Vector3 centerPos, Vector3 otherPos)
    {
        float _slop = float.MaxValue, _const = float.MaxValue;
        // The inradius, √3s/6, plus half of deltaEquGap.
        float equAn = Mathf.Sqrt(3f) / 6f * sideLength + deltaEquGap / 2f;
        // When the two points are within 0.01 in x, the line counts as vertical, and the slope and
        // intercept stay at float.MaxValue for the solver.
        if (Mathf.Abs(centerPos.x - otherPos.x) > 0.01f)
        {
            _slop = BonusMADTool.SolveLineSlope(centerPos, otherPos);
            _const = BonusMADTool.SolveLineConst(centerPos, otherPos);
        }
        Vector3[] results = BonusMADTool.SolveOneQuadraticEquation(_slop, _const, equAn, centerPos);
        // Keeps the result nearer otherPos; on a tie it keeps results[0].
        return Vector3.Distance(results[0], otherPos) > Vector3.Distance(results[1], otherPos) ? results[1] : results[0];
    }

    //获取等边三角形的三个端点
    public static Vector3[] CalculateEquVertex(Vector3 centerPos, Vector3 centerRot)
    {
        // At rotation 0 the corners are (x, z+√3s/4), (x−s/2, z−√3s/4) and (x+s/2, z−√3s/4), with
        // centerPos at the altitude midpoint.
        Vector3[] vertex = new Vector3[3];
        // Converts degrees to radians and negates the angle.
        float _angle = -centerRot.y / 180f * Mathf.PI;
        float offx1 = Mathf.Sin(_angle) * Mathf.Sqrt(3f) / 4f * sideLength;
        float offz1 = Mathf.Cos(_angle) * Mathf.Sqrt(3f) / 4f * sideLength;

        // √7s/4 is the distance from the altitude midpoint to a base corner: √((s/2)²+(√3s/4)²).
        float offx2 = Mathf.Sin(offAngle2 - _angle) * Mathf.Sqrt(7f) / 4f * sideLength;
        float offz2 = Mathf.Cos(offAngle2 - _angle) * Mathf.Sqrt(7f) / 4f * sideLength;

        float offx3 = Mathf.Cos(offAngle1 - _angle) * Mathf.Sqrt(7f) / 4f * sideLength;
        float offz3 = Mathf.Sin(offAngle1 - _angle) * Mathf.Sqrt(7f) / 4f * sideLength;

        vertex[0].x = centerPos.x - offx1;
        vertex[0].z = centerPos.z + offz1;
        vertex[0].y = centerPos.y;

        vertex[1].x = centerPos.x - offx2;
        vertex[1].z = centerPos.z - offz2;
        vertex[1].y = centerPos.y;

        vertex[2].x = centerPos.x + offx3;
        vertex[2].z = centerPos.z - offz3;
        vertex[2].y = centerPos.y;

        return vertex;
    }

    //取得等边三角形中心
    public static Vector3 CalculateEquCenter(Vector3 centerPos, Vector3 centerRot)
    {
        Vector3 equCenter = new Vector3(0, 0, 0);
        float _angle = -centerRot.y / 180f * Mathf.PI;
        // √3s/12 is the midpoint height (√3s/4) minus the centroid height (√3s/6), so this steps
        // from the midpoint away from corner 0 to the centroid.
        float offx = Mathf.Sin(_angle) * Mathf.Sqrt(3f) / 12f * sideLength;
        float offz = Mathf.Cos(_angle) * Mathf.Sqrt(3f) / 12f * sideLength;
        equCenter.x = centerPos.x + offx;
        equCenter.z = centerPos.z - offz;
        equCenter.y = centerPos.y;
        return equCenter;
    }

    //取得等边三角形中心 旋转后的坐标
    public static Vector3 CalculateEquPosition(Vector3 centerPos, Vector3 centerRot)
    {
        Vector3 equCenter = new Vector3(0, 0, 0);
        float _angle = -centerRot.y / 180f * Mathf.PI;
        float offx = Mathf.Sin(_angle) * Mathf.Sqrt(3f) / 12f * sideLength;
        float offz = Mathf.Cos(_angle) * Mathf.Sqrt(3f) / 12f * sideLength;
        // Uses the opposite sign to CalculateEquCenter, so it steps from the centroid back to the
        // altitude midpoint.
        equCenter.x = centerPos.x - offx;
        equCenter.z = centerPos.z + offz;
        equCenter.y = centerPos.y;
        return equCenter;
    }

    //取得等边三角形中心 对称体
    public static Vector3 CalculateEquSymCenter(Vector3 centerPos, Vector3 vertexPos, bool value, float symSideLength)
    {
        float _equAn = 0;
        // When value is true, the distance starts from the circumradius (√3s/3); when false, from
        // the inradius (√3s/6). Both add deltaEquGap and symSideLength.
        if (value)
            _equAn = Mathf.Sqrt(3f) / 3f * sideLength + deltaEquGap + symSideLength;
        else
            _equAn = Mathf.Sqrt(3f) / 6f * sideLength + deltaEquGap + symSideLength;
        float _slop = float.MaxValue, _const = float.MaxValue;
        if (Mathf.Abs(centerPos.x - vertexPos.x) > 0.01f)
        {
            _slop = BonusMADTool.SolveLineSlope(centerPos, vertexPos);
            _const = BonusMADTool.SolveLineConst(centerPos, vertexPos);
        }
        Vector3[] results = BonusMADTool.SolveOneQuadraticEquation(_slop, _const, _equAn, centerPos);
        // When value is true, the result nearer vertexPos is kept; when false, the farther one.
        if (value)
            return Vector3.Distance(results[0], vertexPos) > Vector3.Distance(results[1], vertexPos) ? results[1] : results[0];
        else
            return Vector3.Distance(results[0], vertexPos) > Vector3.Distance(results[1], vertexPos) ? results[0] : results[1];
    }

    //取得等边三角形中心 对称体_区域
    public static Vector3 CalculateEquSymAreaCenter(Vector3 centerPos, Vector3 vertexPos, bool value, float symSideLength)
    {
        float _equAn = 0;
        // Works like CalculateEquSymCenter but is spaced by areaEquGap.
        if (value)
            _equAn = Mathf.Sqrt(3f) / 3f * sideLength + areaEquGap + symSideLength;
        else
            _equAn = Mathf.Sqrt(3f) / 6f * sideLength + areaEquGap + symSideLength;
        float _slop = float.MaxValue, _const = float.MaxValue;
        if (Mathf.Abs(centerPos.x - vertexPos.x) > 0.01f)
        {
            _slop = BonusMADTool.SolveLineSlope(centerPos, vertexPos);
            _const = BonusMADTool.SolveLineConst(centerPos, vertexPos);
        }
        Vector3[] results = BonusMADTool.SolveOneQuadraticEquation(_slop, _const, _equAn, centerPos);
        if (value)
            return Vector3.Distance(results[0], vertexPos) > Vector3.Distance(results[1], vertexPos) ? results[1] : results[0];
        else
            return Vector3.Distance(results[0], vertexPos) > Vector3.Distance(results[1], vertexPos) ? results[0] : results[1];
    }
    
    //生产几何区域碰撞区域的点
    public static Vector3 CalculateEquSymAreaPoint(Vector3 vertexPos, Vector3 midPos)
    {
        // The distance is only areaEquGap, with midPos as the origin on the line through vertexPos
        // and midPos. The result farther from vertexPos is returned.
        float _equAn = areaEquGap;
        float _slop = float.MaxValue, _const = float.MaxValue;
        if (Mathf.Abs(vertexPos.x - midPos.x) > 0.01f)
        {
            _slop = BonusMADTool.SolveLineSlope(vertexPos, midPos);
            _const = BonusMADTool.SolveLineConst(vertexPos, midPos);
        }
      	Vector3[] results = BonusMADTool.SolveOneQuadraticEquation(_slop, _const, _equAn, midPos);
        return Vector3.Distance(results[0], vertexPos) > Vector3.Distance(results[1], vertexPos) ? results[0] : results[1];
    }

    //生产几何区域碰撞区域 旋转后的坐标
    public static Vector3 CalculateEquSymAreaRotatePoint(Vector3 centerPos, Vector3 vertexPos)
    {
        float _equAn = areaEquGap;
        float _slop = float.MaxValue, _const = float.MaxValue;
        if (Mathf.Abs(centerPos.x - vertexPos.x) > 0.01f)
        {
            _slop = BonusMADTool.SolveLineSlope(centerPos, vertexPos);
            _const = BonusMADTool.SolveLineConst(centerPos, vertexPos);
        }
       	// The origin here is vertexPos, and the result farther from centerPos is kept.
       	Vector3[] results = BonusMADTool.SolveOneQuadraticEquation(_slop, _const, _equAn, vertexPos);
        return Vector3.Distance(results[0], centerPos) > Vector3.Distance(results[1], centerPos) ? results[0] : results[1];
    }

    //生产几何区域碰撞区域
    public static Vector3 CalculateEquSymAreaRotateCenter(Vector3 nodePos, Vector3 vertexPos, Vector3 centerRot)
    {
        float _slop = float.MaxValue, _const = float.MaxValue;
        // Half of areaEquGap plus s·√2/2.
        float equAn = areaEquGap / 2f + sideLength * Mathf.Sqrt(2f) / 2f;
        // Skips rotations within 0.01 rad of 60°, −120°, 240° and −300°. At those angles −y−30° is
        // an odd multiple of 90°, so the tangent below would have no finite value and the
        // float.MaxValue values go to the solver instead.
        if (Mathf.Abs((centerRot.y * Mathf.PI / 180 - Mathf.PI / 3)) > 0.01f && Mathf.Abs((centerRot.y * Mathf.PI / 180 + 2 * Mathf.PI / 3)) > 0.01f && Mathf.Abs((centerRot.y * Mathf.PI / 180 - 4 * Mathf.PI / 3)) > 0.01f && Mathf.Abs((centerRot.y * Mathf.PI / 180 + 5 * Mathf.PI / 3)) > 0.01f)
        {
            // The line runs through nodePos at angle −y−30°.
            _slop = Mathf.Tan(-centerRot.y * Mathf.PI / 180 - Mathf.PI / 6);
            _const = nodePos.z - nodePos.x * _slop;
        }
      	Vector3[] results = BonusMADTool.SolveOneQuadraticEquation(_slop, _const, equAn, nodePos);
        return Vector3.Distance(vertexPos, results[0]) > Vector3.Distance(vertexPos, results[1]) ? results[0] : results[1];
    }

    //根据顶点取得等边三角形左中心
    public static Vector3 CalculateEquCenterLeft(Vector3 vertexPos, Vector3 centerRot)
    {
        float _angle = -centerRot.y / 180f * Mathf.PI;
        // Undoes corner 1's offset from CalculateEquVertex, giving the altitude midpoint.
        float offx = Mathf.Sin(offAngle2 - _angle) * Mathf.Sqrt(7f) / 4f * sideLength;
        float offz = Mathf.Cos(offAngle2 - _angle) * Mathf.Sqrt(7f) / 4f * sideLength;
        return new Vector3(vertexPos.x + offx, vertexPos.y, vertexPos.z + offz);
    }

    //根据顶点取得等边三角形上中心
    public static Vector3 CalculateEquCenterTop(Vector3 vertexPos, Vector3 centerRot)
    {
        float _angle = -centerRot.y / 180f * Mathf.PI;
        // Undoes corner 0's offset from CalculateEquVertex, giving the altitude midpoint.
        float offx = Mathf.Sin(_angle) * Mathf.Sqrt(3f) / 4f * sideLength;
        float offz = Mathf.Cos(_angle) * Mathf.Sqrt(3f) / 4f * sideLength;
        return new Vector3(vertexPos.x + offx, vertexPos.y, vertexPos.z - offz);
    }

    //根据顶点取得等边三角形右中心
    public static Vector3 CalculateEquCenterRight(Vector3 vertexPos, Vector3 centerRot)
    {
        float _angle = -centerRot.y / 180f * Mathf.PI; 
        // Undoes corner 2's offset from CalculateEquVertex, giving the altitude midpoint.
        float offx = Mathf.Cos(offAngle1 - _angle) * Mathf.Sqrt(7f) / 4f * sideLength;
        float offz = Mathf.Sin(offAngle1 - _angle) * Mathf.Sqrt(7f) / 4f * sideLength;
        return new Vector3(vertexPos.x - offx, vertexPos.y, vertexPos.z + offz);
    }
}
