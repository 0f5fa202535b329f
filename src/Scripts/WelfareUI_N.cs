/*
 * Grants a one-time sign-in reward: the first fClick shows a tip, adds 3 diamonds and 3 rockets,
 * reports the reward and saves both totals to PlayerPrefs.
 */
using UnityEngine;

public class WelfareUI_N : MonoBehaviour
{

    public static WelfareUI_N instance;

    /// <summary>
    /// In-memory guard for this instance only; it is not stored in PlayerPrefs.
    /// </summary>
    private bool isClick;
    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    public void fClick()
    {
        if (!isClick)
        {
            CheckLevelUI_N.instance.fTipShowTween();
            SceneMsg.instance.vDiamondNum += 3;
            SceneMsg.instance.vRocketNum += 3;
            TalkingData.instance.fOnReward(3, "新手签到!");

            PlayerPrefs.SetInt("DiamondNum", SceneMsg.instance.vDiamondNum);
            PlayerPrefs.SetInt("RocketNum", SceneMsg.instance.vRocketNum);
            isClick = true;
        }

    }
}
