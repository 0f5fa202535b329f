/*
 * Drives the orthographic camera this component sits on from touch input while
 * JalrinoGameController reports play and no drag. One finger pans both this transform and vGo, and
 * two fingers pinch-zoom orthographicSize between minSize and maxSize. After either gesture, the
 * OK button is moved to follow the chili object. fSetDis sets a target size that Update eases
 * toward until a pinch clears isZoom. A real pan sets isCheck, and LateUpdate then starts fMove if
 * no MADTool area member's Module is inside Camera.main's frustum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraImprove : MonoBehaviour {

	public static CameraImprove instance;

	/// <summary>
	/// 屏幕尺寸
	/// </summary>
	private float size;


	/// <summary>
	/// 当前是否处于缩放状态
	/// </summary>
	private bool isZoom;

	/// <summary>
	/// 地板尺寸
	/// </summary>
	private float vDisdance = 5;

	/// <summary>
	/// 最小尺寸
	/// </summary>
	private float minSize = 0.5f;


	/// <summary>
	/// 最大尺寸
	/// </summary>
	private float maxSize = 10;

	/// <summary>
	/// 缩放速率
	/// </summary>
	private float zoomRate = 30;


	/// <summary>
	/// Makes dis both the eased target and the pinch upper bound, and restarts the easing in
	/// Update.
	/// </summary>
	public void fSetDis(float dis){
		s = dis *2.1f;
		isZoom = true;
		size = dis;
		vDisdance = dis;
		maxSize = dis;
	}

	public Transform vGo;
	float s;


	GameObject targetMode;


	/// <summary>
	/// 判断当前是否拖拽
	/// </summary>
	public bool needDamping;

	public float x;
	public float y;

	public Transform vTarget;

	bool operate;

	public float xSpeed = 200.0f;Vector3 vLastChiliPos;
	
	public float ySpeed = 200.0f;
	
	public float mSpeed = 10f;

	bool isCheck;
	public float yMinLimit = -5f;
	public float yMaxLimit = 50f;

	
	public float distance = 7.0f;
	public float minDistance = 1f;
	public float maxDistance = 50f;
	
	private float damping = 5.0f;

	void  Awake () {
		if (instance == null) {
			instance = this;		
		}else{
			Destroy(this);
		}
	}



	//开始位置
	Vector2 vStarDisX;
	//终止位置
	Vector2 vEndDisX;

	void Update () {


		if(JalrinoGameController.instance.isDrag)
		{
			return;
		}

		if (JalrinoGameController.instance.isPlaying) {

			int touchCount = Input.touchCount;

			if(touchCount == 1)
			{
				
				// If the chili object is active but its body is outside the view, it is moved to
				// the world point under the screen centre.
				if (JalrinoGameController.instance.vChiliGo != null && JalrinoGameController.instance.vChiliGo.activeSelf
				    && !instance.SeeGameObject (JalrinoGameController.instance.vChiliGo.GetComponent<ChiliPeper>().vBody)){
					
					Vector3 realPos = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width/2,Screen.height/2,0));
					
					JalrinoGameController.instance.vChiliGo.transform.position = realPos;
				}

				// At maxSize (within 0.02), single-finger panning is skipped. So once the fSetDis
				// easing reaches its target, the view cannot pan until a pinch zooms in.
				if(Mathf.Abs(GetComponent<Camera>().orthographicSize - maxSize) < 0.02f)
				{
					return;
				}


				Touch t1 = Input.GetTouch(0);

				if(t1.phase == TouchPhase.Began)
				{


					vStarDisX = t1.position;	
				}

				if(t1.phase == TouchPhase.Moved)
				{
					
					for(int i=0;i<MADTool.Instance.PLAYER_AREA_MEMBER.Count;++i)
					{
						if(MADTool.Instance.PLAYER_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.activeSelf)
						{
							MADTool.Instance.PLAYER_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.SetActive(false);
						}
					}
					
					for(int i=0;i<MADTool.Instance.ENEMY_AREA_MEMBER.Count;++i)
					{
						if(MADTool.Instance.ENEMY_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.activeSelf)
						{
							MADTool.Instance.ENEMY_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.SetActive(false);
						}
					}
					
					for(int i=0;i<MADTool.Instance.NORMAL_AREA_MEMBER.Count;++i)
					{
						if(MADTool.Instance.NORMAL_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.activeSelf)
						{
							MADTool.Instance.NORMAL_AREA_MEMBER[i].GetComponent<BasicShowModule>().box.SetActive(false);
						}
					}


					vEndDisX = t1.position;

					// Movement of 3 pixels or less from the touch start counts as a tap, giving no
					// pan and no visibility check.
					if(Vector2.Distance(vEndDisX , vStarDisX) > 3)
					{
						
						operate = true;

						isCheck = true;
						
						// The pan step scales with orthographicSize, so zoomed-out views move
						// further. With axis 1, size 5 and deltaTime 0.02, the step is 0.1 × 200 ×
						// 0.02 × 5 × 0.02 = 0.04 units.
						transform.Translate( Vector3.left *(Input.GetAxis("Mouse X") /10) * xSpeed * 0.02f * GetComponent<Camera>().orthographicSize * Time.deltaTime);
						transform.Translate( Vector3.down *(Input.GetAxis("Mouse Y") /10) * ySpeed * 0.02f * GetComponent<Camera>().orthographicSize * Time.deltaTime);
						
						vGo.Translate( Vector3.left *(Input.GetAxis("Mouse X") /10) * xSpeed * 0.02f * GetComponent<Camera>().orthographicSize * Time.deltaTime);
						vGo.Translate( Vector3.down *(Input.GetAxis("Mouse Y") /10) * ySpeed * 0.02f * GetComponent<Camera>().orthographicSize * Time.deltaTime);	
					}

				}

			}
			if(touchCount >= 2)
			{

				operate = true;

				isZoom = false;

				Touch t1 = Input.GetTouch(0);
				
				Touch t2 = Input.GetTouch(1);
				
				// lastInterval is this frame's finger distance and currentInterval is last
				// frame's, so delta is positive when the fingers spread. Spreading from 300 to 400
				// pixels at deltaTime 0.016 lowers size by 100/200 × 0.016 × 30 = 0.24, zooming
				// in.
				float lastInterval = (t2.position - t1.position).magnitude;
				float currentInterval = (t2.position - t2.deltaPosition - (t1.position - t1.deltaPosition)).magnitude;
				
				float delta = lastInterval - currentInterval;
				
				size -= (delta / 200.0f * Time.deltaTime * zoomRate);
				
				
				size = Mathf.Clamp(size, minSize, maxSize);
				
				GetComponent<Camera>().orthographicSize = size;
			
			}	
			
			
			if(operate)
			{
				
				
				if(JalrinoGameController.instance.vChiliGo != null && JalrinoGameController.instance.vOKBtn.gameObject.activeSelf )
				{
					

					// Converts the main camera's world position to screen space, then into the UI
					// camera's world space before it is handed to fSetOKSite.
					Vector3 pos = Camera.main.WorldToScreenPoint(JalrinoGameController.instance.vChiliGo.GetComponent<ChiliPeper>().vButtonEvent.position);
					
					pos = UICamera.currentCamera.ScreenToWorldPoint(pos);
					
					JalrinoGameController.instance.fSetOKSite (pos);
				}
				
				operate = false;
			}
						
		}
		
		if(isZoom)
		{
			if (GetComponent<Camera>().orthographicSize != vDisdance) {
				
				// A lerp factor of deltaTime × 3 closes a share of the gap each frame. Size 10
				// heading toward 5 at deltaTime 0.02 becomes 9.7.
				GetComponent<Camera>().orthographicSize = 
					
					Mathf.Lerp(GetComponent<Camera>().orthographicSize,vDisdance,Time.deltaTime * 3);		
				
				
			}
		}
	}


	void LateUpdate(){


		if(isCheck)
		{

			
			// Runs after Update's pan. isCheck clears only when nothing is visible, so the check
			// repeats each frame while something stays in view.
			if(!fSeeGameObject())
			{
				isCheck = false;
				
				StartCoroutine(fMove());	
			}
		}		
	}



	IEnumerator fMove()
	{
		
		
		// Takes ten steps toward a fixed point, each by 3 × deltaTime. At deltaTime 0.02, each
		// step closes 6%, leaving about 54% of the distance after all ten.
		for (int i = 0; i < 10; ++i) {
			
			transform.position = Vector3.Lerp(transform.position, new Vector3(6.2f,5.7f,-5.4f), 3 * Time.deltaTime);
			
			yield return new WaitForSeconds(0.005f);
			
		}
	}


	bool fSeeGameObject()
	{
		
		for(int i = 0 ; i < MADTool.Instance.PLAYER_AREA_MEMBER.Count; ++i)
		{
			if(SeeGameObject(MADTool.Instance.PLAYER_AREA_MEMBER[i].GetComponent<BasicShowModule>().Module))
			{
				return true;
			}
		}
		
		for(int i = 0 ; i < MADTool.Instance.ENEMY_AREA_MEMBER.Count; ++i)
		{
			if(SeeGameObject(MADTool.Instance.ENEMY_AREA_MEMBER[i].GetComponent<BasicShowModule>().Module))
			{
				return true;
			}
		}
		
		
		for(int i = 0 ; i < MADTool.Instance.NORMAL_AREA_MEMBER.Count; ++i)
		{
			if(SeeGameObject(MADTool.Instance.NORMAL_AREA_MEMBER[i].GetComponent<BasicShowModule>().Module))
			{
				return true;
			}
		}		
		
		return false;
	}
	
	/// <summary>
	/// 视觉判断
	/// </summary>
	/// <param name="go"></param>
	/// <returns></returns>
	public bool SeeGameObject(GameObject go)
	{
		// The object passed in needs a Renderer, whose world bounds are tested against the main
		// camera's frustum planes.
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		
		if (GeometryUtility.TestPlanesAABB(planes, go.GetComponent<Renderer> ().bounds)) {
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Wraps by at most one turn before clamping: -400 becomes -40, which is then clamped to min
	/// and max.
	/// </summary>
	static float ClampAngle (float angle, float min, float max) {
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}



}
