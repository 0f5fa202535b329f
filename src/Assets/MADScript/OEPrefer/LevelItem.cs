/*
 * Sets up one level button: two digit sprites for its number, then either the level's texture when
 * it is open, or a lock marker with a chapter-specific vortex effect. Vortex effects are created
 * once per chapter, from SceneMsg.instance.vChapterInt, and cached in vVortexTypeArr. Calling
 * finit again for another chapter hides the old vortices and reuses any made earlier.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelItem : MonoBehaviour
{
    public int index;
    public GameObject vChildPoint;
    public UITexture model;
    public UISprite rhombus;
    public UIButton btn;
    public UISprite num_lift;
    public UISprite num_right;
    public UISprite sp_x;
    public UISprite sp_e;
    public GameObject vVortexPoint;
    public bool vOpenLevelBoo = false;
    public bool vContentLevel = false;

    private List<VortexType> vVortexTypeArr = new List<VortexType>();

    public void finit()
    {
        // An index of 7 gives "b_0" and "b_7", and 12 gives "b_1" and "b_2". From 100 up, only the
        // first two digits show.
        if (index < 10)
        {
            num_lift.spriteName = "b_" + 0;
            num_right.spriteName = "b_" + index;
        }
        else
        {
            num_lift.spriteName = "b_" + index.ToString().Substring(0, 1);
            num_right.spriteName = "b_" + index.ToString().Substring(1, 1);
        }
        if (vOpenLevelBoo)
        {
            model.gameObject.SetActive(true);
            sp_x.gameObject.SetActive(false);
            sp_e.gameObject.SetActive(false);
            rhombus.gameObject.SetActive(false);
            vVortexPoint.SetActive(false);
            // The path joins the chapter and the index; for example, chapter 2, level 5 loads
            // "Prefabs/level/2-5".
            model.mainTexture = Resources.Load("Prefabs/level/" + SceneMsg.instance.vChapterInt + "-" + index) as Texture;
        }
        else
        {
            model.gameObject.SetActive(false);
            rhombus.gameObject.SetActive(true);
            bool _boo = false;
            vVortexPoint.SetActive(true);
            // Shows the vortex for the current chapter and hides every other one.
            for (int i = 0; i < vVortexTypeArr.Count; i++) {
                VortexType _type = vVortexTypeArr[i];
                if (_type.vChapterIndex == SceneMsg.instance.vChapterInt)
                {
                    _type.vVortex.SetActive(true);
                    _boo = true;
                }
                else
                { 
                    _type.vVortex.SetActive(false);
                }
            }
            // On the first visit to this chapter, instantiates its vortex under vVortexPoint and
            // caches it.
            if (!_boo)
            {
                GameObject _vortex = GameObject.Instantiate<GameObject>(Resources.Load("Prefabs/UI/VectorEffect/chapter_" + SceneMsg.instance.vChapterInt) as GameObject);
                _vortex.transform.parent = vVortexPoint.transform;
                _vortex.transform.localPosition = Vector3.zero;
                VortexType _type = new VortexType();
                _type.vVortex = _vortex;
                _type.vChapterIndex = SceneMsg.instance.vChapterInt;
                vVortexTypeArr.Add(_type);
            }

            // vContentLevel picks which of the two markers shows.
            if (vContentLevel)
            {
                sp_x.gameObject.SetActive(true);
                sp_e.gameObject.SetActive(false);
            }
            else
            {
                sp_e.gameObject.SetActive(true);
                sp_x.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Pairs a spawned vortex with the chapter it was made for.
    /// </summary>
    public class VortexType
    {
        public GameObject vVortex;
        public int vChapterIndex;
    }
}
