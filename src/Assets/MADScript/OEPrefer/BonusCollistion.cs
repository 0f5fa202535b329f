/*
 * Drives one tile's chili attack. frayGetFrontObj casts a ray along the object's local up axis to
 * find how far the attack may travel. While isMove is set, Update slides the collision box and
 * tile model that far. fBomdObject takes an object the box has hit and damages each enemy once by
 * chili type, and a push chili may knock the enemy off the board. On arrival fMoveOver hides the
 * tile and asks BonusPlayerControl for the next chili.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 辣椒炸弹: 翻转完成后向砖块正上方攻击
/// </summary>
public class BonusCollistion : MonoBehaviour
{
	public GameObject model;            //所在砖块的模型
	public GameObject v_twoBox;         //向前移动的碰撞盒(普通, 推手)
	public bool isMove = false;         //碰撞盒是否在移动

	private float vSpeed = 3f;                  //移动速度
	private float vMaxDistance = 10f;           //前方没有物体时的移动距离
	private Vector3 vDirection;                 //攻击方向
	private float vFrontDistance;               //与前方物体的距离
	private float vMoveDistance;                //已移动的距离
	/// <summary>
	/// Enemies already damaged; the list is never cleared in this component, so each enemy is hit
	/// at most once per component.
	/// </summary>
	private List<BonusUIFrameAni> l_hitEnemyList = new List<BonusUIFrameAni>();   //已攻击过的怪兽

	void Update()
	{
		if (!isMove)
		{
			return;
		}
		//上一帧已到达前方物体
		if (vMoveDistance >= vFrontDistance)
		{
			fMoveOver();
			return;
		}
		float _step = vSpeed * Time.deltaTime;
		v_twoBox.transform.position += vDirection * _step;
		model.transform.position += vDirection * _step;
		vMoveDistance += _step;
	}

	/// <summary>
	/// 闪电: 激光穿过直线上的所有怪兽
	/// </summary>
	public void fLightning()
	{
		GetComponent<BasicBomb>().finit("Lightning");
	}

	/// <summary>
	/// 十字炸弹: 激光打到前方物体后爆炸
	/// </summary>
	public void fbomb()
	{
		GetComponent<BasicBomb>().finit("eruption");
	}

	/// <summary>
	/// 射线获取前方物体的距离
	/// </summary>
	public void frayGetFrontObj()
	{
		// Direction and distances are reset on each call; Update relies on them. With no hit, the
		// attack travels the full 10 units.
		vDirection = transform.TransformDirection(Vector3.up);
		vMoveDistance = 0;
		vFrontDistance = vMaxDistance;
		// The tile's own box and the moving box are switched off during the cast so the ray cannot
		// hit them, then switched back on.
		Collider _box = transform.parent.GetComponent<BonusBasicShowModule>().Box.GetComponent<Collider>();
		_box.enabled = false;
		if (v_twoBox != null)
		{
			v_twoBox.GetComponent<Collider>().enabled = false;
		}
		RaycastHit _hit;
		if (Physics.Raycast(transform.position, vDirection, out _hit, vMaxDistance))
		{
			vFrontDistance = Vector3.Distance(transform.position, _hit.point);
		}
		_box.enabled = true;
		if (v_twoBox != null)
		{
			v_twoBox.GetComponent<Collider>().enabled = true;
		}
	}

	/// <summary>
	/// 碰撞盒碰到物体: 怪兽按辣椒的攻击力掉血
	/// </summary>
	public void fBomdObject(GameObject other)
	{
		// Only objects named Crush count, and the enemy script sits on their parent.
		if (other.name != "Crush")
		{
			return;
		}
		BonusUIFrameAni _enemy = other.transform.parent.GetComponent<BonusUIFrameAni>();
		if (_enemy == null || l_hitEnemyList.Contains(_enemy))
		{
			return;
		}
		l_hitEnemyList.Add(_enemy);
		BonusPlayerControl.Peper _type = transform.parent.GetComponent<BonusBasicShowModule>().m_basicType;
		_enemy.fPlayEnemyMusic(_type);
		switch (_type)
		{
			case BonusPlayerControl.Peper.Common:
				_enemy.ffire();
				break;
			case BonusPlayerControl.Peper.shove:
				_enemy.fPushed();
				fPushEnemy(_enemy);
				break;
			case BonusPlayerControl.Peper.Lightning:
				_enemy.flight();
				break;
			case BonusPlayerControl.Peper.Cross:
				_enemy.fBoom();
				break;
		}
		// Damage is repeated single hits: fminusBlood runs once per point that OnGetPeperATK
		// returns for this chili type.
		for (int i = 0; i < BonusMADTool.OnGetPeperATK(_type); i++)
		{
			_enemy.fminusBlood();
		}
	}

	/// <summary>
	/// 推手: 怪兽被推后一格, 脚下没有砖块就掉下去
	/// </summary>
	private void fPushEnemy(BonusUIFrameAni enemy)
	{
		// The enemy moves one square along the attack. If any tile's centre lies within half a
		// square of its new spot, it stays on the board; with a side of 2, a tile must be under 1
		// unit away.
		enemy.transform.position += vDirection * MADConst.SQUARE_SIDE_LENGTH_NORMAL;
		foreach (BonusBasicShowModule _basic in BonusMADTool.Instance.AllBasicModule)
		{
			if (Vector3.Distance(_basic.transform.position, enemy.transform.position) < MADConst.SQUARE_SIDE_LENGTH_NORMAL / 2)
			{
				return;
			}
		}
		// With no tile under it, an enemy whose v_bloodIndex is not negative dies and starts its
		// IE_size coroutine by name.
		if (enemy.v_bloodIndex >= 0)
		{
			enemy.fdie();
			enemy.StartCoroutine("IE_size");
		}
	}

	/// <summary>
	/// 碰撞盒到达前方物体: 砖块消失, 下一个辣椒出击
	/// </summary>
	private void fMoveOver()
	{
		// isMove is cleared first so Update stops moving the box.
		isMove = false;
		model.SetActive(false);
		BonusLoadControl.instance.fSetActive(gameObject, false);
		SoundControl.instance.fPlaySound("baozha", "Audio/bonusaudio/", false);
		BonusPlayerControl.instance.fPlayNextBasicModel();
	}
}
