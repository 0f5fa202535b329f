/*
 * Moves the object's localPosition along a Slerp arc from `from` to `to`, swung about their
 * midpoint shifted by mOffsetX and vOffsetY[1]. It destroys the object once it is within 1 unit of
 * `to`.
 */
using UnityEngine;

public class TweenPositionArc : MonoBehaviour {

	public delegate void FONFINISH();
	
	FONFINISH Onfinish;

	public Vector3 from;
	
	public Vector3 to;
	
	float[] vOffsetY = {1500,-1500};

	
	float mOffsetX;
	
	float mTime = 0;
	
	float vSpeed;
	
	bool isMoving;
	
	// Use this for initialization
	void Start () {
		
		mOffsetX  = 200;
		
	}
	
	
	public void fMoveStar(Vector3 from ,Vector3 to,float speed)
	{
		
		vSpeed = speed;
		
		this.from = from;
		this.to = to;
		
		
		isMoving = true;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (isMoving) {
			
			mTime += Time.deltaTime;
			
			Vector3 mCenter = (from + to) * 0.5f;
			
			mCenter += new Vector3 (mOffsetX, vOffsetY[1], 0);
			
			Vector3 r1 = from - mCenter;
			Vector3 r2 = to - mCenter;
			
			// Slerp clamps t at 1, so with speed 2 the arc ends after 0.5 s. mTime is never reset,
			// so a second fMoveStar continues from the old time.
			transform.localPosition = Vector3.Slerp (r1, r2, mTime * vSpeed);
			
			transform.localPosition += mCenter;
			
			if(Vector3.Distance(transform.localPosition , to)<1)
			{
				
				Destroy (gameObject);
				
				isMoving = false;
			}
			
		}
		
		
		
		
	
		
	}
}
