/*
 * Turns a map piece around point and axis until totalAxisAngle reaches target degrees, at
 * rotateSpeed per second in target's sign. A caller starts a turn by setting point, axis and
 * target, then rotateFlag; subclass Update calls step it. When a turn ends, the flag and total
 * reset and BonusMADTool's ANIMATION_PLAY_NUMBER drops by one. If that count reaches zero,
 * BonusControl.fCompleted runs, and in PlayMode.Play BonusLoadControl plays the next move.
 */
using UnityEngine;

public class BonusShowPrefab : MonoBehaviour
{
    internal bool rotateFlag = false;
    /// <summary>
    /// 260 degrees per second.
    /// </summary>
    internal float rotateSpeed = 130.0f * 2;
    internal float target = 0;
    internal RotateAxis rotateAxis;
    public float axisAngle;
    public float totalAxisAngle = 0;
    internal Vector3 point = new Vector3(0f, 0f, 0f);
    internal Vector3 axis = new Vector3(0f, 0f, 0f);
    public bool isPlay = false;

    protected virtual void RotateAroundFun()
    {
        // With a BonusControl present, turning runs only while isPlay, vGamePauseBoo and
        // vMianGameStartBoo are all true; with none, it always runs.
        if (BonusControl.instance != null)
        {
            if (!isPlay)
            {
                return;
            }
            if (!BonusControl.instance.vGamePauseBoo)
            {
                return;
            }
            if (!BonusControl.instance.vMianGameStartBoo)
            {
                return;
            }
        }
        // Refreshes axisAngle from the local Euler angle of the chosen axis every frame; the
        // rotation below does not read it.
        ChooseAxisAngle();
        if (target > 0)
        {
            // For a positive target, each frame adds rotateSpeed*deltaTime; at 30 fps that is
            // about 8.67 degrees.
            if (rotateFlag && totalAxisAngle < target)
            {
                totalAxisAngle += rotateSpeed * Time.deltaTime;
                if (totalAxisAngle < target)
                {
                    transform.RotateAround(point, axis, rotateSpeed * Time.deltaTime);
                }
                else
                {
                    // totalAxisAngle already includes this frame's step, so the angle applied is
                    // target minus the previous total; a 90 degree target ends exactly 90 degrees
                    // from the start.
                    transform.RotateAround(point, axis, target - totalAxisAngle + rotateSpeed * Time.deltaTime);
                }
            }
            else
            {
                // The finish runs one frame after the target is reached, and only once because
                // rotateFlag is cleared.
                if (rotateFlag && totalAxisAngle >= target)
                {
                    rotateFlag = false;
                    totalAxisAngle = 0;
                    BonusMADTool.Instance.ANIMATION_PLAY_NUMBER--;
                    if (BonusMADTool.Instance.ANIMATION_PLAY_NUMBER == 0 && BonusControl.instance != null)
                    {
                        BonusControl.instance.fCompleted();
                    }
                    #region 播放
                    if (BonusMADTool.Instance.PLAY_MODE == PlayMode.Play)
                    {
                        BonusLoadControl.instance.PlayNextFun();
                    }
                    #endregion
                }
            }
        }
        else
        {
            // A negative target mirrors this with the total counting down. A target of 0 skips
            // turning and finishes on the first active frame.
            if (rotateFlag && Mathf.Abs(totalAxisAngle) < Mathf.Abs(target))
            {
                totalAxisAngle -= rotateSpeed * Time.deltaTime;
                if (Mathf.Abs(totalAxisAngle) < Mathf.Abs(target))
                {
                    transform.RotateAround(point, axis, -rotateSpeed * Time.deltaTime);
                }
                else
                {
                    // Applies target minus the previous total, a negative remainder, so the piece
                    // stops exactly at target.
                    transform.RotateAround(point, axis, target - totalAxisAngle - rotateSpeed * Time.deltaTime);
                }
            }
            else
            {
                if (rotateFlag && totalAxisAngle <= target)
                {
                    rotateFlag = false;
                    totalAxisAngle = 0;
                    BonusMADTool.Instance.ANIMATION_PLAY_NUMBER--;
                    if (BonusMADTool.Instance.ANIMATION_PLAY_NUMBER == 0 && BonusControl.instance != null)
                    {
                        BonusControl.instance.fCompleted();
                    }
                    #region 播放
                    if (BonusMADTool.Instance.PLAY_MODE == PlayMode.Play)
                    {
                        BonusLoadControl.instance.PlayNextFun();
                    }
                    #endregion
                }
            }
        }
    }

    protected void ChooseAxisAngle()
    {
        switch (rotateAxis)
        {
            case RotateAxis.RotateX:
                axisAngle = transform.localRotation.eulerAngles.x;
                break;
            case RotateAxis.RotateY:
                axisAngle = transform.localRotation.eulerAngles.y;
                break;
            case RotateAxis.RotateZ:
                axisAngle = transform.localRotation.eulerAngles.z;
                break;
            // Any other axis value reads the y angle.
            default:
                axisAngle = transform.localRotation.eulerAngles.y;
                break;
        }
    }
}
