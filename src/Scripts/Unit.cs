/*
 * Stateless helpers reached through a lazily created singleton. They cover data conversion and
 * sorting, sibling lookup and center points for scene objects, NGUI text markup and a UI hit test.
 * Others compute level scoring values from the SceneMsg and JalrinoGameController singletons or
 * parse a tab-separated norm table.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Unit
{
    private static Unit Instance;
    public static Unit instance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new Unit();
            }
            return Instance;
        }
    }

    /// <summary>
    /// Arraylist 转list 
    /// </summary>
    /// <param name="array"></param>
    /// <returns></returns>
    public int[] fArrayToList(ArrayList array)
    {
        // Each element goes through ToString and int.Parse, so a non-numeric element throws
        // FormatException and a null element throws NullReferenceException. An empty ArrayList
        // gives an empty array.
        int[] ts = new int[array.Count];
        for (int i = 0; i < array.Count; i++)
        {
            ts[i] = int.Parse(array[i].ToString());
        }
        return ts;
    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="list"></param>
    public void BubbleSort(int[] list)
    {
        // Sorts ascending in place by comparing position i with every later position and swapping
        // whenever the earlier value is larger. For example, [3,1,2] becomes [1,3,2] after i=0 and
        // [1,2,3] after i=1.
        for (int i = 0; i < list.Length; i++)//需排序的数的个数
        {
            for (int j = i; j < list.Length; j++)//后面的数依次与前面的数比较，必要时交换
            {
                if (list[i] > list[j])
                {
                    int temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                }
            }
        }
    }
    /// <summary>
    /// 获取相同名称的所有对象集合
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public List<Transform> fGetSameAllTrans(Transform target)
    {
        List<Transform> mList = new List<Transform>();
        // GetComponentsInChildren returns the parent and all its active descendants, so the filter
        // keeps only direct children with the target's name, the target included. A target with no
        // parent throws.
        Transform[] tallTargets = target.parent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < tallTargets.Length; i++)
        {
            if (tallTargets[i].parent == target.parent && tallTargets[i].name == target.name)
            {
                mList.Add(tallTargets[i]);
            }
        }
        return mList;
    }

    public List<GameObject> fGetSameAllTrans(GameObject target)
    {
        List<GameObject> mList = new List<GameObject>();
        Transform[] tallTargets = target.transform.parent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < tallTargets.Length; i++)
        {
            if (tallTargets[i].parent == target.transform.parent && tallTargets[i].name == target.name)
            {
                mList.Add(tallTargets[i].gameObject);
            }
        }
        return mList;
    }
    /// <summary>
    /// 获取集合中中点的位置
    /// </summary>
    /// <param name="allGos"></param>
    /// <returns></returns>
    public Vector3 fGetCenterPoint(List<GameObject> allGos)
    {
        // A plain average of world positions; an empty list divides zero by zero and yields NaN
        // components.
        Vector3 v = Vector3.zero;
        for (int i = 0, maxI = allGos.Count; i < maxI; i++)
        {
            v += allGos[i].transform.position;
        }
        return v / allGos.Count;
    }

    public Vector3 fGetCenterPoint(List<Transform> allGos)
    {
        Vector3 v = Vector3.zero;
        for (int i = 0, maxI = allGos.Count; i < maxI; i++)
        {
            v += allGos[i].transform.position;
        }
        return v / allGos.Count;
    }
    /// <summary>
    /// 获取对象的顶点集合
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    public List<Vector3> fGetObjectVertex(GameObject go)
    {
        List<Vector3> mList = new List<Vector3>();
        // Each vertex is converted from local to world space with the object's transform, and each
        // one is also logged.
        Vector3[] vertices = go.GetComponent<MeshFilter>().mesh.vertices;
        for (int i = 0; i < vertices.Length; i++)
        {
            Debug.Log(go.transform.TransformPoint(vertices[i]));
            mList.Add(go.transform.TransformPoint(vertices[i]));
        }
        return mList;
    }

    /// <summary>
    /// 获取对象的中点位置
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    public Vector3 fGetObjectPoint(GameObject go)
    {
        Vector3 v = Vector3.zero;
        // Averages the Module mesh's vertices after mapping them to world space with go's own
        // transform. Vertices repeated in the array count more than once, and a mesh with no
        // vertices yields NaN.
        Vector3[] vertices = go.GetComponent<BasicShowModule>().Module.GetComponent<MeshFilter>().mesh.vertices;
        for (int i = 0; i < vertices.Length; i++)
        {

            v += go.transform.TransformPoint(vertices[i]);
        }
        return v / vertices.Length;
    }
    /// <summary>
    /// 关卡模块的
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    public Vector3 fGetObjectPoint_B(GameObject go)
    {
        Vector3 v = Vector3.zero;
        Vector3[] vertices = go.GetComponent<BonusBasicShowModule>().Module.GetComponent<MeshFilter>().mesh.vertices;
        for (int i = 0; i < vertices.Length; i++)
        {
            v += go.transform.TransformPoint(vertices[i]);
        }
        return v / vertices.Length;
    }


    /// <summary>
    /// 文本设置加粗
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public string fTextBold(int text)
    {
        // Wraps the value in NGUI [b] and [-] tags.
        return "[b]" + text + "[-]";
    }
    public string fTextBold(string text)
    {
        return "[b]" + text + "[-]";
    }

    /// <summary>
    /// Returns true only when the first physics hit under the screen point lies on layer 5, Unity's
    /// built-in UI layer. No current UI camera, or no hit, gives false.
    /// </summary>
    public bool fClickUI(Vector2 pos)
    {
        if (UICamera.currentCamera == null)
        {
            return false;
        }
        Ray ray = UICamera.currentCamera.ScreenPointToRay(pos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.gameObject.layer == 5)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns 1 to 3: one base point, one more when useNum is exactly 3, and one more when time is
    /// within norm.limiTime. For example, useNum 3, time 40 and limiTime 60 give 3.
    /// </summary>
    public float fGetFillAmount(int useNum, int time)
    {
        float value = 1;
        if (useNum == 3)
        {
            value += 1;
        }
        if (time <= JalrinoGameController.instance.norm.limiTime)
        {
            value += 1;
        }
        return value;
    }

    public int fGetDictCount()
    {
        int score = 0;
        // Counts the entries across all vSceneList lists whose vScore is non-zero.
        foreach (int key in SceneMsg.instance.vSceneList.Keys)
        {
            for (int i = 0, maxI = SceneMsg.instance.vSceneList[key].Count; i < maxI; i++)
            {
                if (SceneMsg.instance.vSceneList[key][i].vScore != 0)
                {
                    score++;
                }

            }
        }
        Debug.Log(score);
        return score;
    }

    public Dictionary<string, NormEntity> fReadNorm(TextAsset txt)
    {
        Dictionary<string, NormEntity> mAllNorm = new Dictionary<string, NormEntity>();
        StringReader tSR = new StringReader(txt.text);
        // Skips the header line. Every following line needs at least four tab-separated columns
        // (key, average, poor and limiTime), the last three as integers. A short or blank line
        // throws IndexOutOfRangeException, and a repeated key throws ArgumentException from
        // Dictionary.Add.
        tSR.ReadLine();
        string line;
        while ((line = tSR.ReadLine()) != null)
        {
            NormEntity e = new NormEntity();
            string[] args = line.Split('\t');
            e.key = args[0];
            e.average = int.Parse(args[1]); //平均步数

            e.poor = int.Parse(args[2]);    //少一步
            e.limiTime = int.Parse(args[3]);    //限制时间(单位:分钟)


            mAllNorm.Add(e.key, e);
        }
        return mAllNorm;
    }
}
