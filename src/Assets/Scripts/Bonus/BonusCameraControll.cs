/*
 * Controls the orthographic challenge-mode camera. Awake records the scene position as vOffset,
 * and map positions from BonusMADTool are added to it; fInitCameraPoinSize snaps to the map's
 * start point and size. fMoveTo only sets targets. Update then eases position and size toward them
 * and ignores zoom input until both arrive. Otherwise, when both flags allow, the scroll wheel or
 * a two-finger pinch sets the size between half of m_cameraSize and m_cameraSize.
 */
using UnityEngine;

/// <summary>
/// 挑战模式相机
/// </summary>
public class BonusCameraControll : MonoBehaviour {

	public static BonusCameraControll instence;

	/// <summary>
	/// 地图开始时的相机大小, 缩小后才能移动相机
	/// </summary>
	public float m_cameraSize;

	/// <summary>
	/// 是否可以移动相机
	/// </summary>
	public bool vHandleBoo = true;

	/// <summary>
	/// 是否可以缩放相机(滚轮, 双指)
	/// </summary>
	public bool fGetvRollerBoo = true;

	/// <summary>
	/// 缩放速率
	/// </summary>
	private float zoomRate = 30;

	/// <summary>
	/// 相机看向原点时的位置
	/// </summary>
	private Vector3 vOffset;

	/// <summary>
	/// 相机的开始位置
	/// </summary>
	private Vector3 vStartPoint;

	/// <summary>
	/// 相机移动的目标位置与大小
	/// </summary>
	private Vector3 vTargetPoint;
	private float vTargetSize;
	private bool isMove;

	private Camera vCamera;

	void Awake () {
		if (instence == null) {
			instence = this;
		} else {
			Destroy(this);
		}
		vCamera = GetComponent<Camera>();
		vOffset = transform.position;
	}

	void Update () {
		if (isMove) {
			// Each frame closes deltaTime×5 of the remaining gap, an eased approach; once both are
			// within 0.01 they are snapped exactly and the move ends.
			transform.position = Vector3.Lerp(transform.position, vTargetPoint, Time.deltaTime * 5);
			vCamera.orthographicSize = Mathf.Lerp(vCamera.orthographicSize, vTargetSize, Time.deltaTime * 5);
			if (Vector3.Distance(transform.position, vTargetPoint) < 0.01f && Mathf.Abs(vCamera.orthographicSize - vTargetSize) < 0.01f) {
				transform.position = vTargetPoint;
				vCamera.orthographicSize = vTargetSize;
				isMove = false;
			}
			return;
		}
		if (!fGetvRollerBoo || !vHandleBoo) {
			return;
		}
		float delta = Input.GetAxis("Mouse ScrollWheel");
		if (Input.touchCount >= 2) {
			Touch t1 = Input.GetTouch(0);
			Touch t2 = Input.GetTouch(1);
			float lastInterval = (t2.position - t1.position).magnitude;
			// lastInterval is the finger gap now and currentInterval the gap a frame ago, so
			// spreading the fingers gives a positive delta and a smaller size. A gap going from
			// 300 to 400 gives delta 0.5, shrinking the size by 15×deltaTime.
			float currentInterval = (t2.position - t2.deltaPosition - (t1.position - t1.deltaPosition)).magnitude;
			delta = (lastInterval - currentInterval) / 200.0f;
		}
		if (delta != 0) {
			vCamera.orthographicSize = Mathf.Clamp(vCamera.orthographicSize - delta * zoomRate * Time.deltaTime, m_cameraSize / 2, m_cameraSize);
		}
	}

	/// <summary>
	/// 按地图设置相机的开始位置与大小
	/// </summary>
	public void fInitCameraPoinSize() {
		vHandleBoo = true;
		fGetvRollerBoo = true;
		m_cameraSize = BonusMADTool.Instance.SCELE_CameraSize;
		vStartPoint = vOffset + BonusMADTool.Instance.SCENE_ScenePoint;
		// fCamraRestore also cancels any move in progress before the position is snapped.
		fCamraRestore();
		fCameraRestoreSize();
	}

	/// <summary>
	/// 拖动辣椒到屏幕边缘时移动相机
	/// </summary>
	public void fSetCamePosition(Vector3 v) {
		// The offset is added as given, with no limits.
		transform.position += v;
	}

	/// <summary>
	/// 出击: 相机回到地图开始的位置与大小
	/// </summary>
	public void fCameraToCameraSizeEndPoint() {
		fMoveTo(vStartPoint, m_cameraSize);
	}

	/// <summary>
	/// 翻转完成: 相机移到地图最后的位置与大小
	/// </summary>
	public void fCameraToLastCameraSizeEndPoint() {
		fMoveTo(vOffset + BonusMADTool.Instance.SCENE_LastScenePoint, BonusMADTool.Instance.SCELE_LastCameraSize);
	}

	/// <summary>
	/// 还原相机位置
	/// </summary>
	public void fCamraRestore() {
		isMove = false;
		transform.position = vStartPoint;
	}

	/// <summary>
	/// 还原相机大小
	/// </summary>
	public void fCameraRestoreSize() {
		vCamera.orthographicSize = m_cameraSize;
	}

	private void fMoveTo(Vector3 point, float size) {
		vTargetPoint = point;
		vTargetSize = size;
		isMove = true;
	}
}
