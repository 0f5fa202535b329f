/*
 * Plays a reward sequence driven by chained Invoke delays. fOpenDiaEff shows the vortex and
 * diamond, stores the level's pass reward and starts fMove after 3 s. fMove flies eight diamond
 * copies toward v and adds vLastNum to the bulb counter 0.5 s later. After each flight,
 * OnFlyMoveOver shows the chili object for the current list entry and loads its chiliNum as the
 * next amount. fPlayExpShow then replaces that chili with an explosion, advances index and loops
 * back to fMove. When the list is empty or used up, BonusControl's fPlaySettem ends the sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DiaEffControl : MonoBehaviour {
    public GameObject vXuanwoGo;
    public GameObject vDiamondGo;
    public GameObject vFlyDiamondGo;
    public List<GameObject> vChiliGoList;
    public List<Transform> vChiliTranList;
    public Transform v;

    /// <summary>
    /// Entries are processed in order; each chiliID indexes vChiliGoList.
    /// </summary>
    private List<ChiliEntity> vChiliList;
    private int index;
    private Vector3 vLastVct3;
    private GameObject vLastTran;
    /// <summary>
    /// Amount for the next fAddDiaNum: the pass reward first, then the chiliNum of each entry
    /// shown.
    /// </summary>
    private int vLastNum;

    public void fOpenDiaEff(List<ChiliEntity> chiliList) {
        Debug.Log("--------------------");
        index=0;
        vChiliList = chiliList;

        vXuanwoGo.SetActive(true);
        vDiamondGo.SetActive(true);
        vDiamondGo.transform.localPosition = new Vector3(0, 0, 0);
        v.parent = transform;

        vLastNum = SceneMsg.instance.vLevelData.vPassReward;

        Invoke("fMove", 3f);
    }

    /// <summary>
    /// This parameterless overload only hides the vortex.
    /// </summary>
    public void fOpenDiaEff() {
        
        vXuanwoGo.SetActive(false);
    }

    private void fMove() {
        StartCoroutine(fMoveDiamond());
        SoundControl.instance.fPlaySound("feizuan","Audio/bonusaudio/",false);
        Invoke("fAddDiaNum", 0.5f);
    }

    private void fAddDiaNum() {
        BulbControl.Instance.fAddNum(vLastNum);
    }

    /// <summary>
    /// Spawns 8 diamonds 0.1 s apart from local (0,100,0) to v; the third fMoveStar argument rises
    /// by 0.15 per diamond, from 2.0 for i = 0 to 3.05 for i = 7.
    /// </summary>
    private IEnumerator fMoveDiamond() { 
        for (int i = 0; i < 8; i++) {
            GameObject go = GameObject.Instantiate(vFlyDiamondGo);
            go.AddComponent<TweenPositionArc>();
            go.transform.parent = transform;
            go.transform.localPosition = new Vector3(0, 100f, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.SetActive(true);
            go.GetComponent<TweenPositionArc>().fMoveStar(new Vector3(0, 100f, 0), v.localPosition, i * 0.15f+2f);
            yield return new WaitForSeconds(0.1f);
        }
        vDiamondGo.SetActive(false);
        
        // Hides the chili shown in the previous round, if there was one.
        if (vLastTran != null) {
            vLastTran.SetActive(false);
        }
        Invoke("OnFlyMoveOver", 0.8f);
    }

    private void OnFlyMoveOver() {
        if (vChiliList.Count > 0) {
            if (index < vChiliList.Count) {
                vChiliGoList[vChiliList[index].chiliID].SetActive(true);

                vLastTran = vChiliGoList[vChiliList[index].chiliID];
                vLastNum =vChiliList[index].chiliNum;
                SoundControl.instance.fPlaySound("peperBianShen", "Audio/bonusaudio/", false);

                Invoke("fPlayExpShow", 0.3f);
            } else {
                BonusControl.instance.fPlaySettem();
            }
            return;
        } else {
            BonusControl.instance.fPlaySettem();
        }
    }

    private void fPlayExpShow() { 
        vChiliGoList[vChiliList[index].chiliID].SetActive(false );
        GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/Settemt/ExplosionShow") as GameObject);
        go.transform.parent = transform;
        go.transform.localPosition = new Vector3(0, -13, 0);
        go.transform.localScale = new Vector3(1, 1, 1);

        Invoke("fMove", 0.5f);
        // index advances before the scheduled fMove runs, so the next OnFlyMoveOver reads the
        // following entry.
        index++;
    }
}
