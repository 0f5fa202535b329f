/*
 * Backs one paper-flower slot in the UI, holding its count and showing it as a sprite. Pressing
 * and dragging hand the slot to BonusPlayerControl, and the player list is refreshed when the
 * count runs out.
 */
using UnityEngine;

public class PeperUiItem : MonoBehaviour {

    public int m_oldIndex;
    public int m_index;
    public int m_peperNumber;       //纸花数量
    public int m_peperConstNumber;       //纸花数量
    public UISprite m_peperNum;
    
    public Vector3 m_thisPoint;

    public Animator m_ani;

    /// <summary>
    /// True spends one flower and false returns one; either way the sprite updates before the zero
    /// check.
    /// </summary>
    public void fUpdatePeperNumber(bool boo)
    {
        if (boo)
        {
            m_peperNumber--;
            fSetPeperNum();
        }
        else
        {
            m_peperNumber++;
            fSetPeperNum();
        }

        if (m_peperNumber <= 0)
        {
            m_peperNumber = 0;
            BonusPlayerControl.instance.frefreshPeperUIList();
        }

    }

    void OnDrag(Vector2 delta)
    {
        BonusPlayerControl.instance.fcurrentMove();
    }

    /// <summary>
    /// Camera handling is off while the slot is held and is restored on release.
    /// </summary>
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            BonusCameraControll.instence.vHandleBoo = false;
            BonusPlayerControl.instance.fAddCurrentPeper(this);
        }
        else
        {
            BonusCameraControll.instence.vHandleBoo = true;
            BonusPlayerControl.instance.foverResetCurrent();
        }
    }

    public void fSetPeperNum()
    {
        m_peperNum.spriteName = "b_" + m_peperNumber;
    }
}
