/*
 * Exposes a single sprite animation component so other code can reach it.
 */
using UnityEngine;

public class SprAniEntity_N : MonoBehaviour {

	public UISpriteAnimation vSprAni;

}
