using UnityEngine;


/// <summary>
/// FPS算法测试类
/// </summary>
public class Fbs : MonoBehaviour {


	public float updateInterval = 0.5f;
	
	
	
	private double lastInterval;
	
	private int frames = 0;
	
	private float fps = 0;
	
	public UILabel fpsText;
	
	// Use this for initialization
	void Start () {
		
		lastInterval = Time.realtimeSinceStartup;
		
		frames = 0;
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		frames ++;
		
		float timeNow = Time.realtimeSinceStartup;
		
		if(timeNow > lastInterval + updateInterval){
			
			// Averages over the window, e.g. 30 frames in 0.5 s gives 60.00.
			fps =(float)(frames/ (timeNow - lastInterval));
			
			frames = 0;
			
			lastInterval = timeNow;
		}

		// Written every frame, but the value only changes once per updateInterval.
		fpsText .text  = fps.ToString("f2");


	}
}
