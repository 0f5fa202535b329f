/*
 * Holds references, assigned in the inspector, to a chili's animator, effect objects, body, shadow
 * objects and click transform.
 */
using UnityEngine;

public class Chili : MonoBehaviour {

	public Animator mator;

	public GameObject vEffectMator;

	public GameObject vFlash;

	public Transform vButtonEvent;

	public GameObject vBody;

	public GameObject vShadowGO;

	public GameObject vShaddd;

}
