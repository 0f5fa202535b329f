/*
 * Single-instance switch that hides JalrinoGameController's vPart and tips vCamera to 90 degrees
 * on X with an fOpen message, or undoes both with fClose.
 */
using UnityEngine;

public class FloorScaleUI : MonoBehaviour {

	public static FloorScaleUI instance;

	public GameObject vCamera;

	void Awake(){
		if (instance == null) {
			instance = this;		
		}else{
			// Removes only this component, not its GameObject.
			Destroy(this);
		}
	}
		
		
	public void fBlur(bool blur){

		if(blur)
		{

			JalrinoGameController.instance.vPart.gameObject.SetActive(false);

			vCamera.transform.localEulerAngles = new Vector3(90,0,0);

			vCamera.SendMessage ("fOpen");


		}else{

			JalrinoGameController.instance.vPart.gameObject.SetActive(true);


			vCamera.transform.localEulerAngles = new Vector3(0,0,0);

			vCamera.SendMessage ("fClose");


		}
	}


}
