using UnityEngine;

public class BonusShowMapNamePrefabs : MonoBehaviour
{
    /// <summary>
    /// 显示横幅
    /// </summary>
    /// <param name="iName">I name.</param>
    public void ShowMapName(string iName)
    {
        // Needs a direct child named Label with a UILabel; if none exists, this throws.
        transform.FindChild("Label").GetComponent<UILabel>().text = iName;
    }
}
