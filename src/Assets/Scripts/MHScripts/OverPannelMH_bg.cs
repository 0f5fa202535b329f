/*
 * Sets the over panel's UITexture to a background picked from vBgTextureMHList by the current
 * chapter, and keeps the first instance as Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverPannelMH_bg : MonoBehaviour {
	public static OverPannelMH_bg Instance;
    public List<Texture> vBgTextureMHList;
    void Awake()
    {
		if(Instance == null){
			Instance = this;
		}
    }

    public void fSetMH_BG()
    {
        int _chapter = SceneMsg.instance.vChapterInt;
        // Chapters 0 and 1 both use the first texture, and chapter n above 0 uses entry n-1.
        if (_chapter > 0)
            _chapter--;
        GetComponent<UITexture>().mainTexture = vBgTextureMHList[_chapter];
    }
}
