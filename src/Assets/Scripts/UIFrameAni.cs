/*
 * Plays a classic-mode alien's animations: appearance, defense, and one result, hit or mocked. The
 * result methods share isResult, so only the first call acts; it plays the animation and sound,
 * and after vResultTime a coroutine calls the callback.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 外星人动画控制(经典模式), 外星人出现时由JalrinoGameController添加, 字段取自Monster
/// </summary>
public class UIFrameAni : MonoBehaviour {

	public delegate void FONFINISH();

	public Animator vAni;
	public Transform vPivot;
	//  攻击粒子
	public GameObject vParticle;
	//  阴影
	public GameObject vShadowGo;

	//	攻击结果动画的时长
	private float vResultTime = 1.5f;
	//	一只外星人只播放一次攻击结果
	private bool isResult;

	/// <summary>
	/// 外星人登场
	/// </summary>
	public void fApproachAni()
	{
		vShadowGo.SetActive(true);
		vParticle.SetActive(false);
		vAni.Play("Idel");
		SoundControl.instance.fPlaySound(SoundMsg.vMonsterAppear);
		//登场特效出现在外星人的位置上
		Vector3 pos = Camera.main.WorldToScreenPoint(vPivot.position);
		// The world position goes to screen space through the main camera, then back to world
		// space through the UI camera, so the effect sits over the alien in UI space.
		pos = UICamera.currentCamera.ScreenToWorldPoint(pos);
		ApproackControl.instance.fSetApproack(pos);
	}

	/// <summary>
	/// 辣椒靠近, 外星人防御
	/// </summary>
	public void fDefenseAni()
	{
		vAni.Play("Aim");
	}

	/// <summary>
	/// 被辣椒攻击成功
	/// </summary>
	public void fPlayToAttackAni(FONFINISH onFinish)
	{
		// A second result call returns here, and its onFinish is never called.
		if (isResult)
		{
			return;
		}
		isResult = true;
		vAni.Play("HitByFire");
		vParticle.SetActive(true);
		SoundControl.instance.fPlaySound(SoundMsg.vMonsterdead);
		//新手引导: 攻击成功的提示
		JalrinoGameController.instance.fGuideOver();
		StartCoroutine(fResultOver(onFinish, true));
	}

	/// <summary>
	/// 攻击失败, 外星人嘲笑
	/// </summary>
	public void fPlayNotToAttackAni(FONFINISH onFinish)
	{
		if (isResult)
		{
			return;
		}
		isResult = true;
		vAni.Play("AttackFailed");
		SoundControl.instance.fPlaySound(SoundMsg.vMonsterSmile);
		StartCoroutine(fResultOver(onFinish, false));
	}

	private IEnumerator fResultOver(FONFINISH onFinish, bool isHit)
	{
		yield return new WaitForSeconds(vResultTime);
		if (isHit)
		{
			vShadowGo.SetActive(false);
		}
		onFinish();
	}
}
