/*
 * Holds references to a level entry's fill, background, number, animator, dark star and collider
 * objects.
 */
using UnityEngine;

public class LevelEntity_N : MonoBehaviour {


	public UISprite vSprFill;

	public UISprite vBackground;
	
	public Transform vSprNum;
	
	public Animator vMator;

	public UISprite vSprDarkStar;

	public GameObject vBoxCollider;
	
}
