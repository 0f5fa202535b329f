/*
 * On Start, sets the player sprite from vPlayerList according to the current scene in SceneMsg.
 * The list must hold at least four sprites, in the order China, Thailand, Mexico, India.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSeting : MonoBehaviour {


	public List<Sprite> vPlayerList;

	public SpriteRenderer vPlaySpr;

	// Use this for initialization
	void Start () {
	
		fInit ();
		
		
	}
	
	private void fInit(){
		
		switch(SceneMsg.instance.vScene)
		{
			
		case Scene.China:
			vPlaySpr.sprite = vPlayerList[0];
			break;
			
		case Scene.Thailand:
			vPlaySpr.sprite = vPlayerList[1];
			break;
			
		case Scene.Mexico:
			vPlaySpr.sprite = vPlayerList[2];
			break;
			
		case Scene.India:
			vPlaySpr.sprite = vPlayerList[3];
			break;
			
		// Any other scene leaves the sprite as it already was.
		default:
			break;
		}
		
		
	}
	

}
