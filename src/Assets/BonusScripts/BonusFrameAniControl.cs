/*
 * A singleton that, from Update, sets the mainTexture of each registered target's MeshRenderer
 * through one shared frame list at 12 fps. fStarFrameAni chooses that list from the shape of the
 * target's parent name and adds the target. OnInit stops playback and clears the targets. Frames 0
 * to 5 play once, then frames 6 to the end loop, so the list chosen last applies to every target.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusFrameAniControl : MonoBehaviour
{
    public static BonusFrameAniControl instance;
    public List<Texture> vMapList;
    public List<Texture> vTirOct;
    private float time = 0, fps = 12;
    private int currentIndex = 0;
    private bool isPlaying;
    private List<GameObject> targetList = new List<GameObject>();
    private List<Texture> vPlayTexture;
    private MapShape shape;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A second instance destroys only this component, leaving its GameObject alone.
            Destroy(this);
        }
    }

    private void Update()
    {
        if (isPlaying)
        {
            FrameAnimation();
        }
    }

    public void OnInit()
    {
        isPlay = false;
        currentIndex = 0;
        targetList.Clear();
    }

    /// <summary>
    ///	三角、八边形、地图动画播放器
    /// </summary>
    private void FrameAnimation()
    {
        // Advances one frame each 1/12 s. The list needs more than six textures, because index 6
        // is read as soon as the intro ends.
        if (currentIndex < 6)
        {
            time += Time.deltaTime;
            for (int i = 0; i < targetList.Count; i++)
            {
                targetList[i].GetComponent<MeshRenderer>().material.mainTexture = vPlayTexture[currentIndex];
            }
            if (time >= (1.0f / fps))
            {
                currentIndex++;
                time = 0;
            }
        }
        else
        {
            time += Time.deltaTime;
            for (int i = 0; i < targetList.Count; i++)
            {
                targetList[i].GetComponent<MeshRenderer>().material.mainTexture = vPlayTexture[currentIndex];
            }
            if (time >= (1.0f / fps))
            {
                currentIndex++;
                time = 0;
                // Loops back to 6 rather than 0; with 10 textures the order is 6,7,8,9,6, and so
                // on.
                if (currentIndex >= vPlayTexture.Count)
                {
                    currentIndex = 6;
                }
            }
        }
    }

    public void fStarFrameAni(GameObject target)
    {
        shape = BonusMADTool.Instance.ChangeStringToMapShape(target.transform.parent.name);
        // Octagon and Triangle parents use vTirOct; every other shape, None included, uses
        // vMapList.
        if (shape != MapShape.Octagon && shape != MapShape.Triangle)
            // 播放中间块儿动画
            vPlayTexture = vMapList;
        else
            // 播放底部特效
            vPlayTexture = vTirOct;
        targetList.Add(target);
        // If playback is already running, the new target joins at the current frame.
        if (!isPlay)
        {
            currentIndex = 0;
            isPlay = true;
        }
    }

    public void fRemoveAtTargetList()
    {
        // Removes only the most recently added target.
        if (targetList.Count > 0)
        {
            targetList.RemoveAt(targetList.Count - 1);
        }
    }

    public bool isPlay
    {
        get { return isPlaying; }
        set { isPlaying = value; }
    }
}
