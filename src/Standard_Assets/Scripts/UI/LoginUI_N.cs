using UnityEngine;

/// <summary>
/// 登陆界面
/// </summary>
public class LoginUI_N : MonoBehaviour
{
	/// <summary>
	/// 进入场景选择场景
	/// </summary>
	public void fJoinChooseScene()
	{
		Application.LoadLevel("ModeSelection");
    }
}
