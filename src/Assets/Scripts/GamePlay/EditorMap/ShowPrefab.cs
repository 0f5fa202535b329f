/*
 * Turns the object about point and axis, step by step, until the angle summed in totalAxisAngle
 * reaches target, then clears rotateFlag and decrements MADTool's shared ANIMATION_PLAY_NUMBER. At
 * 1 or 0 it calls the game controller or a map control, then asks MapControl for the next play or
 * replay step. Callers set point, axis, target and rotateFlag before a subclass Update calls
 * RotateAroundFun; a negative target turns the other way.
 */
using UnityEngine;

public class ShowPrefab : MonoBehaviour
{
	/// <summary>
	/// 绕x轴旋转命令
	/// </summary>
	internal bool rotateFlag;
	/// <summary>
	/// 旋转速度
	/// </summary>
	internal float rotateSpeed = 450;
	/// <summary>
	/// 旋转点
	/// </summary>
	internal Vector3 point = new Vector3 (0, 0, 0);
	/// <summary>
	/// 旋转轴
	/// </summary>
	internal Vector3 axis = new Vector3 (0, 0, 0);
	/// <summary>
	/// 目标角度
	/// </summary>
	internal float target;
	/// <summary>
	/// 绕哪一个轴旋转
	/// </summary>
	internal RotateAxis rotateAxis;
	/// <summary>
	/// 轴对应的角度
	/// </summary>
	private float axisAngle;
	/// <summary>
	/// 总的轴的角度
	/// </summary>
	private float totalAxisAngle;
	/// <summary>
	/// 是不是play
	/// </summary>
	public bool isPlay = false;
	/// <summary>
	/// 绕指定轴转
	/// </summary>
	protected virtual void RotateAroundFun ()
	{
			// Without a controller instance this guard is skipped, so isPlay only matters when a
			// controller exists.
			if (JalrinoGameController.instance != null && isPlay == false)
				return;
		if (JalrinoGameController.instance != null && JalrinoGameController.instance.vPause == true)
			return;
		ChooseAxisAngle ();
		// A target of 0 takes the else branch and finishes on the first flagged frame, since 0 <=
		// 0.
		if (target > 0) {
			if (rotateFlag && totalAxisAngle < target) {
				totalAxisAngle += rotateSpeed * Time.deltaTime;
				if (totalAxisAngle < target) {
					transform.RotateAround (point, axis, rotateSpeed * Time.deltaTime);
				} else {
					// Clamps the last step: target 90, total 80, speed 450, dt 0.05 gives total
					// 102.5 and a turn of 90-102.5+22.5 = 10.
					transform.RotateAround (point, axis, target - totalAxisAngle + rotateSpeed * Time.deltaTime);
				}
			} else if (rotateFlag && totalAxisAngle >= target) {
				// Completion runs the frame after the target is reached; totalAxisAngle is reset
				// for the next command.
				rotateFlag = false;
				totalAxisAngle = 0;
				MADTool.Instance.ANIMATION_PLAY_NUMBER --;
				if (MADTool.Instance.ANIMATION_PLAY_NUMBER == 1) {
					if (JalrinoGameController.instance != null && MADTool.Instance.TYPE == 1) {
						JalrinoGameController.instance.fCameraCloser ();
					}
				} else if (MADTool.Instance.ANIMATION_PLAY_NUMBER == 0) {
					if (JalrinoGameController.instance != null) {
						if (MADTool.Instance.TYPE == 1) {
							JalrinoGameController.instance.fCompleted ();
						} else {
							SceneMapControl.instance.fPlayR();
							// Returning here skips the PlayNextFun or ReplayNextFun call below.
							return;
						}
					}
				}
				if (MADTool.Instance.PLAY_MODE == PlayMode.Play)
					MapControl.instance.PlayNextFun();
				else if (MADTool.Instance.PLAY_MODE == PlayMode.Replay) {
					MapControl.instance.ReplayNextFun ();
				}
			}
		} else {
			if (rotateFlag && Mathf.Abs (totalAxisAngle) < Mathf.Abs (target)) {
				totalAxisAngle -= rotateSpeed * Time.deltaTime;
				if (Mathf.Abs (totalAxisAngle) < Mathf.Abs (target)) {
					transform.RotateAround (point, axis, -rotateSpeed * Time.deltaTime);
				} else {
					// Mirrors the clamp: target -90, total -80, step 22.5 gives total -102.5 and a
					// turn of -10.
					transform.RotateAround (point, axis, target - totalAxisAngle - rotateSpeed * Time.deltaTime);
				}
			} else if (rotateFlag && totalAxisAngle <= target) {
				rotateFlag = false;
				totalAxisAngle = 0;
				MADTool.Instance.ANIMATION_PLAY_NUMBER--;
				if (MADTool.Instance.ANIMATION_PLAY_NUMBER == 1) {
					if (JalrinoGameController.instance != null && MADTool.Instance.TYPE == 1) {
						JalrinoGameController.instance.fCameraCloser ();
					}
				} else if (MADTool.Instance.ANIMATION_PLAY_NUMBER == 0) {
					if (JalrinoGameController.instance != null) {
						if (MADTool.Instance.TYPE == 1) {
							JalrinoGameController.instance.fCompleted ();
						} else {
							MapControl.instance.ReplayFun();
						}
					}
				}

				if (MADTool.Instance.PLAY_MODE == PlayMode.Play)
					MapControl.instance.PlayNextFun ();
				else if (MADTool.Instance.PLAY_MODE == PlayMode.Replay) {
					// The counter is decremented on every completion and can go below zero; at
					// -TOTAL_NUM, fVr runs before ReplayNextFun.
					if (MADTool.Instance.ANIMATION_PLAY_NUMBER == -MADTool.Instance.TOTAL_NUM) {
						SceneMapControl.instance.fVr();
					}
					MapControl.instance.ReplayNextFun ();
				}
			}
		}
	}

	/// <summary>
	/// 选择轴对应的角度
	/// </summary>
	private void ChooseAxisAngle ()
	{
		// Any other RotateAxis value falls back to the y angle.
		switch (rotateAxis) {
		case RotateAxis.RotateX:
			axisAngle = transform.localRotation.eulerAngles.x;
			break;
		case RotateAxis.RotateY:
			axisAngle = transform.localRotation.eulerAngles.y;
			break;
		case RotateAxis.RotateZ:
			axisAngle = transform.localRotation.eulerAngles.z;
			break;
		default:
			axisAngle = transform.localRotation.eulerAngles.y;
			break;
		}
	}
}
