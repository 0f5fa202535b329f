using UnityEngine;

public class TweenPositionArc : MonoBehaviour {

	public delegate void FONFINISH();
	
	FONFINISH Onfinish;

	public Vector3 from;
	
	public Vector3 to;
	
	float[] vF = {1500,-1500};

	
	float mF2;
	
	float mFloat = 0;
	
	float vSpeed;
	
	bool isYes;
	
	// Use this for initialization
	void Start () {
		
		mF2  = 200;
		
	}
	
	
	public void fMoveStar(Vector3 from ,Vector3 to,float speed)
	{
		
		vSpeed = speed;
		
		this.from = from;
		this.to = to;
		
		
		isYes = true;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (isYes) {
			
			mFloat += Time.deltaTime;
			
			Vector3 mPos = (from + to) * 0.5f;
			
			mPos += new Vector3 (mF2, vF[1], 0);
			
			Vector3 r1 = from - mPos;
			Vector3 r2 = to - mPos;
			
			transform.localPosition = Vector3.Slerp (r1, r2, mFloat * vSpeed);
			
			transform.localPosition += mPos;
			
			if(Vector3.Distance(transform.localPosition , to)<1)
			{
				
				Destroy (gameObject);
				
				isYes = false;
			}
			
		}
		
		
		
		
	
		
	}
}
