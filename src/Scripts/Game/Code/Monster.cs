/*
 * Holds references, assigned in the inspector, for a monster: its animator, pivot, particle and
 * shadow objects, the player object, the blood objects, a crush object and a lightning sprite
 * renderer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Monster : MonoBehaviour
{

    public Animator vAni;

    public Transform vPivot;

    //  玩家粒子系统
    public GameObject vParticle;

    //  阴影
    public GameObject vShadowGo;

    //  玩家
    public GameObject m_player;

    //  掉血集合
    public List<GameObject> l_blood;

    public GameObject vCrush;

    public SpriteRenderer v_lightningSP;

}
