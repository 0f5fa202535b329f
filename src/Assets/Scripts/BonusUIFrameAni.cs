/*
 * Drives one enemy in the bonus stage. Hit reactions play as named Animator states, and health
 * shows as a row of marker meshes used up from the last one. Losing the final marker runs the
 * death sequence. That sequence lowers the shared enemy count on BonusPlayerControl, hides the
 * crush object, plays a sound and asks SceneMsg for the dead-monster prefab, which
 * fInstanMonsterDead attaches here while hiding the health row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;//引用进来才可以用List列表

public class BonusUIFrameAni : MonoBehaviour {
	public Animator m_EnemyAnimation;
	public GameObject m_player;
	public List<GameObject> l_blood;
	public int v_bloodIndex;
	public GameObject vCrush;
	public SpriteRenderer v_lightningSP;
	public GameObject vAlienSingEffect;
	public GameObject vShadanGo;
	void Start () {
		// Counting starts at the last marker, so markers are used up from the end of the list
		// toward index 0.
		v_bloodIndex = l_blood.Count -1;
	}
	public void fminusBlood()
    {
		// Below 0 the enemy is already dead and further hits are ignored. With three markers,
		// calls one to three colour indices 2, 1 and 0, the third also kills, and a fourth returns
		// here.
		if(v_bloodIndex<0){
			return;

			}
		l_blood[v_bloodIndex].GetComponent<MeshRenderer>().material.color = Color.blue;
		// Index 0 means this hit takes the last marker: the vCrush collider goes off and the die
		// flag is set before fdie runs.
		if(v_bloodIndex<=0){
			vCrush.GetComponent<BoxCollider>().enabled = false;
			m_EnemyAnimation.SetBool("die",true);
			fdie();
		}
		// The decrement follows the death check, so the killing hit leaves the index at -1, which
		// the guard above relies on.
		v_bloodIndex--;
	}
	public void fdie(){
		// The guard in fminusBlood lets each enemy reach fdie through it only once, so the shared
		// count drops once per kill.
		BonusPlayerControl.instance.vEnemyNumber -= 1;
		vCrush.SetActive(false);
		foreach(GameObject _go in l_blood){
			_go.GetComponent<MeshRenderer>().material.color = Color.blue;
		}
		SoundControl.instance.fPlaySound("hunfei","Audio/bonusaudio/",false);
		SceneMsg.instance.fInstan("Prefabs/Monster/MonsterDead",fInstanMonsterDead);
		Destroy(vShadanGo);
    }
	private void fInstanMonsterDead(GameObject go){
		// The health row is hidden through the first marker's parent, so l_blood needs at least
		// one entry.
		l_blood[0].transform.parent.gameObject.SetActive(false);
		// The dead model is placed at this enemy's origin with unit scale, turned 120 degrees
		// about Y.
		go.transform.localEulerAngles = new Vector3(0f , 120f , 0f);
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0 , 0 , 0);
		go.transform.localScale = new Vector3(1 , 1 , 1);
		Destroy(vAlienSingEffect);
	}
    private IEnumerator IE_size() {
        // Runs 16 times (i from 0 to 15), taking 0.05 off each axis every 0.1 s, so scale drops by
        // 0.8 per axis over about 1.6 s before this object is hidden.
        for (int i = 0; i <= 15; i++) {
            m_player.transform.localScale -= Vector3.one / 20f;
            yield return new WaitForSeconds(0.1f);
        }
        gameObject.SetActive(false);
    }
    public void fidel()
    {
    	m_EnemyAnimation.Play("Idel");//播放动画
    }
    public void fAim()
    {
        m_EnemyAnimation.Play("Aim");//播放动画
    }
    public void fFailed()
    {
        m_EnemyAnimation.Play("AttackFailed");//播放动画
    }
    public void ffire()
    {
    	m_EnemyAnimation.Play("HitByFire");//播放动画
    }
    public void fPushed()
    {
    	m_EnemyAnimation.Play("Pushed");//播放动画
    }
    public void flight()
    {
    	v_lightningSP.transform.position = transform.position;
    	v_lightningSP.transform.eulerAngles = new Vector3(-35f , 120f , 0f);
    	// Adds the sprite's own local y again after the world position is set, doubling its local
    	// height: a local y of 2 becomes 4.
    	v_lightningSP.transform.localPosition += new Vector3(0 ,v_lightningSP.transform.localPosition.y , 0);
    	m_EnemyAnimation.Play("HitByLight");//播放动画
    }
    public void fBoom()
    {
    	m_EnemyAnimation.Play("HitByBoom");//播放动画
    }
    public void fDead()
    {
    	m_EnemyAnimation.Play("Dead");//播放动画
    }
    /// <summary>
    /// 怪物播放攻击音效
    /// </summary>
    /// <param name="type"></param>
    public void fPlayEnemyMusic(BonusPlayerControl.Peper type){
        // Common attacks, and any value not listed, play no sound.
        switch(type){
            case BonusPlayerControl.Peper.Common :
                break;
            case BonusPlayerControl.Peper.Cross :
                SoundControl.instance.fPlaySound("zhagong","Audio/bonusaudio/",false);
                break;
            case BonusPlayerControl.Peper.Lightning :
                SoundControl.instance.fPlaySound("diangong","Audio/bonusaudio/",false);
                break;
            case BonusPlayerControl.Peper.shove :
                SoundControl.instance.fPlaySound("tuigong","Audio/bonusaudio/",false);
                break;
        }
    }
}
