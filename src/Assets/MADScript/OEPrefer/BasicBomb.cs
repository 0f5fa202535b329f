/*
 * Plays one of two beam effects from this object along its local up axis, then hands control back
 * to BonusPlayerControl. finit picks a coroutine by label. Each coroutine casts a 200-unit ray
 * through fGetHit, stretches v_railGun while moving v_shlowPoint toward the hit point, and then
 * calls fPlayNextBasicModel. While a coroutine runs, the MeshCollider on the parent
 * BonusBasicShowModule's Box is switched off, and every branch switches it back on. The lightning
 * path also switches off the colliders of objects named Crush so that the ray passes through them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BasicBomb : MonoBehaviour
{
    public GameObject v_railGun;
    public GameObject v_shlowPoint;
    public GameObject v_bombCub;

    /// <summary>
    /// Holds the Crush colliders switched off during the current lightning cast. It is recreated at
    /// the start of each run, and all its entries are re-enabled before the beam shows.
    /// </summary>
    private List<BoxCollider> l_enemyList;

    public void finit(string label)
    {
        // Labels other than "eruption" and "Lightning" start nothing and play no sound, and the
        // match is case-sensitive.
        switch (label)
        {
            case "eruption":
                StartCoroutine(IE_LerprailGun_eruption());
                SoundControl.instance.fPlaySound("jiguang", "Audio/bonusaudio/", false);
                break;
            case "Lightning":
                StartCoroutine(IE_LerpRailGun_Lightning());
                SoundControl.instance.fPlaySound("jiguang", "Audio/bonusaudio/", false);
                break;
        }       
    }

    /// <summary>
    /// 发射激光爆炸
    /// </summary>
    /// <returns></returns>
    IEnumerator IE_LerprailGun_eruption()
    {
        // The Box collider stays off until the beam has landed or the cast has missed; both
        // branches below turn it back on.
        transform.parent.GetComponent<BonusBasicShowModule>().Box.GetComponent<MeshCollider>().enabled = false;
        hitPag _hitPag = fGetHit();
        if (_hitPag.boo)
        {
            RaycastHit _hit = _hitPag.hit;
            v_railGun.SetActive(true);
            while (true)
            {
                // Each step moves the tip 10% of the remaining way, so a 20-unit gap falls below
                // 0.8 after 31 steps (0.9^31 ≈ 0.038). Each step waits at least one frame.
                v_shlowPoint.transform.position = Vector3.Lerp(v_shlowPoint.transform.position, _hit.point, 0.1f);
                // Stretches the beam along its y axis using the distance from this object to the
                // moving tip.
                v_railGun.transform.localScale = new Vector3(4, (Vector3.Distance(transform.position, v_shlowPoint.transform.position))/0.69f, 4);
                yield return new WaitForSeconds(0.01f);
                if (Vector3.Distance(_hit.point, v_shlowPoint.transform.position) <= 0.8f)
                {
                    break;
                }
            }
           
                // For a Crush hit, the bomb is placed relative to the vCrush of the hit object's
                // parent BonusUIFrameAni, so that component must exist there.
                if (_hit.transform.name == "Crush")
            {
                v_bombCub.transform.parent = _hit.transform.parent.GetComponent<BonusUIFrameAni>().vCrush.transform;
            }
            else {
                v_bombCub.transform.parent = _hit.transform;
            }
           
            // The offset is applied in the hit object's local space. Reparenting on the next line
            // keeps the world position, so the bomb stays 0.12 along that object's x axis.
            v_bombCub.transform.localPosition = new Vector3(0.12f, 0, 0);
            v_bombCub.transform.parent = v_railGun.transform.parent;
            v_bombCub.SetActive(true);
            transform.parent.GetComponent<BonusBasicShowModule>().Box.GetComponent<MeshCollider>().enabled = true;
            // The beam stays 0.3 s after the bomb appears, and the bomb stays another 0.7 s,
            // before the next model plays and this object is deactivated.
            yield return new WaitForSeconds(0.3f);
            v_railGun.SetActive(false);
            yield return new WaitForSeconds(0.7f);
            v_bombCub.SetActive(false);
            BonusPlayerControl.instance.fPlayNextBasicModel();
            BonusLoadControl.instance.fSetActive(gameObject, false);
            SoundControl.instance.fPlaySound("baozha", "Audio/bonusaudio/", false);
        }
        else {
            transform.parent.GetComponent<BonusBasicShowModule>().Box.GetComponent<MeshCollider>().enabled = true;
            // On a miss, waits one frame before asking for the next model.
            yield return 0;
            BonusPlayerControl.instance.fPlayNextBasicModel();
            SoundControl.instance.fPlaySound("baozha", "Audio/bonusaudio/", false);
        }
    }

    /// <summary>
    /// 闪电
    /// </summary>
    /// <returns></returns>
    IEnumerator IE_LerpRailGun_Lightning()
    {
        l_enemyList = new List<BoxCollider>();
        transform.parent.GetComponent<BonusBasicShowModule>().Box.GetComponent<MeshCollider>().enabled = false;
        hitPag _hitPag; RaycastHit _hit;
        // Casts again after switching off each Crush hit, so the ray walks through stacked Crush
        // objects until it misses or reaches another object. Every Crush object it hits needs a
        // BoxCollider.
        while (true)
        {
            _hitPag = fGetHit();
            if (_hitPag.boo)
            {
                _hit = _hitPag.hit;
                if (_hit.transform.name == "Crush")
                {
                    _hit.transform.GetComponent<BoxCollider>().enabled = false;
                    l_enemyList.Add(_hit.transform.GetComponent<BoxCollider>());
                }
                else
                {
                    break;
                }
            }
            else { 
                break;
            }
        }
        // _hitPag holds the last cast, so a hit here is never an object named Crush.
        if (_hitPag.boo)
        {
            _hit = _hitPag.hit;
            // The Crush colliders come back on before the beam moves. The beam ends at the first
            // non-Crush object behind them.
            foreach (BoxCollider _box in l_enemyList)
            {
                _box.enabled = true;
            }
          
            v_railGun.SetActive(true);
            while (true)
            {
                // Blends 30% per step, so a 20-unit gap drops below 0.8 in 10 steps (0.7^10 ≈
                // 0.028).
                v_shlowPoint.transform.position = Vector3.Lerp(v_shlowPoint.transform.position, _hit.point, 0.3f);
                v_railGun.transform.localScale = new Vector3(4, (Vector3.Distance(transform.position, v_shlowPoint.transform.position)) / 0.69f, 4);
                yield return new WaitForSeconds(0.01f);
                if (Vector3.Distance(_hit.point, v_shlowPoint.transform.position) <= 0.8f)
                {
                    break;
                }
            }
            transform.parent.GetComponent<BonusBasicShowModule>().Box.GetComponent<MeshCollider>().enabled = true;
            // The beam shows for 1 s after landing; no bomb is placed on this path.
            yield return new WaitForSeconds(1f);
            v_railGun.SetActive(false);
            BonusPlayerControl.instance.fPlayNextBasicModel();
            BonusLoadControl.instance.fSetActive(gameObject, false);
        }
        else
        {
            foreach (BoxCollider _box in l_enemyList)
            {
                _box.enabled = true;
            }
            transform.parent.GetComponent<BonusBasicShowModule>().Box.GetComponent<MeshCollider>().enabled = true;
            yield return 0;
            BonusPlayerControl.instance.fPlayNextBasicModel();
        }
    }

    /// <summary>
    /// 射线碰撞
    /// </summary>
    /// <returns></returns>
    hitPag fGetHit()
    {
        // hitPag is a class, so each call returns a new object. Its hit field is only set when boo
        // is true.
        hitPag _hitPag = new hitPag();
        RaycastHit _hit;   //射线碰撞的结果
        Vector3 direction = transform.TransformDirection(Vector3.up);  //方向        
        // Casts from this object's position along its local up axis, up to 200 units.
        if (Physics.Raycast(transform.position, direction, out _hit, 200))  //射线检测碰撞
        {
            _hitPag.hit = _hit;
            _hitPag.boo = true;
            return _hitPag;
        }
        else {
            _hitPag.boo = false;
            return _hitPag;
        }
    }
}
/// <summary>
/// 碰撞物体包
/// </summary>
public class hitPag {
    public RaycastHit hit;  //碰撞物体
    public bool boo;    //是否碰撞
}
