/*
 * Static geometry for triangle tiles on the XZ plane, with Y copied from the input. The static
 * lengths and angles derive from MADConst.TRIANGLE_SIDE_LENGTH_NORMAL and a 67.5-degree angle. The
 * methods use them to place vertices and to shift between centre, anchor and vertex points for a
 * given Y rotation. Through BonusMADTool's line and quadratic helpers, they also pick, from two
 * candidate points, the one nearer a reference point.
 */
using UnityEngine;

public class TriVertex : MonoBehaviour
{

    #region 三角形公式参数

    /// <summary>
    /// Static initializers run in source order, and every derived field below reads this one, so it
    /// must stay first.
    /// </summary>
    private static float bottomSideLength = MADConst.TRIANGLE_SIDE_LENGTH_NORMAL;  //  直角边长度(边长/垂直平分线/底边)

    /// <summary>
    /// With bottomSideLength 2, cos 67.5° ≈ 0.383 gives waistSideLength ≈ 2 / 0.765 ≈ 2.61.
    /// </summary>
    private static float waistSideLength = bottomSideLength / (2f * Mathf.Cos((67.5f * Mathf.PI) / 180f));  //  腰边长(边长/中线/边)

    /// <summary>
    /// tan 67.5° ≈ 2.414, so bottomSideLength 2 gives vertexLength ≈ 2.41. This value also equals
    /// waistSideLength × sin 67.5°.
    /// </summary>
    private static float vertexLength = Mathf.Tan((67.5f * Mathf.PI) / 180f) * bottomSideLength / 2f;  //  三角形垂线长(顶点到直角边/垂直平分线的长度)



    /// <summary>
    /// Both angles are in radians and do not depend on the side length, which cancels: offAngle1 =
    /// atan(0.707) ≈ 35.3° and offAngle2 = atan(1.207) ≈ 50.4°.
    /// </summary>
    private static float offAngle1 = Mathf.Atan((bottomSideLength / waistSideLength) * Mathf.Sin((67.5f * Mathf.PI) / 180f));     //  计算偏移角度

    private static float offAngle2 = Mathf.Atan((waistSideLength * Mathf.Sin((67.5f * Mathf.PI) / 180f)) / bottomSideLength);  //  计算偏移角度





    /// <summary>
    /// Equals half of vertexLength, about 0.604 × bottomSideLength. It is the offset used for
    /// vertex 0 and by CalculateTriangleCenterPosition.
    /// </summary>
    private static float sideLength1 = (waistSideLength * Mathf.Sin((67.5f * Mathf.PI) / 180f)) / 2f;  //  计算边长1

    /// <summary>
    /// cos(offAngle2) ≈ 0.638, so sideLength2 ≈ 0.784 × bottomSideLength.
    /// </summary>
    private static float sideLength2 = bottomSideLength / (2f * Mathf.Cos(offAngle2));  //  计算边长2
    #endregion


    #region 植物间隔
    /// <summary>
    /// deltaTriGap feeds CalculateTriSpinPoint and CalculateTriangleSymCenter, while areaTriGap
    /// feeds only CalculateTriangleSymAreaCenter.
    /// </summary>
    private static float deltaTriGap = MADConst.DELTA_TRI_GAP;

    private static float areaTriGap = MADConst.AREA_TRI_GAP;


    #endregion


    #region 三角形尖角旋转

    public static Vector3 CalculateTriSpinPoint(Vector3 centerPos, Vector3 otherPos)
    {
        // a and b stay float.MaxValue when the two points share x within 0.01, where a slope would
        // divide by almost zero. SolveOneQuadraticEquation then receives those values.
        float a = float.MaxValue;
        float b = float.MaxValue;
        // c, half the bottom side plus half of deltaTriGap, is passed with centerPos to
        // SolveOneQuadraticEquation.
        float c = bottomSideLength / 2f + deltaTriGap / 2f;

        if (Mathf.Abs(centerPos.x - otherPos.x) > 0.01f)
        {
            a = BonusMADTool.SolveLineSlope(centerPos, otherPos);
            b = BonusMADTool.SolveLineConst(centerPos, otherPos);
        }

        Vector3[] rotatePos = BonusMADTool.SolveOneQuadraticEquation(a, b, c, centerPos);

        Debug.Log("CalculateTriSpinPoint->centerPos:" + centerPos + "otherPos:" + otherPos);

        Debug.Log("CalculateTriSpinPoint->rotatePos[0]:" + rotatePos[0] + "rotatePos[1]:" + rotatePos[1]);

        // Keeps whichever candidate is nearer otherPos, and a tie returns rotatePos[0].
        if (Vector3.Distance(rotatePos[0], otherPos) > Vector3.Distance(rotatePos[1], otherPos))
        {

            return rotatePos[1];

        }
        else
        {

            return rotatePos[0];

        }
    }

    #endregion


    #region 计算三角形顶点坐标
    /// <summary>
    /// 计算三角形顶点坐标
    /// </summary>
    /// <param name="centerPos">三角形中心坐标</param>
    /// <param name="centerRot">三角形中心朝向</param>
    /// <returns>三角形顶点坐标</returns>
    public static Vector3[] CalculateTriangleVertex(Vector3 centerPos, Vector3 centerRot)
    {
        //  定义返回的顶点坐标
        Vector3[] vertexPos = new Vector3[3];

        //  角度->弧度
        float angleY = -centerRot.y / 180f * Mathf.PI;

        //  获取偏移值
        float offsetTr = Mathf.Sin(angleY) * sideLength1;
        // At rotation 0, angleY is 0, so vertex 0 lands straight along +Z at (cx, cz +
        // sideLength1).
        float offsetTz = Mathf.Cos(angleY) * sideLength1;

        // Vertices 1 and 2 sit sideLength2 from the centre at offAngle1 and offAngle2, turned by
        // the rotation. At rotation 0, vertex 2 is at about (cx + 0.5 × bottomSideLength, cz −
        // 0.604 × bottomSideLength).
        float offsetX1 = Mathf.Cos((offAngle1 - angleY)) * sideLength2;
        float offsetY1 = Mathf.Sin((offAngle1 - angleY)) * sideLength2;

        float offsetX2 = Mathf.Cos((offAngle2 - angleY)) * sideLength2;
        float offsetY2 = Mathf.Sin((offAngle2 - angleY)) * sideLength2;

        //  点1
        vertexPos[0].x = centerPos.x - offsetTr;
        vertexPos[0].z = centerPos.z + offsetTz;
        // Every vertex keeps the centre's height.
        vertexPos[0].y = centerPos.y;

        //  点2
        vertexPos[1].x = centerPos.x - offsetX1;
        vertexPos[1].z = centerPos.z - offsetY1;
        vertexPos[1].y = centerPos.y;

        //  点3
        vertexPos[2].x = centerPos.x + offsetX2;
        vertexPos[2].z = centerPos.z - offsetY2;
        vertexPos[2].y = centerPos.y;

        return vertexPos;  //  返回计算后的坐标
    }
    #endregion



    #region 计算三角形 中心坐标（支持动态-茶壶模型用）
    /// <summary>
    /// 计算三角形 中心坐标
    /// </summary>
    /// <param name="centerPos">中心坐标</param>
    /// <param name="centerRot">中心朝向</param>
    /// <returns>三角形 中心坐标</returns>
    public static Vector3 CalculateTriangelCenter(Vector3 centerPos, Vector3 centerRot)
    {
        //  计算偏移后的获取新坐标
        Vector3 pos = new Vector3(0, 0, 0);

        //  朝向角度(度)->Y轴朝向的弧度角度
        float angleY = (-centerRot.y / 180) * Mathf.PI;

        //  计算偏移值    
        float offsetPosX = Mathf.Sin(angleY) * (((Mathf.Sqrt(2) / 2f) * bottomSideLength) - sideLength1);
        // The shift length is (√2/2) × bottomSideLength − sideLength1 ≈ 0.104 × bottomSideLength,
        // so at rotation 0 the result is (cx, cz − 0.104 × bottomSideLength).
        float offsetPosZ = Mathf.Cos(angleY) * (((Mathf.Sqrt(2) / 2f) * bottomSideLength) - sideLength1);

        //  获取新坐标
        pos.x = centerPos.x + offsetPosX;
        pos.y = centerPos.y;  //  Y无偏移
        pos.z = centerPos.z - offsetPosZ;

        return pos;  //  返回偏移后的新坐标
    }
    #endregion



    #region 计算三角形 定位坐标（支持动态-茶壶模型用）
    /// <summary>
    /// 计算三角形 定位坐标
    /// </summary>
    /// <param name="centerPos">中心坐标</param>
    /// <param name="centerRot">中心朝向</param>
    /// <returns>三角形 定位坐标</returns>
    public static Vector3 CalculateTrianglePosition(Vector3 centerPos, Vector3 centerRot)
    {
        //  计算偏移后的获取新坐标
        Vector3 pos = new Vector3(0, 0, 0);

        //  朝向角度(度)->Y轴朝向的弧度角度
        float angleY = (-centerRot.y / 180) * Mathf.PI;

        //  计算偏移值    
        float offsetPosX = Mathf.Sin(angleY) * (((Mathf.Sqrt(2) / 2f) * bottomSideLength) - sideLength1);
        // Applies the same shift as CalculateTriangelCenter with the signs reversed, so for one
        // rotation the two methods undo each other.
        float offsetPosZ = Mathf.Cos(angleY) * (((Mathf.Sqrt(2) / 2f) * bottomSideLength) - sideLength1);

        //  获取新坐标
        pos.x = centerPos.x - offsetPosX;
        pos.y = centerPos.y;  //  Y无偏移
        pos.z = centerPos.z + offsetPosZ;

        return pos;  //  返回偏移后的新坐标
    }
    #endregion
    #region 计算三角形中心坐标(支持动态-茶壶模型用)
    /// <summary>
    /// 计算三角形中心坐标
    /// </summary>
    /// <param name="vertexPos">顶点坐标</param>
    /// <param name="centerRot">中心朝向</param>
    /// <returns>三角形中心坐标</returns>
    public static Vector3 CalculateTriangleCenterPosition(Vector3 vertexPos, Vector3 centerRot)
    {
        Vector3 centerPos;
        centerPos = new Vector3();
        //  朝向角度(度)->Y轴朝向的弧度角度
        float angleY = (-centerRot.y / 180) * Mathf.PI;

        //  计算偏移值    
        float offsetPosX = Mathf.Sin(angleY) * sideLength1;
        // Moves a vertex by sideLength1 opposite to the vertex-0 offset in
        // CalculateTriangleVertex. Passing that vertex 0 with the same rotation returns the
        // original centre.
        float offsetPosZ = Mathf.Cos(angleY) * sideLength1;

        //  获取新坐标
        centerPos.x = vertexPos.x + offsetPosX;
        centerPos.y = vertexPos.y;  //  Y无偏移
        centerPos.z = vertexPos.z - offsetPosZ;

        return centerPos;  //  返回偏移后的新坐标
    }


    #endregion
    #region
    /// <summary>
    /// 计算三角形未确定位置的中心坐标
    /// </summary>
    /// <param name="centerPos">未确定位置的中心坐标</param>
    /// <param name="vertexPos">已确定位置的顶点坐标</param>
    /// <param name="symSideLength">对称边长</param>
    /// <returns></returns>
    public static Vector3 CalculateTriangleSymCenter(Vector3 centerPos, Vector3 vertexPos, float symSideLength)
    {
        // Both stay float.MaxValue when the points share x within 0.01. Otherwise they describe
        // the line through centerPos and vertexPos.
        float lineSlope = float.MaxValue;   //  两点连线斜率
        float lineConst = float.MaxValue;   //  两点连线和坐标轴产生的焦点(x = 0时的坐标)

        //   计算圆间距及三角形偏移间距
        float oneAndTwoDis = deltaTriGap + symSideLength + vertexLength;

        // oneAndTwoDis adds deltaTriGap, symSideLength and vertexLength. With a gap of 0.1,
        // symSideLength 1 and bottomSideLength 2, it is about 0.1 + 1 + 2.414 = 3.51.
        if (Mathf.Abs(centerPos.x - vertexPos.x) > 0.01f)
        {
            //  计算两点连线斜率
            lineSlope = BonusMADTool.SolveLineSlope(centerPos, vertexPos);

            //  计算两点连线和坐标轴产生的交点(x = 0时的坐标)
            lineConst = BonusMADTool.SolveLineConst(centerPos, vertexPos);

        }

        //  计算一元二次方程根
        Vector3[] twoAndFourPos = BonusMADTool.SolveOneQuadraticEquation(lineSlope, lineConst, oneAndTwoDis, vertexPos);

        // Of the two candidates, the one nearer centerPos wins, and ties return the first.
        if (Vector3.Distance(centerPos, twoAndFourPos[0]) > Vector3.Distance(centerPos, twoAndFourPos[1]))
        {
            return twoAndFourPos[1];
        }
        else
        {
            return twoAndFourPos[0];
        }
    }
    /// <summary>
    /// 计算三角形未确定位置的中心坐标(区域范围)
    /// </summary>
    /// <param name="centerPos">未确定位置的中心坐标</param>
    /// <param name="vertexPos">已确定位置的顶点坐标</param>
    /// <param name="symSideLength">对称边长</param>
    /// <returns></returns>
    public static Vector3 CalculateTriangleSymAreaCenter(Vector3 centerPos, Vector3 vertexPos, float symSideLength)
    {
        float lineSlope = float.MaxValue;   //  两点连线斜率
        float lineConst = float.MaxValue;   //  两点连线和坐标轴产生的焦点(x = 0时的坐标)

        //   计算圆间距及三角形偏移间距
        float oneAndTwoDis = areaTriGap + symSideLength + vertexLength;

        // Same as CalculateTriangleSymCenter, except the spacing uses areaTriGap instead of
        // deltaTriGap.
        if (Mathf.Abs(centerPos.x - vertexPos.x) > 0.01f)
        {
            //  计算两点连线斜率
            lineSlope = BonusMADTool.SolveLineSlope(centerPos, vertexPos);

            //  计算两点连线和坐标轴产生的交点(x = 0时的坐标)
            lineConst = BonusMADTool.SolveLineConst(centerPos, vertexPos);

        }

        //  计算一元二次方程根
        Vector3[] twoAndFourPos = BonusMADTool.SolveOneQuadraticEquation(lineSlope, lineConst, oneAndTwoDis, vertexPos);

        if (Vector3.Distance(centerPos, twoAndFourPos[0]) > Vector3.Distance(centerPos, twoAndFourPos[1]))
        {
            return twoAndFourPos[1];
        }
        else
        {
            return twoAndFourPos[0];
        }
    }
    #endregion


}
