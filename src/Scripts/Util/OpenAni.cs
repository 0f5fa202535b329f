/*
 * Holds references to the star animator, the flag object and one animator for each of the four
 * countries.
 */
using UnityEngine;

public class OpenAni : MonoBehaviour {

	//  标星动画
	public Animator vStarAni;
	
	//  国旗和rk
	public GameObject vChinaGo;
	
	public Animator vChinaAni;
	public Animator vThaiAni;
	public Animator vMecicoAni;
	public Animator vIndiaAni;
}
