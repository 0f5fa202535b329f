/*
 * Clicking the tip clears the level checker's help flag and removes the tip.
 */
using UnityEngine;

public class LevelTip_N : MonoBehaviour
{
	public GameObject vClickObj;
	
	private bool isClick;
	
	void Start ()
	{
		UIEventListener.Get(vClickObj).onClick	+= fClickObj;
	}
	
    /// <summary>
    /// 点击收起
    /// </summary>
    /// <param name="go"></param>
	private void fClickObj(GameObject go)
	{
		CheckLevelUI_N.instance.isHelp 				= false;
		
		// Destroy takes effect at frame end, so the next line still hides the tip at once.
		Destroy(gameObject);
		
		gameObject.SetActive(false);
	}
}
