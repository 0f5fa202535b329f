/*
 * Start-of-level prompt: clicking its button hides the prompt and hands control to the game
 * controller's coroutine.
 */
using UnityEngine;

/// <summary>
/// 游戏开始提醒
/// </summary>
public class GameTip_N : MonoBehaviour
{
	public GameObject vBtnBg;				//点击消失的按钮
	
	void Start ()
	{
		UIEventListener.Get(vBtnBg).onClick			+=fClickBtn;
	}
	
	/// <summary>
	/// 点击按钮关卡开始
	/// </summary>
	public void fClickBtn(GameObject go)
	{
		gameObject.SetActive(false);
		
		JalrinoGameController.instance.fCoroutine();
	}
}
