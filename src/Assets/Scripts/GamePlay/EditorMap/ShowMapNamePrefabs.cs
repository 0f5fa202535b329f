/*
 * Shows a given map name in the text of the child Label's UILabel.
 */
using UnityEngine;

public class ShowMapNamePrefabs : MonoBehaviour {
	/// <summary>
	/// 显示编辑地图名字用
	/// </summary>
	public void ShowMapName(string iName)
	{
		// Throws if the Label child or its UILabel is missing.
		gameObject.transform.FindChild ("Label").GetComponent<UILabel> ().text = iName;
	}
}
