using UnityEngine;

/// <summary>
/// 关卡界面的闯关星星
/// </summary>
public class UICrossing : MonoBehaviour {

	public UILabel vStarNumLbl;
}
