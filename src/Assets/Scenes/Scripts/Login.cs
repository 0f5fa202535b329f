/*
 * Starts loading the ModeSelection scene asynchronously as soon as this component wakes.
 */
using UnityEngine;


public class Login : MonoBehaviour {

	void Awake()
	{
		Application.LoadLevelAsync("ModeSelection");
	}
	
	
}
